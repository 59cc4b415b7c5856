/*
 * Backs a WPF bitmap and a GDI+ Bitmap with one page-file-backed memory section, so any write into
 * Buffer shows in both. InitFrame must run first to size, create and wrap the shared buffer. The
 * DrawFrame overloads then write into that buffer and call Refresh, which tells WPF to re-read the
 * memory.
 */
using System;
using System.Runtime.InteropServices;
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
    /// 記憶體區段 (顯示區緩衝區所在)
    /// </summary>
    private IntPtr section;

    [DllImport("Kernel32.dll", SetLastError = true)]
    private static extern IntPtr CreateFileMapping(IntPtr hFile, IntPtr lpAttributes, uint flProtect, uint dwMaximumSizeHigh, uint dwMaximumSizeLow, string lpName);

    [DllImport("Kernel32.dll", SetLastError = true)]
    private static extern IntPtr MapViewOfFile(IntPtr hFileMappingObject, uint dwDesiredAccess, uint dwFileOffsetHigh, uint dwFileOffsetLow, UIntPtr dwNumberOfBytesToMap);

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
            // Rows have no padding: width 640 gives Stride 1920, and 480 rows give BufferSize
            // 921600.
            Stride = width * 3;
            BufferSize = Stride * height;
            // 分頁檔支援的記憶體區段 (PAGE_READWRITE, FILE_MAP_ALL_ACCESS)
            section = CreateFileMapping(new IntPtr(-1), IntPtr.Zero, 0x04, 0, (uint)BufferSize, null);
            // Maps the whole section; Buffer is this view's address, shared by both frames built
            // below.
            Buffer = MapViewOfFile(section, 0xF001F, 0, 0, (UIntPtr)(uint)BufferSize);
            // Checked after both calls; if CreateFileMapping failed, the value from MapViewOfFile
            // is not used.
            if (section == IntPtr.Zero || Buffer == IntPtr.Zero) return false;
            // The InteropBitmap reads the section directly, so later writes appear only after
            // Invalidate.
            VideoFrame = Imaging.CreateBitmapSourceFromMemorySection(section, width, height, PixelFormats.Bgr24, Stride, 0);
            ImageFrame = new Bitmap(width, height, Stride, System.Drawing.Imaging.PixelFormat.Format24bppRgb, Buffer);
            return true;
        }
        catch (Exception)
        {
            // Any exception during setup is reported as failure instead of being thrown.
            return false;
        }
    }

    /// <summary>
    /// 更新影格 (於影格所屬的執行緒)
    /// </summary>
    private void Refresh()
    {
        InteropBitmap frame = (InteropBitmap)VideoFrame;
        // Invoke runs synchronously on the bitmap's owning thread, so the caller blocks until the
        // UI thread handles it.
        frame.Dispatcher.Invoke(frame.Invalidate);
    }

    /// <summary>
    /// 繪製影格 (Win32 Window Form)
    /// </summary>
    public override void DrawFrame(System.IntPtr ptr)
    {
        // ptr must hold at least BufferSize bytes in the same BGR24 layout.
        CopyMemory(Buffer, ptr, BufferSize);
        Refresh();
    }

    /// <summary>
    /// 執行自訂繪圖 (Win32 Window Form)
    /// </summary>
    public override void DrawFrame(System.Drawing.Bitmap bitmap)
    {
        // Scales the source to the frame size, so a bitmap of any size fills the frame.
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
