/*
 * Checks BarcodeHelper on the fixed image data/codes.png. It covers the result objects with type,
 * text and rectangle, the text form with and without the type prefix, the readers for a single
 * kind, and a blank image. Each test loads its own bitmap and disposes it, so no test depends on
 * another's image.
 */
using System.Drawing;
using System.Linq;
using MivaVan.Engine;
using Xunit;

namespace MivaVan.Tests
{
	/// <summary>
	/// data/codes.png was made with zxing-cpp's writer: a QR code "MIVAVAN-QR-1" at (30, 40) 220 x 220,
	/// a Code 128 "CODE128-42" at (300, 40) and an EAN-8 "96385074", a kind the shared reader's
	/// settings switch off.
	/// </summary>
	public class BarcodeHelperTests
	{
		private static Bitmap Codes() => new Bitmap("data/codes.png");

		[Fact]
		public void DecodingGivesEachCodeOfTheKindsSwitchedOnWithTypeTextAndRectangle()
		{
			// The helper below disposes the bitmap once the results are taken.
			BarcodeResult[] results = Decoding(Codes());
			// Sorting makes the check independent of the order the codes are found in; the EAN-8
			// is expected to be absent, as its kind is switched off.
			Assert.Equal(new[] { "Code128 CODE128-42", "QRCode MIVAVAN-QR-1" }, results.Select(r => r.BarType + " " + r.Content).OrderBy(t => t));
			Rectangle qr = results.Single(r => r.BarType == "QRCode").Rectangle;
			// The QR code is drawn from (30, 40) to (250, 260), since 30 + 220 = 250 and 40 + 220
			// = 260; each range allows a few pixels around those edges for where the finder places
			// its box.
			Assert.InRange(qr.Left, 28, 40);
			Assert.InRange(qr.Top, 38, 50);
			Assert.InRange(qr.Right, 240, 252);
			Assert.InRange(qr.Bottom, 250, 262);
			// The Code 128 starts at x 300; a left edge of 295 or more leaves room for the quiet
			// zone.
			Assert.True(results.Single(r => r.BarType == "Code128").Rectangle.Left >= 295);
		}

		private static BarcodeResult[] Decoding(Bitmap bmp)
		{
			// The results are computed before the using block disposes the bitmap, so they stay
			// valid after it.
			using (bmp)
				return BarcodeHelper.Decoding(bmp);
		}

		[Fact]
		public void DecodingAsTextsGivesTheFirstOrAllWithOrWithoutTheType()
		{
			using (Bitmap bmp = Codes())
			{
				// With both flags false exactly one text without type comes back, and which of the
				// two codes comes first is not fixed, so either text is accepted.
				string first = Assert.Single(BarcodeHelper.Decoding(bmp, false, false));
				Assert.Contains(first, new[] { "MIVAVAN-QR-1", "CODE128-42" });
				// With both flags true every code comes back as "Type:Text", sorted here for the
				// same reason as above.
				Assert.Equal(new[] { "Code128:CODE128-42", "QRCode:MIVAVAN-QR-1" }, BarcodeHelper.Decoding(bmp, true, true).OrderBy(t => t));
			}
		}

		[Fact]
		public void QrAndCode128ReadOnlyTheirKind()
		{
			using (Bitmap bmp = Codes())
			{
				Assert.Equal(new[] { "MIVAVAN-QR-1" }, BarcodeHelper.DecodingQRCode(bmp, true));
				// Leaving out the flag gives the same single QR text on this image.
				Assert.Equal(new[] { "MIVAVAN-QR-1" }, BarcodeHelper.DecodingQRCode(bmp));
				Assert.Equal(new[] { "CODE128-42" }, BarcodeHelper.DecodingCode128(bmp, true));
			}
		}

		[Fact]
		public void AnImageWithNoCodeGivesNothing()
		{
			using (Bitmap blank = new Bitmap(200, 100))
			{
				using (Graphics g = Graphics.FromImage(blank))
					g.Clear(Color.White);
				// An image with no code gives empty results in every form, not null.
				Assert.Empty(BarcodeHelper.Decoding(blank));
				Assert.Empty(BarcodeHelper.Decoding(blank, true, true));
				Assert.Empty(BarcodeHelper.DecodingQRCode(blank, true));
			}
		}
	}
}
