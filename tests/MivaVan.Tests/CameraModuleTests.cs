/*
 * Checks CameraModule's preset lookup by eight-hex-digit custom codes and by device monikers, in
 * both the camera and the video lists. It also checks what a miss leaves in the out values and how
 * malformed or null input is answered.
 */
using System;
using MivaVan.Kernel;
using Xunit;

namespace MivaVan.Tests
{
	public class CameraModuleTests
	{
		[Fact]
		public void CustomCodeFindsThePresetByItsHexIds()
		{
			Assert.True(CameraModule.LegitimateCameraCustom("0A0595A2", out CameraEntity camera));
			Assert.Equal("CF200", camera.Series);
			Assert.True(CameraModule.LegitimateVideoCustom("95A50B0C", out CameraEntity video));
			Assert.Equal("112645", video.VenderId);
			// A camera code is not in the video list.
			Assert.False(CameraModule.LegitimateVideoCustom("0A0595A2", out video));
			// A miss sets the out entity to null.
			Assert.Null(video);
		}

		[Fact]
		public void MonikerFindsThePresetWhateverTheCase()
		{
			Assert.True(CameraModule.LegitimateCameraMoniker(@"\\?\usb#vid_0a05&pid_95a2&mi_00#7&1a2b#{65e8773d}", out CameraEntity camera));
			Assert.Equal("5005", camera.VenderId);
			// The moniker here is upper case and has no interface part, yet it matches; this
			// preset has no extra sizes and no snapshot.
			Assert.True(CameraModule.ExtendedCameraMoniker(@"\\?\USB#VID_0A05&PID_95A2#1", out var sizes, out bool snapshot));
			Assert.Empty(sizes);
			Assert.False(snapshot);
		}

		[Fact]
		public void UnknownIdsMiss()
		{
			Assert.False(CameraModule.LegitimateCameraCustom("FFFF0001", out CameraEntity camera));
			Assert.Null(camera);
			// On a miss the sizes come back null, unlike the empty list of a hit.
			Assert.False(CameraModule.ExtendedCameraCustom("FFFF0001", out var sizes, out _));
			Assert.Null(sizes);
		}

		/// <summary>
		/// The cases are null, a code of only four hex digits, and a code with non-hex digits.
		/// </summary>
		[Theory]
		[InlineData(null)]
		[InlineData("0A05")]
		[InlineData("ZZZZ95A2")]
		public void BadCustomCodesGiveFalse(string code)
		{
			Assert.False(CameraModule.ParseCustom(code, out _, out _));
			Assert.False(CameraModule.LegitimateCameraCustom(code, out _));
		}

		[Fact]
		public void BadMonikersGiveFalseAndNullThrows()
		{
			// A moniker with no pid part and one with a non-hex pid both give false, but a null
			// moniker throws NullReferenceException, unlike a null custom code, which gives false.
			Assert.False(CameraModule.ParseMoniker(@"\\?\usb#vid_0a05#x", out _, out _));
			Assert.False(CameraModule.ParseMoniker(@"\\?\usb#vid_0a05&pid_xyz#x", out _, out _));
			Assert.Throws<NullReferenceException>(() => CameraModule.ParseMoniker(null, out _, out _));
		}
	}
}
