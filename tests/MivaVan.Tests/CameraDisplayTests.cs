using System;
using System.Runtime.InteropServices;
using MivaVan.Kernel;
using Xunit;

namespace MivaVan.Tests
{
	/// <summary>
	/// The display objects are WPF and do not run here; the copy that DrawFrame(IntPtr) makes does.
	/// </summary>
	public class CameraDisplayTests
	{
		[Fact]
		public void CopyMemoryCopiesAFrameIntoTheDisplayBuffer()
		{
			byte[] frame = { 1, 2, 3, 4, 5, 6 }, copied = new byte[6];
			IntPtr source = Marshal.AllocHGlobal(6), buffer = Marshal.AllocHGlobal(6);
			Marshal.Copy(frame, 0, source, 6);
			CameraDisplay.CopyMemory(buffer, source, 6);
			Marshal.Copy(buffer, copied, 0, 6);
			Assert.Equal(frame, copied);
			Marshal.FreeHGlobal(source);
			Marshal.FreeHGlobal(buffer);
		}
	}
}
