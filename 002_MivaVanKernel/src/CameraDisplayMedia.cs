using System;
using System.Drawing;
using System.Windows;
using System.Windows.Media;

namespace MivaVan.Kernel;

/// <summary>
/// 影像顯示物件
/// </summary>
public class CameraDisplayMedia : CameraDisplay
{
    /// <summary>
    /// 靜態初始化建構式
    /// </summary>
    static CameraDisplayMedia()
    {
    }

    /// <summary>
    /// 影像顯示物件
    /// </summary>
    public CameraDisplayMedia()
    {
    }

    /// <summary>
    /// 初始化影格
    /// </summary>
    /// <param name="width">寬度</param>
    /// <param name="height">高度</param>
    /// <returns>是否初始化完成</returns>
    public override bool InitFrame(int width, int height)
    {
        // This ignores width and height and always returns true, so no size is rejected here,
        // including zero or negative values.
        return true;
    }

    /// <summary>
    /// 繪製影格 (Win32 Window Form)
    /// </summary>
    public override void DrawFrame(System.IntPtr ptr)
    {
    }

    /// <summary>
    /// 執行自訂繪圖 (Win32 Window Form)
    /// </summary>
    public override void DrawFrame(System.Drawing.Bitmap bitmap)
    {
    }

    /// <summary>
    /// 執行自訂繪圖 (Windows Presentation Foundation)
    /// </summary>
    public override void Apply(System.Drawing.Bitmap bitmap)
    {
    }
}
