namespace MivaVan.Core
{
	/// <summary>
	/// The kind of capture device that EnumDevice lists.
	/// </summary>
	public enum CAPTURE_DEVICE_TYPE
	{
		VIDEO_DEVICE = 0,
		AUDIO_DEVICE = 1
	}
}
