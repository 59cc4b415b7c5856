using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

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
        // 每像素 3 位元組 (BGR24)，與 NativeCamera 提供的影格相同
        try
        {
            Size = new System.Windows.Size(width, height);
            Rect = new Int32Rect(0, 0, width, height);
            Stride = width * 3;
            BufferSize = Stride * height;
            VideoFrame = new WriteableBitmap(width, height, 96, 96, PixelFormats.Bgr24, null);
            Buffer = Marshal.AllocHGlobal(BufferSize);
            ImageFrame = new Bitmap(width, height, Stride, System.Drawing.Imaging.PixelFormat.Format24bppRgb, Buffer);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// 將顯示區緩衝區寫入影格 (於影格所屬的執行緒)
    /// </summary>
    private void Refresh()
    {
        WriteableBitmap frame = (WriteableBitmap)VideoFrame;
        frame.Dispatcher.Invoke(() => frame.WritePixels(Rect, Buffer, BufferSize, Stride));
    }

    /// <summary>
    /// 繪製影格 (Win32 Window Form)
    /// </summary>
    public override void DrawFrame(System.IntPtr ptr)
    {
        CopyMemory(Buffer, ptr, BufferSize);
        Refresh();
    }

    /// <summary>
    /// 執行自訂繪圖 (Win32 Window Form)
    /// </summary>
    public override void DrawFrame(System.Drawing.Bitmap bitmap)
    {
        using (Graphics graphics = Graphics.FromImage(ImageFrame))
            graphics.DrawImage(bitmap, 0, 0, ImageFrame.Width, ImageFrame.Height);
        Refresh();
    }

    /// <summary>
    /// 執行自訂繪圖 (Windows Presentation Foundation)
    /// </summary>
    public override void Apply(System.Drawing.Bitmap bitmap)
    {
        DrawFrame(bitmap);
    }
}
