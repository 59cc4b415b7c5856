// Plain stand-in for the outside OCR engine: the managed types and members that FreManager calls.
// It is not an OCR engine. Pages are the image file's frames as bitmaps; Rotate turns the bitmap and
// PutImage replaces it; the colour type comes from the pixel format; a landscape page is detected as
// turned by 90 degrees; the other steps and the recognition are only recorded on the page. Export
// writes, for any format, a plain UTF-8 file computed from the pages. The native library beside it
// (FREngine.c) starts this engine and hands it out.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace FREngine
{
	public enum RotationTypeEnum { NoRotation, Rotate90, Rotate180, Rotate270 }

	public enum ImageColorTypeEnum { BlackWhite, Gray, Color }

	public enum FileExportFormatEnum { TXT, PDF, DOCX, XLSX }

	public enum NoiseModelEnum { Normal, Strong }

	[ComVisible(true)]
	public interface IEngine
	{
		PrepareImageMode CreatePrepareImageMode();

		DocumentProcessingParams CreateDocumentProcessingParams();

		IFRDocument CreateFRDocumentFromImage(string path, PrepareImageMode mode);
	}

	public interface IPageProcessingParams
	{
		string TextLanguage { get; set; }

		bool HasLargeCharacters { get; set; }
	}

	public class PrepareImageMode
	{
	}

	public class PageProcessingParams : IPageProcessingParams
	{
		public string TextLanguage { get; set; }

		public bool HasLargeCharacters { get; set; }
	}

	public class DocumentProcessingParams
	{
		public PageProcessingParams PageProcessingParams { get; } = new PageProcessingParams();
	}

	public interface IFRDocument
	{
		IFRPage[] Pages { get; }

		void Export(string path, FileExportFormatEnum format, string pdfExportMode);

		void Close();
	}

	public interface IFRPage
	{
		ImageColorTypeEnum ImageColorType { get; }

		RotationTypeEnum DetectOrientation(IPageProcessingParams pageProcessingParams);

		void CropImage();

		void CorrectSkew();

		void RemoveNoise(NoiseModelEnum model);

		void CorrectGeometricalDistortions();

		void RemoveMotionBlur();

		void Rotate(RotationTypeEnum rotation);

		void Recognize(IPageProcessingParams pageProcessingParams);

		/// <summary>Writes the page image to the stream as PNG.</summary>
		void WriteImage(Stream stream);

		void PutImage(Image image);
	}

	[ComVisible(true)]
	public class Engine : IEngine
	{
		public PrepareImageMode CreatePrepareImageMode() => new PrepareImageMode();

		public DocumentProcessingParams CreateDocumentProcessingParams() => new DocumentProcessingParams();

		public IFRDocument CreateFRDocumentFromImage(string path, PrepareImageMode mode)
		{
			List<IFRPage> pages = new List<IFRPage>();
			using (Image image = Image.FromFile(path))
			{
				int count = image.GetFrameCount(FrameDimension.Page);
				for (int i = 0; i < count; i++)
				{
					image.SelectActiveFrame(FrameDimension.Page, i);
					pages.Add(new FRPage(new Bitmap(image), image.PixelFormat));
				}
			}
			return new FRDocument(pages.ToArray());
		}
	}

	internal class FRDocument : IFRDocument
	{
		public IFRPage[] Pages { get; }

		internal FRDocument(IFRPage[] pages) => Pages = pages;

		public void Export(string path, FileExportFormatEnum format, string pdfExportMode)
		{
			StringBuilder text = new StringBuilder("format " + format);
			if (pdfExportMode != null)
				text.Append(" mode " + pdfExportMode);
			text.Append('\n');
			foreach (FRPage page in Pages.Cast<FRPage>())
				text.Append(page.Describe()).Append('\n');
			File.WriteAllText(path, text.ToString(), new UTF8Encoding(false));
		}

		public void Close()
		{
			foreach (FRPage page in Pages.Cast<FRPage>())
				page.Bitmap.Dispose();
		}
	}

	internal class FRPage : IFRPage
	{
		private readonly List<string> steps = new List<string>();

		internal Bitmap Bitmap;

		public ImageColorTypeEnum ImageColorType { get; }

		internal FRPage(Bitmap bitmap, PixelFormat format)
		{
			Bitmap = bitmap;
			ImageColorType = format == PixelFormat.Format1bppIndexed ? ImageColorTypeEnum.BlackWhite
				: format == PixelFormat.Format8bppIndexed || format == PixelFormat.Format16bppGrayScale ? ImageColorTypeEnum.Gray
				: ImageColorTypeEnum.Color;
		}

		public RotationTypeEnum DetectOrientation(IPageProcessingParams pageProcessingParams) =>
			Bitmap.Width > Bitmap.Height ? RotationTypeEnum.Rotate90 : RotationTypeEnum.NoRotation;

		public void CropImage() => steps.Add("crop");

		public void CorrectSkew() => steps.Add("deskew");

		public void RemoveNoise(NoiseModelEnum model) => steps.Add("noise " + model);

		public void CorrectGeometricalDistortions() => steps.Add("distortions");

		public void RemoveMotionBlur() => steps.Add("motion-blur");

		public void Rotate(RotationTypeEnum rotation)
		{
			Bitmap.RotateFlip(rotation == RotationTypeEnum.Rotate90 ? RotateFlipType.Rotate90FlipNone
				: rotation == RotationTypeEnum.Rotate180 ? RotateFlipType.Rotate180FlipNone
				: rotation == RotationTypeEnum.Rotate270 ? RotateFlipType.Rotate270FlipNone
				: RotateFlipType.RotateNoneFlipNone);
			steps.Add("rotate " + rotation);
		}

		public void Recognize(IPageProcessingParams pageProcessingParams) =>
			steps.Add("recognize " + pageProcessingParams.TextLanguage + (pageProcessingParams.HasLargeCharacters ? " large" : ""));

		public void WriteImage(Stream stream) => Bitmap.Save(stream, ImageFormat.Png);

		public void PutImage(Image image)
		{
			Bitmap.Dispose();
			Bitmap = new Bitmap(image);
			steps.Add("image");
		}

		internal string Describe() => $"{Bitmap.Width}x{Bitmap.Height} {ImageColorType}: " + string.Join(", ", steps);
	}
}
