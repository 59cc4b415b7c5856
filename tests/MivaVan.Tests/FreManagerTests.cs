/*
 * Runs FreManager.OCRProcessing end to end and reads back the exported file to see which page
 * steps ran and in what order. The inputs are a generated landscape colour page and a
 * black-and-white page, and a missing source is also tried. BackgroundNative.ColorizeBitmap is
 * tested on its own. Temporary files are made per test and left in the temp folder.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using ImageInterop;
using MivaVan.Engine;
using Xunit;

namespace MivaVan.Tests
{
	/// <summary>
	/// Runs OCRProcessing on the stand-in engine of stubs/FREngine, which writes what it did to each
	/// page into the exported file.
	/// </summary>
	public class FreManagerTests
	{
		/// <summary>
		/// Grey is light enough to be turned white, and Ink is dark enough to be kept as it is.
		/// </summary>
		private static readonly Color Grey = Color.FromArgb(200, 200, 200), Ink = Color.FromArgb(20, 20, 20);

		/// <summary>A landscape page: light grey with a dark line of "text".</summary>
		private static string Page()
		{
			// A random file name keeps the runs of the theory from sharing a page file.
			string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".png");
			// The page is 400 x 300, landscape, and 24-bit, so it reads as a Color page that needs
			// a 90-degree turn.
			using (Bitmap page = new Bitmap(400, 300, PixelFormat.Format24bppRgb))
			{
				using (Graphics g = Graphics.FromImage(page))
				{
					g.Clear(Grey);
					// The bar covers x 40 to 340 and y 100 to 120; point (50, 110) in the last
					// test lies inside it and (10, 10) lies outside.
					g.FillRectangle(new SolidBrush(Ink), 40, 100, 300, 20);
				}
				page.Save(path, ImageFormat.Png);
			}
			return path;
		}

		[Theory]
		[InlineData(FileExportFormat.Text, "format TXT")]
		[InlineData(FileExportFormat.PDF, "format PDF mode TextOnImage")]
		[InlineData(FileExportFormat.Word, "format DOCX")]
		[InlineData(FileExportFormat.Excel, "format XLSX")]
		public void OcrProcessingRunsTheAskedStepsAndExports(FileExportFormat format, string header)
		{
			// Every step except distortions and motion blur is asked for, so those two must not
			// appear in the export.
			ProcessingSettings settings = new ProcessingSettings
			{
				IsRecognize = true,
				Language = "English",
				HasLargeCharacters = true,
				CropImage = true,
				DeskewImage = true,
				RemoveNoise = true,
				NoiseModel = FREngine.NoiseModelEnum.Strong,
				CorrectOrientation = true,
				MakeWhiteBackground = true,
				exportFormatEnum = format,
				PDFexportMode = PDFExportMode.TextOnImage
			};
			string dst = Path.GetTempFileName();
			Assert.True(FreManager.OCRProcessing(settings, Page(), dst));
			// The page comes out as 300x400 because Rotate90 swaps 400 x 300. The steps run as
			// crop, deskew, noise, rotate, recognize, and then "image" from putting back the
			// whitened picture. The header carries the PDF mode only for PDF, although every case
			// sets it.
			Assert.Equal(new[] { header, "300x400 Color: crop, deskew, noise Strong, rotate Rotate90, recognize English large, image" }, File.ReadAllLines(dst));
			// The per-page copy of the settings leaves the caller's as they were.
			Assert.True(settings.MakeWhiteBackground);
		}

		[Fact]
		public void ABlackAndWhitePageIsNotWhitenedAndUnaskedStepsAreNotRun()
		{
			// The source is a temp file saved as BMP, as the file name has no image extension.
			string src = Path.GetTempFileName(), dst = Path.GetTempFileName();
			using (Bitmap page = new Bitmap(200, 100, PixelFormat.Format1bppIndexed))
				page.Save(src, ImageFormat.Bmp);
			// Only the whitening, motion-blur and distortion steps are set, and IsRecognize is
			// left unset, so no recognize entry is expected.
			ProcessingSettings settings = new ProcessingSettings { MakeWhiteBackground = true, RemoveMotionBlur = true, CorrectDistortions = true };
			Assert.True(FreManager.OCRProcessing(settings, src, dst));
			// A 1-bit page reads as BlackWhite and gets no "image" step, so whitening is skipped
			// for it; the header shows TXT as the format when none is set.
			Assert.Equal(new[] { "format TXT", "200x100 BlackWhite: distortions, motion-blur" }, File.ReadAllLines(dst));
		}

		[Fact]
		public void AMissingSourceFileGivesFalse()
		{
			string dst = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			// A missing page gives false and leaves no output file behind.
			Assert.False(FreManager.OCRProcessing(new ProcessingSettings(), "no-such-page.png", dst));
			Assert.False(File.Exists(dst));
		}

		[Fact]
		public void WhiteBackgroundTurnsALightGreyPageWhiteAndKeepsDarkText()
		{
			using (Bitmap source = new Bitmap(Page()))
			using (Bitmap target = new Bitmap(source.Width, source.Height, PixelFormat.Format24bppRgb))
			{
				// A return of 0 means the colouring succeeded.
				Assert.Equal(0, BackgroundNative.ColorizeBitmap(source, target));
				// The grey background at (10, 10) becomes pure white, while the ink at (50, 110)
				// keeps its exact colour.
				Assert.Equal(Color.White.ToArgb(), target.GetPixel(10, 10).ToArgb());
				Assert.Equal(Ink.ToArgb(), target.GetPixel(50, 110).ToArgb());
			}
		}
	}
}
