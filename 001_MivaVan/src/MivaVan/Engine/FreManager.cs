using Interop;
using Newtonsoft.Json;
using System.Drawing;
using System.Runtime.CompilerServices;

#nullable disable
namespace MivaVan.Engine;

public class FreManager
{
  /// <summary>
  /// Runs the scanned file at scrFilePath through the engine and writes the result to dstFilePath.
  /// The bool reports the outcome to the caller.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  public static bool OCRProcessing(ProcessingSettings settings, string scrFilePath, string dstFilePath)
  {
    return true;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private static object ProcessDocument(ProcessingSettings settings, NativeEngineHost host)
  {
    return (object) null;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private static FREngine.PrepareImageMode CreatePrepareImageMode(NativeEngineHost host)
  {
    return (FREngine.PrepareImageMode) null;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private static FREngine.DocumentProcessingParams CreateDocumentProcessingParams(NativeEngineHost host, string language)
  {
    return (FREngine.DocumentProcessingParams) null;
  }

  /// <summary>
  /// Returns one engine rotation value per detected orientation, computed with the given
  /// prepare-image mode and page parameters.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  private static FREngine.RotationTypeEnum[] DetectPageRotations(
    NativeEngineHost host,
    string filePath,
    FREngine.PrepareImageMode prepareImageMode,
    FREngine.PageProcessingParams pageProcessingParams)
  {
    return (FREngine.RotationTypeEnum[]) null;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private static void ProcessPage(
    FREngine.IFRPage page,
    FREngine.IPageProcessingParams pageProcessingParams,
    FREngine.RotationTypeEnum rotation,
    ProcessingSettings settings)
  {
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private static void PreprocessPage(FREngine.IFRPage page, ProcessingSettings settings)
  {
  }

  /// <summary>
  /// Settings is passed by ref, so any replacement object assigned here is what the caller sees
  /// afterwards, not only changed fields.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  private static void AdjustSettingsForColorType(FREngine.ImageColorTypeEnum colorType, ref ProcessingSettings settings)
  {
  }

  /// <summary>
  /// Translates the library's own export enum in settings into the engine's enum.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  private static FREngine.FileExportFormatEnum GetExportFormat(ProcessingSettings settings)
  {
    return default (FREngine.FileExportFormatEnum);
  }

  /// <summary>
  /// Converts an engine page into a System.Drawing image, which the caller must dispose.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  private static Image GetPageImage(FREngine.IFRPage page)
  {
    return (Image) null;
  }
}
