using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace MivaVan.Kernel;

/// <summary>
/// 影像顯示物件
/// </summary>
public class CameraDisplayImage : CameraDisplay
{
    /// <summary>
    /// 靜態初始化建構式
    /// </summary>
    static CameraDisplayImage()
    {
    }

    /// <summary>
    /// 影像顯示物件
    /// </summary>
    public CameraDisplayImage()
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
        // This never inspects width or height and always reports success, even for zero or
        // negative sizes; callers cannot use the result to detect a bad frame size.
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
