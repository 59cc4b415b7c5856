/*
 * Holds the connected and full camera lists, loaded once from CameraEntityProvider when the class
 * is first used, and offers Try-style lookups for names, aliases, cameras and frame sizes. Each
 * lookup currently returns true and sets its outputs to null or false. So callers must check the
 * out values, not just the return value.
 */
using System.Runtime.CompilerServices;
using System.Drawing;
using DirectShowLib;
using MivaVan.Kernel;
using CameraCatalog;

namespace CameraLookup
{
    internal class CameraRegistry
    {
		/// <summary>
		/// Filled once by the static constructor and not reassigned anywhere in this class;
		/// AllCameras is filled the same way.
		/// </summary>
		private static CameraEntity[] ConnectedCameras { get; set; }

		private static CameraEntity[] AllCameras { get; set; }

		/// <summary>
		/// Runs once, before the first use of any member; if either provider call throws, the
		/// runtime raises a TypeInitializationException and every later use of the class fails.
		/// </summary>
		static CameraRegistry()
		{
			ConnectedCameras = CameraEntityProvider.GetConnectedCameras();
			AllCameras = CameraEntityProvider.GetAllCameras();
		}

		/// <summary>
		/// NoInlining keeps each of these methods as its own call frame. This one returns true with
		/// name and value both null, so a true result does not mean a name was found.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool TryLookupCameraName(string key, out string name, out string value)
		{
			name = null;
			value = null;
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool TryLookupCameraAlias(string key, out string name, out string value)
		{
			name = null;
			value = null;
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool TryFindCamera(string key, out CameraEntity camera)
		{
			// Returns true with camera null, as do the other camera lookups below, so a caller
			// must null-check camera before using it.
			camera = null;
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool TryFindPrimaryCamera(string key, out CameraEntity camera)
		{
			camera = null;
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool TryFindCameraByName(string key, out CameraEntity camera)
		{
			camera = null;
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool TryFindCameraById(string key, out CameraEntity camera)
		{
			camera = null;
			return true;
		}

		/// <summary>
		/// All four size methods return true with sizes null and flag false; check sizes for null
		/// before reading its length.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool TryLoadResolutions(string key, out Size[] sizes, out bool flag)
		{
			sizes = null;
			flag = false;
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool TryLoadFrameSizes(string key, out Size[] sizes, out bool flag)
		{
			sizes = null;
			flag = false;
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool TryLoadSupportedSizes(string key, out Size[] sizes, out bool flag)
		{
			sizes = null;
			flag = false;
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool TryLoadSizeOptions(string key, out Size[] sizes, out bool flag)
		{
			sizes = null;
			flag = false;
			return true;
		}
	}
}
