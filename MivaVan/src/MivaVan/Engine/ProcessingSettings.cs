using System.Runtime.CompilerServices;

#nullable disable
namespace MivaVan.Engine;

/// <summary>
/// Options for one scan-and-recognize run. Fields are public and set directly by the caller, and
/// FreManager reads them when preparing and exporting pages.
/// </summary>
public class ProcessingSettings
{
  /// <summary>Признак необходимости распознать документ.</summary>
  public bool IsRecognize;
  /// <summary>Язык распознавания</summary>
  public string Language;
  /// <summary>Признак необходимости обрезать документ</summary>
  public bool CropImage;
  /// <summary>Признак необходимости выровнять изображение</summary>
  public bool CorrectOrientation;
  /// <summary>Признак необходимости устранить дисторсию</summary>
  public bool CorrectDistortions;
  /// <summary>Признак необходимости устранить перекос изображения</summary>
  public bool DeskewImage;
  /// <summary>Признак необходимости удалить шум с изображения</summary>
  public bool RemoveNoise;
  /// <summary>Модель шума</summary>
  public FREngine.NoiseModelEnum NoiseModel;
  /// <summary>Признак необходимости распознать крупные символы</summary>
  public bool HasLargeCharacters;
  /// <summary>Признак необходимости устранить смазывание</summary>
  public bool RemoveMotionBlur;
  /// <summary>Признак необходимости сделать фон белым.</summary>
  public bool MakeWhiteBackground;
  /// <summary>
  /// Library-side export format, which FreManager.GetExportFormat maps to the engine's
  /// FileExportFormatEnum.
  /// </summary>
  public FileExportFormat exportFormatEnum;
  /// <summary>
  /// PDF export mode, separate from the export format.
  /// </summary>
  public PDFExportMode PDFexportMode;

  [MethodImpl(MethodImplOptions.NoInlining)]
  public ProcessingSettings()
  {
  }
}
