/*
 * Serves as a DirectShow sample grabber callback whose SampleCB and BufferCB both ignore each
 * sample and return zero.
 */
using DirectShowLib;
using MivaVan.Core;
using System;

namespace MivaVan.Kernel
{
    public class CameraSession : ISampleGrabberCB
    {
        public int SampleCB(double SampleTime, IMediaSample pSample)
        {
            return 0;
        }
        public int BufferCB(double SampleTime, IntPtr pBuffer, int BufferLen)
        {
            return 0;
        }
    }
}
