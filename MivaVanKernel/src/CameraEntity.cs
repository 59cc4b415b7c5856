using System.Drawing;

namespace MivaVan.Kernel;

/// <summary>
/// 攝影機屬性
/// </summary>
public class CameraEntity
{
    /// <summary>
    /// 靜態初始化建構式
    /// </summary>
    static CameraEntity()
    {
    }

    /// <summary>
    /// 攝影機屬性
    /// </summary>
    public CameraEntity()
    {
    }

    /// <summary>
    /// 攝影機名稱
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// 攝影機系列
    /// </summary>
    public string Series { get; set; }

    /// <summary>
    /// 廠商代號
    /// </summary>
    public string VenderId { get; set; }

    /// <summary>
    /// 產品代號
    /// </summary>
    public string ProductId { get; set; }

    /// <summary>
    /// 影像每英吋的點數 DPI
    /// </summary>
    public int DotsPerInch { get; set; }

    /// <summary>
    /// 影像的擴展解析度
    /// </summary>
    public Size[] ExtendedResolutions { get; set; }

    /// <summary>
    /// 快照影像支援設定
    /// </summary> 
    public bool Snapshot { get; set; } = true;

    /// <summary>
    /// 備註
    /// </summary>
    public string Remarks { get; set; }
}
