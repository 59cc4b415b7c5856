using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#nullable disable
namespace Interop;

internal partial class NativeEngineHost : IDisposable
{
  private FREngine.IEngine engine;
  /// <summary>
  /// Module handle from LoadLibraryEx. Zero means the load failed, and a nonzero handle is released
  /// with FreeLibrary.
  /// </summary>
  private IntPtr libraryHandle;
  private NativeEngineHost.FirstEntryPoint firstEntryPoint;
  private NativeEngineHost.SecondEntryPoint secondEntryPoint;
  private NativeEngineHost.ThirdEntryPoint thirdEntryPoint;

  [DllImport("kernel32.dll", EntryPoint = "LoadLibraryEx")]
  private static extern IntPtr LoadLibraryEx(string fileName, IntPtr reservedFile, uint flags);

  /// <summary>
  /// Looks up an export by ANSI name and returns zero when the module has no such export.
  /// </summary>
  [DllImport("kernel32.dll", EntryPoint = "GetProcAddress")]
  private static extern IntPtr GetProcAddress(IntPtr module, string procName);

  [DllImport("kernel32.dll", EntryPoint = "FreeLibrary")]
  private static extern bool FreeLibrary(IntPtr module);

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal NativeEngineHost()
  {
  }

  /// <summary>
  /// Releases the engine and the native library loaded by this host.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  public void Dispose()
  {
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal FREngine.IEngine GetEngine() => (FREngine.IEngine) null;
}
