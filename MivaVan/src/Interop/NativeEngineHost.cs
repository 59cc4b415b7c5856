/*
 * Loads the native OCR engine library from this assembly's folder and binds its initialize,
 * deinitialize and unload-check exports. It then creates one engine, which callers reach through
 * GetEngine. Construction either ends with a live engine or frees the library and rethrows.
 * Dispose undoes these steps in reverse: it drops the managed references, deinitializes the
 * engine, then frees the library only if the library reports it can unload.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#nullable disable
namespace Interop;

internal partial class NativeEngineHost : IDisposable
{
  private FREngine.IEngine engine;
  private IntPtr libraryHandle;
  private InitializeEngineFunc initializeEngine;
  private DeinitializeEngineFunc deinitializeEngine;
  private DllCanUnloadNowFunc dllCanUnloadNow;

  [DllImport("kernel32.dll", EntryPoint = "LoadLibraryEx")]
  private static extern IntPtr LoadLibraryEx(string fileName, IntPtr reservedFile, uint flags);

  [DllImport("kernel32.dll", EntryPoint = "GetProcAddress")]
  private static extern IntPtr GetProcAddress(IntPtr module, string procName);

  [DllImport("kernel32.dll", EntryPoint = "FreeLibrary")]
  private static extern bool FreeLibrary(IntPtr module);

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal NativeEngineHost()
  {
    // The engine library lies beside this assembly; 8 is LOAD_WITH_ALTERED_SEARCH_PATH, so that its
    // own dependencies are found there too.
    string path = Path.Combine(Path.GetDirectoryName(typeof (NativeEngineHost).Assembly.Location), "FREngine.dll");
    libraryHandle = LoadLibraryEx(path, IntPtr.Zero, 8U);
    if (libraryHandle == IntPtr.Zero)
      throw new DllNotFoundException("Cannot load the OCR engine library " + path);
    try
    {
      // Every export is bound before initialization, so a library missing any of them is rejected
      // before an engine is created.
      initializeEngine = Bind<InitializeEngineFunc>(libraryHandle, "InitializeEngine");
      deinitializeEngine = Bind<DeinitializeEngineFunc>(libraryHandle, "DeinitializeEngine");
      dllCanUnloadNow = Bind<DllCanUnloadNowFunc>(libraryHandle, "DllCanUnloadNow");
      // A failing HRESULT becomes an exception here and reaches the catch below, just as a binding
      // failure does.
      Marshal.ThrowExceptionForHR(initializeEngine(out engine));
    }
    catch
    {
      FreeLibrary(libraryHandle);
      libraryHandle = IntPtr.Zero;
      throw;
    }
  }

  private static T Bind<T>(IntPtr module, string name) where T : class
  {
    IntPtr address = GetProcAddress(module, name);
    if (address == IntPtr.Zero)
      throw new EntryPointNotFoundException("The OCR engine library has no " + name);
    // GetProcAddress returns zero for an unknown name, hence the check above; otherwise the
    // address is wrapped as a delegate of type T.
    return Marshal.GetDelegateForFunctionPointer(address, typeof (T)) as T;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void Dispose()
  {
    if (engine != null)
    {
      // The engine's objects hold the library until the runtime releases them: the engine here, and
      // the documents and parameters that the caller has dropped.
      engine = null;
      GC.Collect();
      GC.WaitForPendingFinalizers();
      deinitializeEngine();
    }
    // If the unload check returns nonzero, the handle stays loaded and set. A second Dispose finds
    // engine null and skips straight to this check.
    if (libraryHandle != IntPtr.Zero && dllCanUnloadNow() == 0)
    {
      FreeLibrary(libraryHandle);
      libraryHandle = IntPtr.Zero;
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal FREngine.IEngine GetEngine() => engine;
}
