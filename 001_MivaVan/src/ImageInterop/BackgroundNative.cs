using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace ImageInterop
{
	internal class BackgroundNative
	{
		/// <summary>
		/// Both externs bind the same native entry point, IM_PureBackGround. Optional argument
		/// defaults are filled in by the C# compiler at each call site, so changing them here
		/// changes nothing already compiled against them.
		/// </summary>
		[DllImport("PureColorize.dll", EntryPoint = "IM_PureBackGround", ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
		private static extern int PureBackground(nint sourceData, nint targetData, int width, int height, int stride, int option1 = 8, int option2 = 10, int option3 = 8, int option4 = 0, int option5 = 32, int option6 = 1);

		[DllImport("PureColorize.dll", EntryPoint = "IM_PureBackGround", ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
		private static extern int PureBackgroundAlternate(nint sourceData, nint targetData, int width, int height, int stride, int option1 = 8, int option2 = 10, int option3 = 8, int option4 = 0, int option5 = 32, int option6 = 1);

		/// <summary>
		/// As written, this returns 0 and reads or writes neither bitmap, whatever options are
		/// passed.
		/// </summary>
		internal static int ColorizeBitmap(Bitmap source, Bitmap target, int option1 = 32, int option2 = 8, int option3 = 8, int option4 = 32, int option5 = 1)
		{
			return 0;
		}
	}
}
