using System;

namespace MivaVan.Kernel;

/// <summary>
/// 影格顯示事件訊號
/// </summary>
public class ChangeStatusEventArgs : EventArgs
{
    /// <summary>
    /// 靜態初始化建構式
    /// </summary>
    static ChangeStatusEventArgs()
    {
    }

    /// <summary>
    /// 影格顯示事件訊號
    /// </summary>
    public ChangeStatusEventArgs(int status, string message)
    {
        // Status and Message are only assigned here, so the event data cannot change after it is
        // raised. The message is stored as given, including null.
        Status = status;
        Message = message;
    }

    /// <summary>
    /// 攝影裝置影格變更狀態
    /// </summary>
    public int Status { get; private set; }

    /// <summary>
    /// 攝影裝置影格變更狀態訊息
    /// </summary>
    public string Message { get; private set; }
}

/// <summary>
/// 攝影影像接收重繪影格事件訊號
/// </summary>
public class ReceiveFrameEventArgs : EventArgs
{
    /// <summary>
    /// 靜態初始化建構式
    /// </summary>
    static ReceiveFrameEventArgs()
    {
    }

    /// <summary>
    /// 攝影影像接收重繪影格事件訊號
    /// </summary>
    public ReceiveFrameEventArgs(IntPtr ptr, int width, int height, int stride)
    {
        // The pointer is kept as given and nothing is copied, so it is only meaningful while the
        // sender keeps that buffer alive. The stride is stored separately from the width because a
        // row can be longer than the width in pixels.
        Buffer = ptr;
        Width = width;
        Height = height;
        Stride = stride;
    }

    /// <summary>
    /// 緩衝區位址
    /// </summary>
    public IntPtr Buffer { get; private set; }

    /// <summary>
    /// 跨距
    /// </summary>
    public int Stride { get; private set; }

    /// <summary>
    /// 寬度
    /// </summary>
    public int Width { get; private set; }

    /// <summary>
    /// 高度
    /// </summary>
    public int Height { get; private set; }
}
