using System;
using System.Drawing;
using System.Threading;
using MivaVan.Engine;
using MivaVan.Kernel;

// Previews the camera at index 0, a CF200 (0A0595A2), for about two seconds, then reads the barcodes
// of the image given on the command line and runs OCR on it into <image>.ocr.txt.
internal static class Program
{
	private static int Main(string[] args)
	{
		if (args.Length != 1)
		{
			Console.WriteLine("usage: MivaVanExample.exe IMAGE");
			return 2;
		}

		int frames = 0;
		using (NativeCamera camera = new NativeCamera())
		{
			camera.StatusNotifyEvent += code => Console.WriteLine("camera: " + code);
			camera.CameraFrameEvent += (ptr, width, height) => Interlocked.Increment(ref frames);
			camera.OpenDevice(0, new Size(640, 480), "0A0595A2");
			Thread.Sleep(2000);
			Console.WriteLine($"frames: {frames}, frame rate: {camera.FrameRate}");
		}

		using (Bitmap image = new Bitmap(args[0]))
		{
			foreach (BarcodeResult code in BarcodeHelper.Decoding(image))
				Console.WriteLine($"barcode: {code.BarType} \"{code.Content}\" at {code.Rectangle}");
		}

		string output = args[0] + ".ocr.txt";
		ProcessingSettings settings = new ProcessingSettings { IsRecognize = true, Language = "English", exportFormatEnum = FileExportFormat.Text };
		Console.WriteLine($"OCR into {output}: {FreManager.OCRProcessing(settings, args[0], output)}");
		return 0;
	}
}
