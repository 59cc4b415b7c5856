using System.Runtime.InteropServices;

#nullable disable
namespace Interop;

internal partial class NativeEngineHost
{
  /// <summary>Starts the engine and hands out its IEngine; 0 means success.</summary>
  [UnmanagedFunctionPointer(CallingConvention.StdCall)]
  private delegate int InitializeEngineFunc([MarshalAs(UnmanagedType.Interface)] out FREngine.IEngine engine);

  /// <summary>Shuts the engine down; 0 means success.</summary>
  [UnmanagedFunctionPointer(CallingConvention.StdCall)]
  private delegate int DeinitializeEngineFunc();

  /// <summary>Answers 0 when the library may be unloaded.</summary>
  [UnmanagedFunctionPointer(CallingConvention.StdCall)]
  private delegate int DllCanUnloadNowFunc();
}
