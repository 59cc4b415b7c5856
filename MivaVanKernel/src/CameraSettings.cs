/*
 * Plain settings object for a camera: a Recording switch, then one integer Value and Flags pair
 * for each DirectShow camera-control and video-processing property. The numbers in the comments
 * follow DirectShow's CameraControlProperty order (Pan 0 to Focus 6) and VideoProcAmpProperty
 * order (Brightness 0 to Gain 9). Every member starts at zero or false.
 */
using System.Windows;
using System.Windows.Interop;
using DirectShowLib;
using CameraLookup;

namespace MivaVan.Kernel
{
    public class CameraSettings : MivaVan.Core.SettingsBase<CameraSettings>
    {
        /// <summary>
        /// Starts false and is not changed by anything in this class.
        /// </summary>
        public bool Recording { get; set; } = false;

		// cam 0
        public int CameraPanValue { get; set; } = 0;
        /// <summary>
        /// Each Flags member sits beside its Value; 0 is None in DirectShow's CameraControlFlags,
        /// which is neither Auto (1) nor Manual (2).
        /// </summary>
        public int CameraPanFlags { get; set; } = 0;

		// cam 1
        public int CameraTiltValue { get; set; } = 0;
        public int CameraTiltFlags { get; set; } = 0;

		// cam 2
        public int CameraRollValue { get; set; } = 0;
        public int CameraRollFlags { get; set; } = 0;

		// cam 3
        public int CameraZoomValue { get; set; } = 0;
        public int CameraZoomFlags { get; set; } = 0;

		// cam 4
        public int CameraExposureValue { get; set; } = 0;
        public int CameraExposureFlags { get; set; } = 0;

		// cam 5
        public int CameraIrisValue { get; set; } = 0;
        public int CameraIrisFlags { get; set; } = 0;

		// cam 6
        public int CameraFocusValue { get; set; } = 0;
        public int CameraFocusFlags { get; set; } = 0;


		// video 0
        public int VideoBrightnessValue { get; set; } = 0;
        /// <summary>
        /// Video Flags use VideoProcAmpFlags, where 0 is likewise None, 1 is Auto and 2 is Manual.
        /// </summary>
        public int VideoBrightnessFlags { get; set; } = 0;

		// video 1
        public int VideoContrastValue { get; set; } = 0;
        public int VideoContrastFlags { get; set; } = 0;

		// video 2
        public int VideoHueValue { get; set; } = 0;
        public int VideoHueFlags { get; set; } = 0;

		// video 3
        public int VideoSaturationValue { get; set; } = 0;
        public int VideoSaturationFlags { get; set; } = 0;

		// video 4
        public int VideoSharpnessValue { get; set; } = 0;
        public int VideoSharpnessFlags { get; set; } = 0;

		// video 5
        public int VideoGammaValue { get; set; } = 0;
        public int VideoGammaFlags { get; set; } = 0;

		// video 6
        public int VideoColorEnableValue { get; set; } = 0;
        /// <summary>
        /// ColorEnable is still stored as an int Value rather than a bool, matching the integer
        /// value DirectShow uses for every processing property.
        /// </summary>
        public int VideoColorEnableFlags { get; set; } = 0;

		// video 7
        public int VideoWhiteBalanceValue { get; set; } = 0;
        public int VideoWhiteBalanceFlags { get; set; } = 0;

		// video 8
        public int VideoBacklightCompensationValue { get; set; } = 0;
        public int VideoBacklightCompensationFlags { get; set; } = 0;

		// video 9
        public int VideoGainValue { get; set; } = 0;
        /// <summary>
        /// Gain closes the list at index 9; any property added here needs both a Value and a Flags
        /// member to keep the pairing.
        /// </summary>
        public int VideoGainFlags { get; set; } = 0;
    }
}
