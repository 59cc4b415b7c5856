/*
 * Passes the 24-bit pixel buffers of two bitmaps to a native routine that writes a pure-background
 * copy of the source into the target. ColorizeBitmap locks both bitmaps, hands the native call
 * their scan pointers and the source stride, and unlocks them in reverse order whatever the call
 * does.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace ImageInterop
{
	internal class BackgroundNative
	{
		[DllImport("PureColorize.dll", EntryPoint = "IM_PureBackGround", ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
		private static extern int PureBackground(nint sourceData, nint targetData, int width, int height, int stride, int option1 = 8, int option2 = 10, int option3 = 8, int option4 = 0, int option5 = 32, int option6 = 1);

		[DllImport("PureColorize.dll", EntryPoint = "IM_PureBackGround", ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
		private static extern int PureBackgroundAlternate(nint sourceData, nint targetData, int width, int height, int stride, int option1 = 8, int option2 = 10, int option3 = 8, int option4 = 0, int option5 = 32, int option6 = 1);

		/// <summary>
		/// Writes source into target (of the same size) with its background made pure white. Both are
		/// locked as 24-bit pixels, so they share one stride. Returns the native result, 0 on success.
		/// </summary>
		internal static int ColorizeBitmap(Bitmap source, Bitmap target, int option1 = 32, int option2 = 8, int option3 = 8, int option4 = 32, int option5 = 1)
		{
			// The rectangle is taken from the source size alone, so the target must be at least
			// that large or its LockBits call throws.
			Rectangle rect = new Rectangle(0, 0, source.Width, source.Height);
			BitmapData sourceData = source.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
			try
			{
				BitmapData targetData = target.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
				// The nested finally blocks still unlock the source if locking the target throws.
				try
				{
					// Only five options are passed, so the native sixth option keeps its declared
					// default of 1, and this method's own defaults, not the import's, reach the
					// native code.
					return PureBackground(sourceData.Scan0, targetData.Scan0, rect.Width, rect.Height, sourceData.Stride, option1, option2, option3, option4, option5);
				}
				finally
				{
					target.UnlockBits(targetData);
				}
			}
			finally
			{
				source.UnlockBits(sourceData);
			}
		}
	}
}
