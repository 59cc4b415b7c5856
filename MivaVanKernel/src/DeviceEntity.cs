using System;
using System.Drawing;
using System.Runtime.Remoting.Contexts;
using DirectShowLib;

namespace MivaVan.Kernel;

/// <summary>
/// 影像 DsDevices 屬性
/// </summary>
public class DeviceEntity
{
    /// <summary>
    /// 靜態初始化建構式
    /// </summary>
    static DeviceEntity()
    {
    }

    /// <summary>
    /// 影像 DsDevices 屬性
    /// </summary>
    public DeviceEntity()
    {
    }

    /// <summary>
    /// 攝影機 DsDevices 序號
    /// </summary>
    public int Index { get; set; }

    /// <summary>
    /// 攝影機 DsDevices 名稱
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
    /// 影像格式
    /// </summary>
    public int ImageFormat { get; set; }

    /// <summary>
    /// 影像的擴展解析度
    /// </summary>
    public Size[] ExtendedResolutions { get; set; }

    /// <summary>
    /// 快照影像支援設定
    /// </summary> 
    public bool Snapshot { get; set; } = true;

    /// <summary>
    /// 攝影機設備屬性 DirectShow Device
    /// </summary>
    public DsDevice Device { get; set; }

    /// <summary>
    /// 攝影機識別碼 (廠商與產品代號)
    /// </summary>
    public string Moniker { get; set; }
}
