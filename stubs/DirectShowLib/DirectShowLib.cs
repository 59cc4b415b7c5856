// Stand-in for the DirectShowLib types that the Kernel names (the package is not served).
// Only the types are here; nothing in the Kernel calls into DirectShow itself.
using System;

namespace DirectShowLib
{
	/// <summary>A DirectShow capture device.</summary>
	public class DsDevice
	{
	}

	/// <summary>A media sample handed to a sample-grabber callback.</summary>
	public interface IMediaSample
	{
	}

	/// <summary>The callback a sample grabber calls for each sample or buffer.</summary>
	public interface ISampleGrabberCB
	{
		int SampleCB(double SampleTime, IMediaSample pSample);

		int BufferCB(double SampleTime, IntPtr pBuffer, int BufferLen);
	}
}
