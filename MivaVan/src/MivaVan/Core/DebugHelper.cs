using System;
using System.Diagnostics;

namespace MivaVan.Core
{
	/// <summary>
	/// Writes diagnostic lines to the trace listeners.
	/// </summary>
	public static class DebugHelper
	{
		public static void WriteLine(string message)
		{
			Trace.WriteLine(message);
		}

		public static void WriteException(Exception ex, string message)
		{
			Trace.WriteLine(message + ": " + ex);
		}
	}
}
