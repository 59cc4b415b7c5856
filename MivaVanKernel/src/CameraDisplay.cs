using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace MivaVan.Kernel;

/// <summary>
/// 影像顯示物件
/// </summary>
public abstract class CameraDisplay
{
    /// <summary>
    /// 靜態初始化建構式
    /// </summary>
    static CameraDisplay()
    {
    }

    /// <summary>
    /// 影像顯示物件
    /// </summary>
    protected CameraDisplay()
    {
    }

    /// <summary>
    /// 顯示區緩衝區 Stride (全範圍)
    /// </summary>
    public int Stride { get; set; }

    /// <summary>
    /// 顯示區緩衝區 Buffer Size (全範圍)
    /// </summary>
    public int BufferSize { get; set; }

    /// <summary>
    /// 以像素為單位的影格大小
    /// </summary>
    public Size Size { get; set; }

    /// <summary>
    /// 影格顯示區(Window 操作系統使用 Int32 定義的顯示區大小)
    /// </summary>
    public Int32Rect Rect { get; set; }

    /// <summary>
    /// 影格顯示區緩衝區 (Window 操作系統使用 IntPtr 定義的位址)
    /// </summary>
    public IntPtr Buffer { get; set; }

    /// <summary>
    /// 攝影裝置影格 (視訊光源提供者)
    /// </summary>
    public object VideoFrame { get; set; }

    /// <summary>
    /// 自訂繪圖處理 (繪圖流量提供者)
    /// </summary>
    public System.Drawing.Bitmap ImageFrame { get; protected set; }

    /// <summary>
    /// 呼叫 Kernel32.dll 實際執行記憶體整體複製作業
    /// </summary>
    /// <param name="Destination">目標 ScreenBuffer</param>
    /// <param name="Source">來源 VideoBuffer</param>
    /// <param name="Length">緩衝區長度 (顯示區)</param>
    [DllImport("Kernel32.dll", EntryPoint = "RtlMoveMemory")]
    public static extern void CopyMemory(IntPtr Destination, IntPtr Source, Int32 Length);

    /// <summary>
    /// 初始化影格
    /// </summary>
    /// <param name="width">寬度</param>
    /// <param name="height">高度</param>
    /// <returns>是否初始化完成</returns>
    public abstract bool InitFrame(int width, int height);

    /// <summary>
    /// 繪製影格 (Win32 Window Form)
    /// </summary>
    public abstract void DrawFrame(IntPtr ptr);

    /// <summary>
    /// 執行自訂繪圖 (Win32 Window Form)
    /// </summary>
    public abstract void DrawFrame(System.Drawing.Bitmap bitmap);

    /// <summary>
    /// 執行自訂繪圖 (Windows Presentation Foundation)
    /// </summary>
    public abstract void Apply(System.Drawing.Bitmap bitmap);
}
