using System;
using System.Drawing;

namespace MivaVan.Kernel;

/// <summary>
/// 影像輸出設定
/// </summary>
public class OutputEntity
{
    /// <summary>
    /// 影像來源大小
    /// </summary>
    public readonly Size VideoFrameSize;

    /// <summary>
    /// 影像目標大小
    /// </summary>
    public readonly Size ImageFrameSize;

    /// <summary>
    /// 影像面積 = 長度 * 寬度 
    /// </summary>
    public int Area => VideoFrameSize.Width * VideoFrameSize.Height;

    /// <summary>
    /// 影像縮放比例 = 平方根(目標面積 / 來源面積) 
    /// </summary>
    public float Scale => (float)Math.Sqrt(Convert.ToSingle(ImageFrameSize.Width * ImageFrameSize.Height) / VideoFrameSize.Width / VideoFrameSize.Height);

    /// <summary>
    /// 影像輸出設定
    /// </summary>
    /// <param name="size">來源與目標影像大小</param>
    public OutputEntity(Size size) : this(size, size) { }

    /// <summary>
    /// 影像輸出設定
    /// </summary>
    /// <param name="width">目標影像寬度</param>
    /// <param name="height">目標影像高度</param>
    public OutputEntity(int width, int height) : this(new Size(width, height), new Size(width, height)) { }

    /// <summary>
    /// 影像輸出設定
    /// </summary>
    /// <param name="videoSize">來源影像大小</param>
    /// <param name="imageSize">目標影像大小</param>
    public OutputEntity(Size videoSize, Size imageSize)
    {
        // The video size drives Area and ToString, while the image size is only used by Scale.
        // With a zero video width or height, Scale divides by zero and yields infinity or NaN
        // instead of throwing.
        VideoFrameSize = videoSize;
        ImageFrameSize = imageSize;
    }

    /// <summary>
    /// 影像來源大小字串
    /// </summary>
    /// <returns>轉換字串</returns>
    public override string ToString()
    {
        // Only the source size is written, as "width,height", for example "1920,1080". The target
        // size never appears in this string.
        return $"{VideoFrameSize.Width},{VideoFrameSize.Height}";
    }
}
