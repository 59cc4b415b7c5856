/*
 * Runs a scanned image file through the OCR engine and exports the result, with a fresh engine
 * host for each call. OCRProcessing reads the file twice: once to detect each page's orientation,
 * and once for the document it edits. It pairs pages with their detected rotations by index. Each
 * page gets optional cleanup, rotation, recognition and background whitening from a per-page copy
 * of the settings, and then the whole document is exported in the chosen format. Any exception is
 * logged and reported as false.
 */
using ImageInterop;
using Interop;
using MivaVan.Core;
using Newtonsoft.Json;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

#nullable disable
namespace MivaVan.Engine;

public class FreManager
{
  /// <summary>
  /// Runs the scanned file at scrFilePath through the engine and writes the result to dstFilePath.
  /// The bool reports the outcome to the caller: false when any step fails.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  public static bool OCRProcessing(ProcessingSettings settings, string scrFilePath, string dstFilePath)
  {
    try
    {
      using (NativeEngineHost host = new NativeEngineHost())
      {
        FREngine.PageProcessingParams pageProcessingParams = ProcessDocument(settings, host).PageProcessingParams;
        FREngine.PrepareImageMode prepareImageMode = CreatePrepareImageMode(host);
        // Relies on the second load of the same file giving the same pages in the same order,
        // since rotations[i] is paired with document.Pages[i].
        FREngine.RotationTypeEnum[] rotations = DetectPageRotations(host, scrFilePath, prepareImageMode, pageProcessingParams);
        FREngine.IFRDocument document = host.GetEngine().CreateFRDocumentFromImage(scrFilePath, prepareImageMode);
        try
        {
          for (int i = 0; i < document.Pages.Length; i++)
            ProcessPage(document.Pages[i], pageProcessingParams, rotations[i], settings);
          FREngine.FileExportFormatEnum format = GetExportFormat(settings);
          // Only PDF export gets a third argument, which is the name of the settings' PDF export
          // mode; every other format gets null.
          document.Export(dstFilePath, format, format == FREngine.FileExportFormatEnum.PDF ? settings.PDFexportMode.ToString() : null);
        }
        finally
        {
          // Closing here happens before the host's Dispose at the end of the using block, and that
          // Dispose deinitializes the engine.
          document.Close();
        }
      }
      // Reached only after the host is disposed, so a failure during disposal also lands in the
      // catch and yields false.
      return true;
    }
    catch (Exception ex)
    {
      DebugHelper.WriteException(ex, "OCR processing failed");
      return false;
    }
  }

  /// <summary>
  /// The document processing parameters for the settings' language and large characters.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  private static FREngine.DocumentProcessingParams ProcessDocument(ProcessingSettings settings, NativeEngineHost host)
  {
    FREngine.DocumentProcessingParams processingParams = CreateDocumentProcessingParams(host, settings.Language);
    processingParams.PageProcessingParams.HasLargeCharacters = settings.HasLargeCharacters;
    return processingParams;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private static FREngine.PrepareImageMode CreatePrepareImageMode(NativeEngineHost host)
  {
    return host.GetEngine().CreatePrepareImageMode();
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private static FREngine.DocumentProcessingParams CreateDocumentProcessingParams(NativeEngineHost host, string language)
  {
    FREngine.DocumentProcessingParams processingParams = host.GetEngine().CreateDocumentProcessingParams();
    processingParams.PageProcessingParams.TextLanguage = language;
    return processingParams;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private static FREngine.RotationTypeEnum[] DetectPageRotations(
    NativeEngineHost host,
    string filePath,
    FREngine.PrepareImageMode prepareImageMode,
    FREngine.PageProcessingParams pageProcessingParams)
  {
    FREngine.IFRDocument document = host.GetEngine().CreateFRDocumentFromImage(filePath, prepareImageMode);
    try
    {
      // ToArray forces every detection to run now; a lazy sequence would only be enumerated after
      // the finally block had closed the document.
      return document.Pages.Select(page => page.DetectOrientation(pageProcessingParams)).ToArray();
    }
    finally
    {
      document.Close();
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private static void ProcessPage(
    FREngine.IFRPage page,
    FREngine.IPageProcessingParams pageProcessingParams,
    FREngine.RotationTypeEnum rotation,
    ProcessingSettings settings)
  {
    AdjustSettingsForColorType(page.ImageColorType, ref settings);
    PreprocessPage(page, settings);
    // Rotation comes after preprocessing and before recognition. A page detected as NoRotation is
    // left untouched even when correction is on.
    if (settings.CorrectOrientation && rotation != FREngine.RotationTypeEnum.NoRotation)
      page.Rotate(rotation);
    if (settings.IsRecognize)
      page.Recognize(pageProcessingParams);
    if (!settings.MakeWhiteBackground)
      return;
    using (Image image = GetPageImage(page))
    {
      using (Bitmap target = new Bitmap(image.Width, image.Height, PixelFormat.Format24bppRgb))
      {
        // Any nonzero result from the whitening call counts as failure. The cast holds because
        // GetPageImage returns a Bitmap.
        if (BackgroundNative.ColorizeBitmap((Bitmap) image, target) != 0)
          throw new InvalidOperationException("The page background could not be made white");
        // The page takes the whitened 24-bit copy, and both bitmaps are disposed when the using
        // blocks close.
        page.PutImage(target);
      }
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private static void PreprocessPage(FREngine.IFRPage page, ProcessingSettings settings)
  {
    // The steps run in a fixed order (crop, deskew, noise, distortion, blur), and each runs only
    // when its flag is set.
    if (settings.CropImage)
      page.CropImage();
    if (settings.DeskewImage)
      page.CorrectSkew();
    if (settings.RemoveNoise)
      page.RemoveNoise(settings.NoiseModel);
    if (settings.CorrectDistortions)
      page.CorrectGeometricalDistortions();
    if (settings.RemoveMotionBlur)
      page.RemoveMotionBlur();
  }

  /// <summary>
  /// Settings is passed by ref, so any replacement object assigned here is what the caller sees
  /// afterwards, not only changed fields. It hands back a copy, so the caller's own settings stay as
  /// they are for the next page: a black-and-white page has a white background already.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  private static void AdjustSettingsForColorType(FREngine.ImageColorTypeEnum colorType, ref ProcessingSettings settings)
  {
    // The JSON round trip copies every public field, including NoiseModel and the export settings,
    // into a new object.
    settings = JsonConvert.DeserializeObject<ProcessingSettings>(JsonConvert.SerializeObject(settings));
    if (colorType == FREngine.ImageColorTypeEnum.BlackWhite)
      settings.MakeWhiteBackground = false;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private static FREngine.FileExportFormatEnum GetExportFormat(ProcessingSettings settings)
  {
    switch (settings.exportFormatEnum)
    {
      case FileExportFormat.PDF:
        return FREngine.FileExportFormatEnum.PDF;
      case FileExportFormat.Word:
        return FREngine.FileExportFormatEnum.DOCX;
      case FileExportFormat.Excel:
        return FREngine.FileExportFormatEnum.XLSX;
      default:
        // Any value other than the three above gives TXT.
        return FREngine.FileExportFormatEnum.TXT;
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private static Image GetPageImage(FREngine.IFRPage page)
  {
    using (MemoryStream stream = new MemoryStream())
    {
      page.WriteImage(stream);
      // Image.FromStream needs its stream for the image's whole life. Copying into a new Bitmap
      // lets both the stream and the decoded image be disposed here.
      using (Image image = Image.FromStream(stream))
        return new Bitmap(image);
    }
  }
}
