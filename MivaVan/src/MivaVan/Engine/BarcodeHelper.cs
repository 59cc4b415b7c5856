/*
 * Finds barcodes in a bitmap with one shared reader that is configured once, and reduces the
 * results to lists of text. The array form of Decoding runs the scan. The other public methods
 * call it and then pass the results to Texts. Texts filters by type name, stops after the first
 * kept result unless multiple is set, and can prefix each text with its type.
 */
using System.Collections.Generic;
using System.Drawing;
using BarcodeReading;

namespace MivaVan.Engine
{
	public class BarcodeHelper
	{
		private static readonly BarcodeReader reader = new BarcodeReader
		{
			Photometric = true,
			ReadUpce = true,
			ReadUpca = false,
			ReadEan8 = false,
			ShowCheckDigit = false,
			ReadCode25 = true,
			Code39NeedStartStop = true,
			ReadPatchCodes = false,
			UseOverSampling = false,
			ReadCodabar = false,
			MedianFilter = false,
			PdfImageOnly = false,
			ScanResultsSaved = false,
			ReadDatabar = false,
			ReadCode25Interleaved = true,
			ReadCode93 = false,
			MinLength = 255,
			MultipleRead = true,
			NoiseReduction = 0,
			ImageWidth = 1,
			MinSeparation = 15,
			PageNo = 5,
			MaxLength = 1,
			ColorThreshold = 4,
			SkewTolerance = 999,
			Code25Checksum = true,
			PdfImageExtractOptions = 15,
			PdfImageRasterOptions = 0,
			PdfBpp = 300,
			TifSplitMode = 8
		};

		/// <summary>
		/// Every code in the bitmap, with its type name, text and rectangle; empty when there is none.
		/// </summary>
		public static BarcodeResult[] Decoding(Bitmap bmp)
		{
			// The reader holds the last scan's results and the getters read them by index, so the
			// lock keeps another thread's scan from replacing them mid-loop.
			lock (reader)
			{
				BarcodeResult[] results = new BarcodeResult[reader.ScanBitmap(bmp)];
				for (int i = 0; i < results.Length; i++)
				{
					results[i] = new BarcodeResult
					{
						BarType = reader.GetBarType(i),
						Content = reader.GetBarValue(i),
						Rectangle = reader.GetBarBounds(i)
					};
				}
				return results;
			}
		}

		/// <summary>
		/// The texts of the codes found, the first only or all, each as "type:text" when barType is set.
		/// </summary>
		public static List<string> Decoding(Bitmap bmp, bool multiple, bool barType)
		{
			return Texts(Decoding(bmp), null, multiple, barType);
		}

		public static List<string> DecodingQRCode(Bitmap bmp, bool multiple = false)
		{
			return Texts(Decoding(bmp), "QRCode", multiple, false);
		}

		public static List<string> DecodingCode128(Bitmap bmp, bool multiple = false)
		{
			return Texts(Decoding(bmp), "Code128", multiple, false);
		}

		private static List<string> Texts(BarcodeResult[] results, string onlyType, bool multiple, bool barType)
		{
			List<string> texts = new List<string>();
			foreach (BarcodeResult result in results)
			{
				// Type names are compared exactly. Results that come before the first match are
				// skipped, not counted.
				if (onlyType != null && result.BarType != onlyType)
					continue;
				texts.Add(barType ? result.BarType + ":" + result.Content : result.Content);
				// With results Code128 "A" then QRCode "B", DecodingQRCode returns ["B"], and
				// Decoding(bmp, false, true) returns ["Code128:A"].
				if (!multiple)
					break;
			}
			return texts;
		}
	}
}
