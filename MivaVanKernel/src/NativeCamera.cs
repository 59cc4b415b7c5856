/*
 * Wraps a native capture library that streams frames from a main camera and a second capture
 * device through callbacks, and runs a background monitor over the main camera. Opening a device
 * sizes an unmanaged buffer from the requested resolution and starts native preview. Each frame of
 * that size is passed through rora0 into the buffer and then handed to listeners on a task pool
 * thread. A polling thread, started by the constructor and stopped by Dispose, wakes once per
 * second. It rechecks the device list for the open camera's moniker, computes frames per second
 * from a counter the frame callback increments, and reopens the camera when the rate drops too
 * low. Flags, sizes and buffers are plain fields shared by caller threads, native callbacks and
 * the monitor; only the frame counter uses Interlocked.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MivaVan.Core;

namespace MivaVan.Kernel
{
    /// <summary>
    /// Status passed to StatusNotifyEvent: Found after a successful main-camera open, Occupied when
    /// the native preview call returns nonzero, Unplugged when the monitor loses the open camera.
    /// </summary>
    public enum StatusCode
    {
        Found = 0,
        Unplugged = -2,
        Occupied = -3
    }

    /// <summary>
    /// Signature of both the native frame callback and the public frame events. For the events the
    /// pointer is this class's own buffer, which the next frame may overwrite once every handler
    /// has returned, so a listener that keeps pixels must copy them first.
    /// </summary>
    public delegate void CamCallFunc(IntPtr ptr, int width, int height);

    public class NativeCamera : IDisposable
    {
        #region DLL Import
        [DllImport("KHCAPDLL.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern int initdll();
        [DllImport("KHCAPDLL.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern int previewDeviceA(int id, int isJpg, int width, int height, CamCallFunc callback);
        [DllImport("KHCAPDLL.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern int previewDeviceB(int id, int isJpg, int width, int height, CamCallFunc callback);
        [DllImport("KHCAPDLL.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern int pauseDeviceA(int flag);
        [DllImport("KHCAPDLL.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern int pauseDeviceB(int flag);
        [DllImport("KHCAPDLL.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern int CloseDevice(int id, int isJpg, int width, int height, CamCallFunc callback);
        [DllImport("KHCAPDLL.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern int CloseDeviceA();
        [DllImport("KHCAPDLL.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern int CloseDeviceB();

        [DllImport("KHCAPDLL.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern void rora0(IntPtr ptr, int width, int height, IntPtr bufo);
        [DllImport("KHCAPDLL.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern void rora90(IntPtr ptr, int width, int height, IntPtr bufo);
        [DllImport("KHCAPDLL.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern void rora180(IntPtr ptr, int width, int height, IntPtr bufo);
        [DllImport("KHCAPDLL.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern void rora270(IntPtr ptr, int width, int height, IntPtr bufo);
        [DllImport("KHCAPDLL.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern IntPtr getbuf(int size);
        [DllImport("KHCAPDLL.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern IntPtr getbuf2(int size);

        [DllImport("KHCAPDLL.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern int CAM_showDLGA();
        [DllImport("KHCAPDLL.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern int CAM_showDLGB();

        [DllImport("KHCAPDLL.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int CAM_ProGetA(int id, ref int min, ref int max, ref int ste, ref int def, ref int flag, ref int val);
        [DllImport("KHCAPDLL.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int CAM_ProSetA(int id, int val, int flag);

        [DllImport("KHCAPDLL.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int CAM_CtlGetA(int id, ref int min, ref int max, ref int ste, ref int def, ref int flag, ref int val);
        [DllImport("KHCAPDLL.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int CAM_CtlSetA(int id, int val, int flag);
        [DllImport("KHCAPDLL.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int CAM_EnumFormat(int id, int[] format, byte[] path);
        [DllImport("KHCAPDLL.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int CAM_GetDevCount();
        [DllImport("KHCAPDLL.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int CAM_GetDevPID(int id, byte[] path);
        [DllImport("KHCAPDLL.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int CAM_GetDevNUM(byte[] path);

        /// <summary>
        /// Device count and names come from this library, while PIDs come from KHCAPDLL, both
        /// looked up with the same index.
        /// </summary>
        [DllImport("hgbcap2.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int CAMAPI_CameraCount();
        [DllImport("hgbcap2.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern void CAMAPI_CameraName(int nCamID, byte[] DeviceName, int nBufferSize);

        #endregion

        #region Reference
        [DllImport("EnumDevice.dll", EntryPoint = "#1", CallingConvention = CallingConvention.Cdecl)]
        public static extern int EnumDevice(MivaVan.Core.CAPTURE_DEVICE_TYPE type, [In, Out, MarshalAs(UnmanagedType.LPArray)] IntPtr[] deviceList, int nListLen, ref int iNumCapDevices);
        #endregion

        /// <summary>
        /// Highest rate measured since the last open. A drop below thresholdFps triggers a
        /// reconnect only after the camera has once beaten it, so a camera that is slow from the
        /// start is not reopened over and over.
        /// </summary>
        private float cameraMaxFps = 0;
        private float thresholdFps = 3;

        /// <summary>
        /// Device last passed to OpenDevice. The monitor matches its moniker against each new
        /// enumeration, and ReconnectDevice reopens it.
        /// </summary>
        private DeviceEntity cameraDevice;
        private bool cameraStatus = false;
        private bool subcapStatus = false;
        /// <summary>
        /// Gate for the frame callbacks: true lets the next matching frame be copied, false while a
        /// display task still reads the buffer.
        /// </summary>
        private bool cameraDisplay = false;
        private bool subcapDisplay = false;
        private Stopwatch stopWatch;
        private Thread thread;
        /// <summary>
        /// Set when the monitor closes an unplugged camera, or through ActiveConnect. On a later
        /// pass that sees a device while no camera runs, ReconnectionEvent fires once and the flag
        /// is cleared.
        /// </summary>
        private bool activeConnect = false;
        /// <summary>
        /// Ends the monitor loop. It is tested once per pass, after the one-second sleep.
        /// </summary>
        private bool exitState = true;
        /// <summary>
        /// Unmanaged buffers from getbuf and getbuf2 that receive each copied frame and are handed
        /// to listeners.
        /// </summary>
        private IntPtr buffer;
        private IntPtr subbuf;
        /// <summary>
        /// Kept in fields so the delegates given to native preview stay reachable for the life of
        /// this object; a delegate created inline could be collected while the library still calls
        /// it.
        /// </summary>
        private CamCallFunc cameraPreviewCall;
        private CamCallFunc subcapPreviewCall;
        /// <summary>
        /// Device count seen at the last open or change. The monitor re-enumerates only when the
        /// current count differs from it.
        /// </summary>
        private int cameraCount;
        private int cameraWidth;
        private int cameraHeight;
        private int subcapWidth;
        private int subcapHeight;
        /// <summary>
        /// Main-camera frames since FramesReceived was last read, incremented on the native
        /// callback thread.
        /// </summary>
        private int framesReceived;

        public delegate void StatusNotifyHandler(StatusCode code);
        public event StatusNotifyHandler StatusNotifyEvent;
        public delegate void ReconnectionHandler();
        public event ReconnectionHandler ReconnectionEvent;

        public event CamCallFunc CameraFrameEvent;
        public event CamCallFunc SubcapFrameEvent;

        /// <summary>
        /// Set by the monitor once per second; for example, 25 frames over 1000 ms gives "25.00
        /// fps".
        /// </summary>
        public string FrameRate { get; set; }
        public bool IsRunning { get { return cameraStatus; } }
        public bool SapshotSupported { get; set; } = true;
        public bool AutoReconnect { get; set; } = true;
        /// <summary>
        /// Reading returns the count and resets it to zero in one atomic step, so any read outside
        /// the monitor takes frames away from its next rate measurement.
        /// </summary>
        public int FramesReceived { get { return Interlocked.Exchange(ref framesReceived, 0); } }
        public bool ActiveConnect { set { activeConnect = value; } }
        

        /// <summary>
        /// Initialises the native library before anything else, then starts the monitor as a
        /// background thread so it does not keep the process alive.
        /// </summary>
        public NativeCamera()
        {
            initdll();
            cameraPreviewCall = new CamCallFunc(CameraPreviewMethod);
            subcapPreviewCall = new CamCallFunc(SubcapPreviewMethod);
            exitState = false;
            thread = new Thread(Process) { IsBackground = true };
            thread.Start();
        }

        /// <summary>
        /// Each pass first handles the device count, then either measures the running camera's rate
        /// or raises a pending reconnection.
        /// </summary>
        private void Process()
        {
            do
            {
                int count = CAMAPI_CameraCount();
                if (count > 0)
                {
                    // Only a change in count while a camera runs triggers a re-enumeration. The
                    // new count is cached first so the same change is handled once.
                    if (count != cameraCount && cameraStatus)
                    {
                        cameraCount = count;
                        DeviceEntity[] devices = EnumeratedSupportedDevices();
                        bool exists = false;
                        foreach (DeviceEntity it in devices)
                        {
                            if (it.Moniker.Equals(cameraDevice.Moniker))
                            {
                                exists = true;
                                break;
                            }
                        }
                        // The open camera's moniker is gone. Listeners are told before the device
                        // closes, and activeConnect makes the next pass that still sees a device
                        // raise ReconnectionEvent.
                        if (!exists && cameraStatus)
                        {
                            StatusNotifyEvent?.Invoke(StatusCode.Unplugged);
                            CloseDevice();
                            activeConnect = true;
                        }
                    }
                    if (cameraStatus)
                    {
                        // Taking the count resets it, so each pass measures only the frames of the
                        // interval since the previous pass. The first pass after start only starts
                        // the stopwatch.
                        int cacheframe = FramesReceived;
                        if (stopWatch == null)
                        {
                            stopWatch = new Stopwatch();
                            stopWatch.Start();
                        }
                        else
                        {
                            stopWatch.Stop();
                            if (cacheframe > 0)
                            {
                                // Example: 28 frames over 1004 ms gives about 27.89 fps. With no
                                // frames in the interval nothing is computed, and FrameRate and
                                // the maximum keep their last values.
                                float fps = 1000f * cacheframe / stopWatch.ElapsedMilliseconds;
                                FrameRate = fps.ToString("F2") + " fps";
                                if (fps > cameraMaxFps)
                                {
                                    cameraMaxFps = fps;
                                }
                                // Example: after a best of 30 fps, a pass measuring 2 fps reopens
                                // the camera. The maximum is then set to 2, overriding the reset
                                // in OpenDevice, so another reconnect waits until the rate has
                                // again gone above 3 fps.
                                if (fps < thresholdFps && cameraMaxFps > thresholdFps)
                                {
                                    if (AutoReconnect)
                                    {
                                        ReconnectDevice();
                                        cameraMaxFps = fps;
                                    }
                                }
                            }
                            // Restarting after any reconnect keeps the time spent reopening out of
                            // the next interval.
                            stopWatch.Reset();
                            stopWatch.Start();
                        }
                    }
                    else
                    {
                        if (activeConnect)
                        {
                            activeConnect = false;
                            ReconnectionEvent?.Invoke();
                        }
                    }
                }
                else
                {
                    // With no device present at all, a running camera is treated as unplugged.
                    if (cameraStatus)
                    {
                        StatusNotifyEvent?.Invoke(StatusCode.Unplugged);
                        CloseDevice();
                        activeConnect = true;
                    }
                }
                
                Thread.Sleep(1000);
            } while (!exitState);
        }

        private void CameraPreviewMethod(IntPtr ptr, int width, int height)
        {
            // Counted before the display gate, so frames that are dropped still count towards the
            // measured rate.
            Interlocked.Increment(ref framesReceived);
            // Frames arriving while cameraDisplay is false are dropped. The flag is cleared before a
            // display task starts and set back once every listener has handled the shared buffer.
            // Only a frame of the size requested at open is copied, as the buffer was sized from it,
            // width × height × 3 bytes, so listeners always see dimensions that agree with it.
            if (cameraDisplay && ptr != IntPtr.Zero && cameraWidth == width && cameraHeight == height)
            {
                // The copy happens before the cameraStatus test, so a frame arriving just after
                // CloseDevice may still be copied, but no display task is started for it.
                rora0(ptr, width, height, buffer);
                if (cameraStatus)
                {
                    cameraDisplay = false;
                    Task.Factory.StartNew(() => CameraDisplayMethod(width, height));
                }
            }
        }

        /// <summary>
        /// Same gating as the main camera, but these frames are not counted, and the sub device has
        /// no rate or unplug monitoring.
        /// </summary>
        private void SubcapPreviewMethod(IntPtr ptr, int width, int height)
        {
            if (subcapDisplay && ptr != IntPtr.Zero && subcapWidth == width && subcapHeight == height)
            {
                rora0(ptr, width, height, subbuf);
                if (subcapStatus)
                {
                    subcapDisplay = false;
                    Task.Factory.StartNew(() => SubcapDisplayMethod(width, height));
                }
            }
        }

        private void CameraDisplayMethod(int width, int height)
        {
            // The flag, cleared when this task was started, stops new frames from being copied while
            // listeners read the buffer. It is set back only after every handler returns.
            CameraFrameEvent?.Invoke(buffer, width, height);
            cameraDisplay = true;
        }

        private void SubcapDisplayMethod(int width, int height)
        {
            SubcapFrameEvent?.Invoke(subbuf, width, height);
            subcapDisplay = true;
        }

        /// <summary>
        /// Lists only devices that have a non-empty PID and that
        /// CameraModule.LegitimateCameraCustom accepts, taking series, IDs, DPI and resolutions
        /// from the matching CameraEntity. Index keeps the native index, so entries can skip
        /// numbers; for example, devices 0 and 2 are listed when device 1 is rejected.
        /// </summary>
        private DeviceEntity[] EnumeratedSupportedDevices()
        {
            List<DeviceEntity> devices = new List<DeviceEntity>();
            try
            {
                int nCount = CAMAPI_CameraCount();
                if (nCount > 0)
                {
                    for (int i = 0; i < nCount; i++)
                    {
                        // Fixed buffers of 8 and 0x800 bytes. Each is decoded as GB2312 and its
                        // trailing NUL bytes are trimmed.
                        byte[] bDevPID = new byte[8];
                        byte[] bDevName = new byte[0x800];
                        CAM_GetDevPID(i, bDevPID);
                        string Moniker = Encoding.GetEncoding("gb2312").GetString(bDevPID).TrimEnd('\0');
                        CAMAPI_CameraName(i, bDevName, bDevName.Length);
                        string Name = Encoding.GetEncoding("gb2312").GetString(bDevName).TrimEnd('\0');

                        CameraEntity ce;
                        if (Moniker.Length > 0 && CameraModule.LegitimateCameraCustom(Moniker, out ce))
                        {
                            // ImageFormat is always 1 here and is later passed as the isJpg
                            // argument of the preview calls.
                            devices.Add(new DeviceEntity
                            {
                                Index = i,
                                Name = Name,
                                Series = ce.Series,
                                VenderId = ce.VenderId,
                                ProductId = ce.ProductId,
                                DotsPerInch = ce.DotsPerInch,
                                ImageFormat = 1,
                                ExtendedResolutions = ce.ExtendedResolutions,
                                Snapshot = ce.Snapshot,
                                Moniker = Moniker
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends the enumeration, and devices found before it are still
                // returned.
                DebugHelper.WriteException(ex, "Exception");
            }
            return devices.ToArray();
        }

        /// <summary>
        /// Re-enumerates, and returns null when no listed device has both the index and the moniker
        /// given.
        /// </summary>
        private DeviceEntity GetDeviceByIndexMoniker(int index, string moniker)
        {
            DeviceEntity device = null;
            DeviceEntity[] devices = EnumeratedSupportedDevices();
            if (devices.Length > 0)
            {
                foreach (DeviceEntity it in devices)
                {
                    // The device at that index is taken only when its moniker is the one asked for.
                    if (it.Index == index && it.Moniker == moniker)
                    {
                        device = it;
                        break;
                    }
                }
            }
            return device;
        }

        /// <summary>
        /// Closes the running camera even when no matching device is found, so a failed lookup
        /// leaves nothing open.
        /// </summary>
        public void OpenDevice(int index, Size size, string moniker)
        {
            CloseDevice();
            DeviceEntity device = GetDeviceByIndexMoniker(index, moniker);
            if (device != null)
            {
                OpenDevice(device, size);
            }
        }

        /// <summary>
        /// Does not close a running device itself; OpenDevice by index and ReconnectDevice close
        /// first. Returns true when native preview started.
        /// </summary>
        public bool OpenDevice(DeviceEntity device, Size size)
        {
            cameraDevice = device;
            // Three bytes per pixel, so 1920×1080 needs 6,220,800 bytes. The stored width and
            // height are what the frame callback compares each frame with.
            buffer = getbuf(size.Width * size.Height * 3);
            cameraWidth = size.Width;
            cameraHeight = size.Height;
            int status = previewDeviceA(device.Index, device.ImageFormat, size.Width, size.Height, cameraPreviewCall);
            if (status == 0)
            {
                StatusNotifyEvent?.Invoke(StatusCode.Found);
                // Resetting the maximum makes a low-rate reconnect wait until this session has
                // once gone above the threshold.
                cameraMaxFps = 0;
                cameraDisplay = true;
                cameraStatus = true;
            }
            else
            {
                StatusNotifyEvent?.Invoke(StatusCode.Occupied);
                cameraStatus = false;
            }

            // Recording the count after opening keeps the monitor from treating the devices now
            // present as a change.
            cameraCount = CAMAPI_CameraCount();
            return cameraStatus;
        }

        public void CloseDevice()
        {
            // Cleared before the native close so the monitor and the frame callback see the camera
            // as stopped at once.
            cameraStatus = false;
            CloseDeviceA();
            NativeMethods.TrimMemoryUse();
        }

        public void PauseDevice(bool pause)
        {
            pauseDeviceA(pause ? 1 : 0);
            // Pausing marks the camera as not running. The monitor then stops measuring its rate
            // and skips the unplug check for it. On resume the rate is measured afresh, so the
            // paused time does not count as a slow camera.
            cameraStatus = !pause;
            if (!pause)
            {
                Interlocked.Exchange(ref framesReceived, 0);
                stopWatch?.Restart();
            }
        }

        /// <summary>
        /// Unlike OpenDevice by index, nothing is closed when the lookup fails. The return value is
        /// the current sub-device state, which may come from an earlier open.
        /// </summary>
        public bool OpenSubDevice(int index, Size size, string moniker)
        {
            DeviceEntity device = GetDeviceByIndexMoniker(index, moniker);
            if (device != null)
            {
                OpenSubDevice(device, size);
            }
            return subcapStatus;
        }

        public bool OpenSubDevice(DeviceEntity device, Size size)
        {
            // A running sub device is closed before its buffer and size are replaced.
            if (subcapStatus) CloseSubDevice();
            subbuf = getbuf2(size.Width * size.Height * 3);
            subcapWidth = size.Width;
            subcapHeight = size.Height;
            int status = previewDeviceB(device.Index, device.ImageFormat, size.Width, size.Height, subcapPreviewCall);
            if (status == 0)
            {
                subcapDisplay = true;
                subcapStatus = true;
            }
            else
            {
                subcapStatus = false;
            }
            return subcapStatus;
        }

        public void CloseSubDevice()
        {
            if (subcapStatus)
            {
                subcapStatus = false;
                CloseDeviceB();
            }
        }

        public void CameraSetting()
        {
            // The dialog opens only while the main camera runs.
            if (cameraStatus) CAM_showDLGA();
        }

        public void SubCapSetting()
        {
            if (cameraStatus) CAM_showDLGB();
        }

        /// <summary>
        /// Runs on the monitor thread when the rate drops, reusing the stored device and last
        /// requested size. If the reopen fails, StatusNotifyEvent reports Occupied and the monitor
        /// stops measuring.
        /// </summary>
        private void ReconnectDevice()
        {
            CloseDevice();
            if (cameraDevice != null)
            {
                OpenDevice(cameraDevice, new Size(cameraWidth, cameraHeight));
                DebugHelper.WriteLine("The camera frame count is too low. Reconnect the device");
            }
        }

        /// <summary>
        /// Stopping the monitor first keeps it from reopening or notifying while the devices close.
        /// Join can wait up to the one-second sleep.
        /// </summary>
        public void Dispose()
        {
            exitState = true;
            thread.Join();
            this.CloseDevice();
            this.CloseSubDevice();
        }
    }
}
