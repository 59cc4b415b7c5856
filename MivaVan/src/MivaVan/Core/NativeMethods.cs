using System;

namespace MivaVan.Core
{
	public static class NativeMethods
	{
		/// <summary>
		/// Collects the garbage left by a closed device, such as released frame buffers.
		/// </summary>
		public static void TrimMemoryUse()
		{
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}
	}
}
