/*
 * Drives NativeCamera against simulated cameras whose list is set through KHCAP_CAMERAS, as
 * entries of code:rate with an optional :WxH frame size. Settings dialogs are recorded through
 * KHCAP_DIALOG_LOG. xUnit builds a fresh instance, and so a fresh camera, for each test and
 * disposes it afterwards. Because the variables are process-wide and are read by running threads,
 * calling Plug in the middle of a test changes what an open camera sees. Most checks poll or
 * sleep, so their timings are part of what is tested.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using MivaVan.Core;
using MivaVan.Kernel;
using Xunit;

namespace MivaVan.Tests
{
	/// <summary>
	/// Runs NativeCamera on the simulated cameras of stubs/KHCAPDLL, which reads them from
	/// KHCAP_CAMERAS: 0A0595A2 and 0A0895A2 are listed presets (CF200, CF201), FFFF0001 is not.
	/// </summary>
	public class NativeCameraTests : IDisposable
	{
		private readonly NativeCamera camera;
		/// <summary>
		/// A concurrent queue is used because status events may arrive while the test thread is
		/// reading or waiting on the queue.
		/// </summary>
		private readonly ConcurrentQueue<StatusCode> statuses = new ConcurrentQueue<StatusCode>();
		/// <summary>
		/// The log file starts empty, so an empty read later means no dialog was opened.
		/// </summary>
		private readonly string dialogLog = Path.GetTempFileName();

		public NativeCameraTests()
		{
			// Set before the stand-in's threads start, as they read the environment.
			Plug("0A0595A2:25,0A0895A2:25,FFFF0001:25");
			Environment.SetEnvironmentVariable("KHCAP_DIALOG_LOG", dialogLog);
			camera = new NativeCamera();
			camera.StatusNotifyEvent += statuses.Enqueue;
		}

		public void Dispose() => camera.Dispose();

		private static void Plug(string cameras) => Environment.SetEnvironmentVariable("KHCAP_CAMERAS", cameras);

		/// <summary>
		/// Polls every 50 ms, 20 times a second, so the default of 5 seconds is 100 tries. The
		/// condition is checked once more after the loop, so the result reflects the final state.
		/// </summary>
		private static bool WaitFor(Func<bool> condition, int seconds = 5)
		{
			for (int i = 0; i < seconds * 20 && !condition(); i++)
				Thread.Sleep(50);
			return condition();
		}

		[Fact]
		public void OpensAListedCameraAndReceivesFramesOfTheAskedSize()
		{
			var frames = new ConcurrentQueue<(int width, int height, byte blue)>();
			// Each frame records its size and the byte at offset 2 of its first pixel, so a later
			// check can see that the content changes between frames.
			camera.CameraFrameEvent += (ptr, width, height) => frames.Enqueue((width, height, Marshal.ReadByte(ptr, 2)));
			camera.OpenDevice(0, new Size(64, 48), "0A0595A2");
			Assert.True(camera.IsRunning);
			// A successful open reports exactly one Found.
			Assert.Equal(new[] { StatusCode.Found }, statuses.ToArray());
			// FrameRate stays null until a rate has been measured.
			Assert.True(WaitFor(() => camera.FrameRate != null && frames.Count > 5));
			Assert.All(frames, f => Assert.Equal((64, 48), (f.width, f.height)));
			Assert.True(frames.Select(f => f.blue).Distinct().Count() > 1);
			Assert.EndsWith(" fps", camera.FrameRate);
		}

		[Fact]
		public void FramesLargerThanTheAskedSizeAreDropped()
		{
			// The cameras deliver 128x96 and 80x60, both larger than the asked 64x48 and 40x30, so
			// no frame reaches either event, yet the camera still counts as running.
			Plug("0A0595A2:25:128x96,0A0895A2:25:80x60");
			int frames = 0;
			camera.CameraFrameEvent += (ptr, width, height) => Interlocked.Increment(ref frames);
			camera.SubcapFrameEvent += (ptr, width, height) => Interlocked.Increment(ref frames);
			camera.OpenDevice(0, new Size(64, 48), "0A0595A2");
			Assert.True(camera.OpenSubDevice(1, new Size(40, 30), "0A0895A2"));
			Thread.Sleep(500);
			Assert.Equal(0, frames);
			Assert.True(camera.IsRunning);
		}

		[Fact]
		public void AnUnlistedOrMissingCameraIsNotOpened()
		{
			// An unlisted camera is not opened and reports no status at all; an entity at index 7,
			// where no device exists, gives false and Occupied.
			camera.OpenDevice(2, new Size(64, 48), "FFFF0001");
			Assert.False(camera.IsRunning);
			Assert.Empty(statuses);
			Assert.False(camera.OpenDevice(new DeviceEntity { Index = 7, ImageFormat = 1 }, new Size(64, 48)));
			Assert.Equal(new[] { StatusCode.Occupied }, statuses.ToArray());
		}

		[Fact]
		public void PauseStopsFramesAndCloseEndsThePreview()
		{
			int frames = 0;
			camera.CameraFrameEvent += (ptr, width, height) => Interlocked.Increment(ref frames);
			camera.OpenDevice(0, new Size(32, 24), "0A0595A2");
			Assert.True(WaitFor(() => frames > 0));
			// Pausing makes IsRunning false. The first sleep lets frames already in flight land
			// before the count is taken as a baseline, and the second sleep confirms that no more
			// arrive.
			camera.PauseDevice(true);
			Assert.False(camera.IsRunning);
			Thread.Sleep(200);
			int paused = frames;
			Thread.Sleep(300);
			Assert.Equal(paused, frames);
			camera.PauseDevice(false);
			Assert.True(WaitFor(() => frames > paused));
			// Closing is checked in the same way as pausing: settle first, then watch for 300 ms.
			camera.CloseDevice();
			Thread.Sleep(200);
			int closed = frames;
			Thread.Sleep(300);
			Assert.Equal(closed, frames);
			Assert.False(camera.IsRunning);
		}

		[Fact]
		public void ASecondCameraPreviewsBesideTheMainOne()
		{
			int frames = 0;
			// Only frames of the sub device's 40x30 size are counted.
			camera.SubcapFrameEvent += (ptr, width, height) => { if (width == 40 && height == 30) Interlocked.Increment(ref frames); };
			camera.OpenDevice(0, new Size(64, 48), "0A0595A2");
			// The main camera's device is taken.
			Assert.False(camera.OpenSubDevice(0, new Size(40, 30), "0A0595A2"));
			Assert.True(camera.OpenSubDevice(1, new Size(40, 30), "0A0895A2"));
			Assert.True(WaitFor(() => frames > 3));
			camera.CloseSubDevice();
			Thread.Sleep(200);
			int closed = frames;
			Thread.Sleep(300);
			Assert.Equal(closed, frames);
		}

		[Fact]
		public void SettingsDialogsOpenOnlyWhileTheMainCameraRuns()
		{
			// Before any device is open, neither call writes to the log.
			camera.CameraSetting();
			camera.SubCapSetting();
			Assert.Equal("", File.ReadAllText(dialogLog));
			camera.OpenDevice(0, new Size(32, 24), "0A0595A2");
			camera.CameraSetting();
			camera.SubCapSetting();
			// Each call adds one letter in call order, A for the main camera and B for the sub
			// device. The sub-device dialog opens too, although no sub device is open; only the
			// main camera has to be running.
			Assert.Equal("AB", File.ReadAllText(dialogLog));
		}

		[Fact]
		public void AnUnpluggedCameraIsClosedAndReconnectionFollowsOnce()
		{
			int reconnections = 0;
			camera.ReconnectionEvent += () => Interlocked.Increment(ref reconnections);
			camera.OpenDevice(0, new Size(32, 24), "0A0595A2");
			// The camera runs for a while before it is unplugged; after the unplug it must be
			// closed, and no reconnection may come while the list stays empty.
			Thread.Sleep(1200);
			Plug("");
			Assert.True(WaitFor(() => statuses.Contains(StatusCode.Unplugged)));
			Assert.False(camera.IsRunning);
			Thread.Sleep(1200);
			Assert.Equal(0, reconnections);
			Plug("0A0895A2:25");
			// Plugging in a different listed camera brings exactly one reconnection, and the count
			// is still one 1.2 seconds later.
			Assert.True(WaitFor(() => reconnections == 1));
			Thread.Sleep(1200);
			Assert.Equal(1, reconnections);
		}

		[Fact]
		public void ACameraSwappedForAnotherIsUnplugged()
		{
			camera.OpenDevice(0, new Size(32, 24), "0A0595A2");
			Thread.Sleep(1200);
			// Another listed camera appearing at index 0 in place of the opened one counts as an
			// unplug.
			Plug("0A0895A2:25");
			Assert.True(WaitFor(() => statuses.Contains(StatusCode.Unplugged)));
			Assert.False(camera.IsRunning);
		}

		[Theory]
		[InlineData(true, 2)]
		[InlineData(false, 1)]
		public void ARateFallingAfterAFasterPeakReconnects(bool autoReconnect, int founds)
		{
			// The rate drops from 25 to 2 after a first measurement. With AutoReconnect the device
			// is reopened and a second Found appears; without it only the first Found appears. In
			// both cases the camera is still running afterwards.
			camera.AutoReconnect = autoReconnect;
			camera.OpenDevice(0, new Size(32, 24), "0A0595A2");
			Assert.True(WaitFor(() => camera.FrameRate != null));
			Plug("0A0595A2:2");
			Thread.Sleep(3500);
			Assert.Equal(founds, statuses.Count(s => s == StatusCode.Found));
			Assert.True(camera.IsRunning);
		}

		[Fact]
		public void RotationsTurnAFrameBuffer()
		{
			// A 2 x 1 frame of pixels 1 and 2 (3 bytes each).
			byte[] frame = { 1, 1, 1, 2, 2, 2 };
			IntPtr src = Marshal.AllocHGlobal(6), dst = Marshal.AllocHGlobal(6);
			Marshal.Copy(frame, 0, src, 6);
			// Calls the rotation with width 2 and height 1 and returns the destination bytes; dst
			// is reused, and all six bytes are rewritten on every call.
			byte[] Turned(Action<IntPtr, int, int, IntPtr> rotate)
			{
				byte[] result = new byte[6];
				rotate(src, 2, 1, dst);
				Marshal.Copy(dst, result, 0, 6);
				return result;
			}
			Assert.Equal(frame, Turned(NativeCamera.rora0));
			// Turned by 90 degrees, the row [1, 2] becomes a column with 1 above 2, so the bytes
			// keep their order. Turned by 180 or 270 degrees it puts 2 first.
			Assert.Equal(new byte[] { 1, 1, 1, 2, 2, 2 }, Turned(NativeCamera.rora90));
			Assert.Equal(new byte[] { 2, 2, 2, 1, 1, 1 }, Turned(NativeCamera.rora180));
			Assert.Equal(new byte[] { 2, 2, 2, 1, 1, 1 }, Turned(NativeCamera.rora270));
			Marshal.FreeHGlobal(src);
			Marshal.FreeHGlobal(dst);
		}

		[Fact]
		public void EnumDeviceListsTheVideoDevices()
		{
			IntPtr[] list = new IntPtr[8];
			int count = 0;
			// count is passed by ref and comes back as the number of devices found, which is the
			// three set in the constructor. Each entry points to an ANSI string, and list[1] is
			// the second camera.
			NativeCamera.EnumDevice(CAPTURE_DEVICE_TYPE.VIDEO_DEVICE, list, list.Length, ref count);
			Assert.Equal(3, count);
			Assert.Contains("0A0895A2", Marshal.PtrToStringAnsi(list[1]));
		}
	}
}
