/*
 * Checks whether a device's vendor and product IDs match a built-in preset list, and looks up that
 * preset's extra resolutions and snapshot flag. IDs come either from a DirectShow device moniker
 * string or from an eight-character hex string, and both parsers turn each hex ID into an octal
 * string. Each public method parses first and, only when both IDs were found, scans the camera
 * presets or the video presets for the first entry whose ProductId and VenderId strings equal the
 * parsed ones. Every public method assigns its out values before parsing, so callers get null or
 * false on any failure.
 */
using DirectShowLib;
using MivaVan.Core;
using System;
using System.Drawing;
using System.Linq;

namespace MivaVan.Kernel
{
    internal class CameraModule
    {
        /// <summary>
        /// Filled once from CameraDefault when the class is first used; camera and video lookups
        /// search these two separate arrays.
        /// </summary>
        private static CameraEntity[] Cameras { get; set; } = CameraDefault.GetCameraPresets();
        private static CameraEntity[] Videos { get; set; } = CameraDefault.GetVideoPresets();

        /// <summary>
        /// For a path such as USB#VID_1A2B&amp;PID_3C4D&amp;MI_00#..., splitting on '#' and '&amp;'
        /// yields the terms VID_1A2B and PID_3C4D, which become vid "15053" and pid "36115" (hex
        /// read, octal written).
        /// </summary>
        internal static bool ParseMoniker(string monikerString, out string pid, out string vid)
        {
            bool flag = true;
            pid = string.Empty;
            vid = string.Empty;
            // Upper-casing first lets lowercase vid_ and pid_ markers match too.
            string devicePath = monikerString.ToUpper();
            string[] terms = devicePath.Split(new char[] { '#', '&' });
            try
            {
                foreach (string item in terms)
                {
                    // A term holding the marker plus any non-hex text makes Convert throw; if
                    // several terms carry the same marker, the last one wins.
                    if (item.Contains("VID_"))
                        vid = Convert.ToString(Convert.ToInt64(item.Replace("VID_", ""), 16), 8);
                    if (item.Contains("PID_"))
                        pid = Convert.ToString(Convert.ToInt64(item.Replace("PID_", ""), 16), 8);
                }
            }
            catch (Exception ex)
            {
                // An exception ends the loop, so IDs parsed before it stay set but the result is
                // false.
                DebugHelper.WriteLine("Verify legitimacy, error getting camera properties!" + ex.Message);
                flag = false;
            }
            // Also covers monikers with no VID_ or PID_ term at all, where nothing throws.
            if (pid.Equals(string.Empty) || vid.Equals(string.Empty))
            {
                DebugHelper.WriteLine("Failed to obtain the camera attribute after verifying the legitimacy!");
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Reads characters 0-3 as the hex vendor ID and 4-7 as the hex product ID, so "1A2B3C4D"
        /// gives vid "15053" and pid "36115". A string shorter than eight characters throws inside
        /// the try and yields false; characters after the eighth are ignored.
        /// </summary>
        internal static bool ParseCustom(string customString, out string pid, out string vid)
        {
            bool flag = true;
            pid = string.Empty;
            vid = string.Empty;
            try
            {
                vid = Convert.ToString(Convert.ToInt64(customString.Substring(0, 4), 16), 8);
                pid = Convert.ToString(Convert.ToInt64(customString.Substring(4, 4), 16), 8);
            }
            catch (Exception ex)
            {
                DebugHelper.WriteLine("Verify legitimacy, error getting camera properties!" + ex.Message);
                flag = false;
            }
            if (pid.Equals(string.Empty) || vid.Equals(string.Empty))
            {
                DebugHelper.WriteLine("Failed to obtain the camera attribute after verifying the legitimacy!");
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Matches by plain string equality on the octal forms, so presets must store IDs that way
        /// without leading zeros (hex 0012 becomes "22"). Takes the first match; device is left
        /// untouched when nothing matches or the list is empty.
        /// </summary>
        private static bool LegitimateCamera(ref CameraEntity device, string pid, string vid)
        {
            if (Cameras != null && Cameras.Length != 0)
            { 
                bool wasDetected = false;
                foreach (CameraEntity camera in Cameras)
                {
                    if (camera.ProductId == pid && camera.VenderId == vid)
                    {
                        device = camera;
                        wasDetected = true;
                        break;
                    }
                }
                return wasDetected;
            }
            else
            {
                DebugHelper.WriteLine("Verify the validity and leave the list empty!");
                return false;
            }
        }

        /// <summary>
        /// Same first-match search as LegitimateCamera, but over the video presets.
        /// </summary>
        private static bool LegitimateVideo(ref CameraEntity device, string pid, string vid)
        {
            if (Videos != null && Videos.Length != 0)
            {
                bool wasDetected = false;
                foreach (CameraEntity video in Videos)
                {
                    if (video.ProductId == pid && video.VenderId == vid)
                    {
                        device = video;
                        wasDetected = true;
                        break;
                    }
                }
                return wasDetected;
            }
            else
            {
                DebugHelper.WriteLine("Verify the validity and leave the list empty!");
                return false;
            }
        }

        /// <summary>
        /// path must be the eight-hex-character form that ParseCustom reads; any parse failure
        /// returns false with device still null.
        /// </summary>
        public static bool LegitimateCameraCustom(string path, out CameraEntity device)
        {
            device = null;
            if (ParseCustom(path, out string pid, out string vid))
            {
                return LegitimateCamera(ref device, pid, vid);
            }
            else
                return false;
        }

        /// <summary>
        /// The moniker form of the camera check; a missing ID or bad hex returns false before any
        /// search.
        /// </summary>
        public static bool LegitimateCameraMoniker(string monikerString, out CameraEntity device)
        {
            device = null;
            if (ParseMoniker(monikerString, out string pid, out string vid))
            {
                return LegitimateCamera(ref device, pid, vid);
            }
            else
                return false;
        }

        public static bool LegitimateVideoCustom(string path, out CameraEntity device)
        {
            device = null;
            if (ParseCustom(path, out string pid, out string vid))
            {
                return LegitimateVideo(ref device, pid, vid);
            }
            else
                return false;
        }

        public static bool LegitimateVideoMoniker(string monikerString, out CameraEntity device)
        {
            device = null;
            if (ParseMoniker(monikerString, out string pid, out string vid))
            {
                return LegitimateVideo(ref device, pid, vid);
            }
            else
                return false;
        }

        /// <summary>
        /// On a match, copies the preset's ExtendedResolutions array reference and Snapshot flag;
        /// on no match both ref values keep what the caller passed, which the public wrappers set
        /// to null and false.
        /// </summary>
        private static bool ExtendedCamera(ref Size[] resolutions, ref bool snapshot, string pid, string vid)
        {
            if (Cameras != null && Cameras.Length != 0)
            {
                bool wasDetected = false;
                foreach (CameraEntity camera in Cameras)
                {
                    if (camera.ProductId == pid && camera.VenderId == vid)
                    {
                        resolutions = camera.ExtendedResolutions;
                        snapshot = camera.Snapshot;
                        wasDetected = true;
                        break;
                    }
                }
                return wasDetected;
            }
            else
            {
                DebugHelper.WriteLine("Verify the validity and leave the list empty!");
                return false;
            }
        }

        /// <summary>
        /// Same lookup as ExtendedCamera, but over the video presets.
        /// </summary>
        private static bool ExtendedVideo(ref Size[] resolutions, ref bool snapshot, string pid, string vid)
        {
            if (Videos != null && Videos.Length != 0)
            {
                bool wasDetected = false;
                foreach (CameraEntity video in Videos)
                {
                    if (video.ProductId == pid && video.VenderId == vid)
                    {
                        resolutions = video.ExtendedResolutions;
                        snapshot = video.Snapshot;
                        wasDetected = true;
                        break;
                    }
                }
                return wasDetected;
            }
            else
            {
                DebugHelper.WriteLine("Verify the validity and leave the list empty!");
                return false;
            }
        }

        /// <summary>
        /// resolutions can still be null on a true result if the matched preset holds no extended
        /// resolutions.
        /// </summary>
        public static bool ExtendedCameraCustom(string path, out Size[] resolutions, out bool snapshot)
        {
            resolutions = null;
            snapshot = false;
            if (ParseCustom(path, out string pid, out string vid))
            {
                return ExtendedCamera(ref resolutions, ref snapshot, pid, vid);
            }
            else
                return false;
        }

        public static bool ExtendedCameraMoniker(string monikerString, out Size[] resolutions, out bool snapshot)
        {
            resolutions = null;
            snapshot = false;
            if (ParseMoniker(monikerString, out string pid, out string vid))
            {
                return ExtendedCamera(ref resolutions, ref snapshot, pid, vid);
            }
            else
                return false;
        }

        public static bool ExtendedVideoCustom(string path, out Size[] resolutions, out bool snapshot)
        {
            resolutions = null;
            snapshot = false;
            if (ParseCustom(path, out string pid, out string vid))
            {
                return ExtendedVideo(ref resolutions, ref snapshot, pid, vid);
            }
            else
                return false;
        }

        public static bool ExtendedVideoMoniker(string monikerString, out Size[] resolutions, out bool snapshot)
        {
            resolutions = null;
            snapshot = false;
            if (ParseMoniker(monikerString, out string pid, out string vid))
            {
                return ExtendedVideo(ref resolutions, ref snapshot, pid, vid);
            }
            else
                return false;
        }
    }
}
