/*
 * Holds the program's built-in device tables as two static methods. Each method builds and returns
 * a fresh array of CameraEntity objects: one list for cameras and one for video devices. Each
 * entry pairs a vendor ID string and a product ID string with descriptive fields and with the
 * settings a match hands back. Every entry in both lists has a DotsPerInch of 305, Snapshot set to
 * false and an empty ExtendedResolutions array, so any match currently reports no extra
 * resolutions and a false snapshot setting. Only the last camera entry has a non-empty Remarks.
 * Neither method keeps any state between calls.
 */
using MivaVan.Core;
using System.Drawing;

namespace MivaVan.Kernel
{
    /// <summary>
    /// Lookup of supported devices by vendor and product ID, kept as two fixed preset lists: one
    /// for cameras and one for video devices.
    /// </summary>
    internal class CameraDefault
    {
        /// <summary>
        /// Returns a new array on every call. CameraModule reads it once into a static property, so
        /// edits here only take effect on the next start. IDs are compared as exact strings against
        /// the octal text that CameraModule.ParseMoniker and ParseCustom produce from the hex IDs.
        /// For example, hex VID_0A05 is 2565, which becomes "5005". Each entry must therefore hold
        /// octal digits only (0 to 7) with no leading zeros. Otherwise it can never match.
        /// </summary>
        internal static CameraEntity[] GetCameraPresets()
        {
            // The order of entries matters. Lookups take the first entry whose ProductId and
            // VenderId both match, so if a pair appears twice, the later entry is never used.
            // Different entries may share one ID as long as the other ID differs, as the CF180
            // pairs below do.
            CameraEntity[] presets = new CameraEntity[]
            {
                new CameraEntity()
                {
                    // Name, Series, DotsPerInch and Remarks are not read by the lookups in
                    // CameraModule. Only the two IDs decide a match, and only ExtendedResolutions
                    // and Snapshot are returned by the Extended* methods.
                    Name="鍵崎",
                    Series="CF200",
                    VenderId="5005",
                    ProductId="112642",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="鍵崎",
                    Series="CF201",
                    VenderId="5010",
                    ProductId="112642",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="Reward",
                    Series="DP83000",
                    VenderId="5120",
                    ProductId="60400",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="Men",
                    Series="CF2003",
                    VenderId="5313",
                    ProductId="31560",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="唐盛",
                    Series="CF2007",
                    VenderId="5310",
                    ProductId="31560",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="POSCOM",
                    Series="CF180",
                    VenderId="5732",
                    ProductId="53665",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="POSCOM",
                    Series="CF180",
                    VenderId="5732",
                    ProductId="54200",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="POSCOM",
                    Series="PD180",
                    VenderId="6105",
                    ProductId="12403",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="POSCOM",
                    Series="PD501",
                    VenderId="6105",
                    ProductId="61546",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="POSCOM",
                    Series="PD00",
                    VenderId="6105",
                    ProductId="61555",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="POSCOM",
                    Series="PD01",
                    VenderId="6105",
                    ProductId="61563",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="POSCOM",
                    Series="PD100",
                    VenderId="6106",
                    ProductId="61550",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="专王",
                    Series="CF80",
                    VenderId="6514",
                    ProductId="30200",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="专王",
                    Series="CF80",
                    VenderId="7334",
                    ProductId="30200",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="KEARS",
                    Series="CF630",
                    VenderId="15427",
                    ProductId="63204",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="KEARS",
                    Series="CF10",
                    VenderId="15427",
                    ProductId="1011",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="KEARS",
                    Series="CF631",
                    VenderId="15427",
                    ProductId="63205",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="富士通",
                    Series="CF2011",
                    VenderId="15717",
                    ProductId="5425",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="富士通",
                    Series="CF2006",
                    VenderId="15717",
                    ProductId="1",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="东城时代",
                    Series="CF180",
                    VenderId="25426",
                    ProductId="63211",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="台华",
                    Series="CF180",
                    VenderId="27132",
                    ProductId="10020",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="台华",
                    Series="CF180",
                    VenderId="27132",
                    ProductId="10032",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="台华",
                    Series="CF180",
                    VenderId="27132",
                    ProductId="125123",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="华智博",
                    Series="CF07",
                    VenderId="23527",
                    ProductId="11400",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="华智博",
                    Series="CF07",
                    VenderId="23527",
                    ProductId="11403",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="CITOS",
                    Series="",
                    VenderId="112641",
                    ProductId="5005",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="CITOS",
                    Series="",
                    VenderId="112641",
                    ProductId="5010",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="CITOS",
                    Series="CF200",
                    VenderId="112642",
                    ProductId="5005",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="CITOS",
                    Series="CF200",
                    VenderId="112642",
                    ProductId="5010",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="CITOS",
                    Series="CF201",
                    VenderId="112642",
                    ProductId="6410",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="CITOS",
                    Series="",
                    VenderId="112643",
                    ProductId="5010",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="CITOS",
                    Series="",
                    VenderId="112644",
                    ProductId="5413",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="CITOS",
                    Series="CF280",
                    VenderId="112644",
                    ProductId="5415",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="CITOS",
                    Series="",
                    VenderId="112645",
                    ProductId="5414",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="CITOS",
                    Series="CF280",
                    VenderId="112645",
                    ProductId="5415",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="CITOS",
                    Series="CF280",
                    VenderId="112645",
                    ProductId="5420",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="CITOS",
                    Series="CF280",
                    VenderId="112645",
                    ProductId="6415",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="CITOS",
                    Series="CF280",
                    VenderId="112645",
                    ProductId="6420",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="CITOS",
                    Series="CF280",
                    VenderId="112645",
                    ProductId="15415",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="CITOS",
                    Series="CF280",
                    VenderId="112645",
                    ProductId="25415",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="CITOS",
                    Series="",
                    VenderId="112646",
                    ProductId="5005",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="CITOS",
                    Series="",
                    VenderId="112646",
                    ProductId="5010",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="CITOS",
                    Series="CF280",
                    VenderId="112646",
                    ProductId="5410",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="CITOS",
                    Series="CF280",
                    VenderId="112646",
                    ProductId="6410",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="CITOS",
                    Series="",
                    VenderId="112647",
                    ProductId="5010",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="CITOS",
                    Series="CF201",
                    VenderId="112647",
                    ProductId="7013",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="CITOS",
                    Series="CF280A",
                    VenderId="112650",
                    ProductId="5410",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="CITOS",
                    Series="CF280A",
                    VenderId="112650",
                    ProductId="7013",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="CITOS",
                    Series="",
                    VenderId="112651",
                    ProductId="7415",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="CITOS",
                    Series="CF07",
                    VenderId="136004",
                    ProductId="11402",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity()
                {
                    Name="神盘",
                    Series="CF180",
                    VenderId="165432",
                    ProductId="23637",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="1-stage",
                },
            };
            // Callers get the preset objects themselves, including their ExtendedResolutions
            // arrays, through the Legitimate* and Extended* methods. Changing those objects
            // changes what later lookups report.
            return presets;
        }

        /// <summary>
        /// A separate list, searched only by the Video methods. An ID pair listed here is not
        /// recognised as a camera unless it also appears in GetCameraPresets, and the reverse holds
        /// too. The three entries below are currently present in both lists.
        /// </summary>
        internal static CameraEntity[] GetVideoPresets()
        {
            // The same rules apply as for the camera list: octal ID strings without leading zeros,
            // and the first match wins.
            CameraEntity[] presets = new CameraEntity[] {
                new CameraEntity(){
                    // This entry must stay identical to its twin in the camera list if both
                    // lookups are meant to report the same resolutions and snapshot setting.
                    Name="CITOS",
                    Series="",
                    VenderId="112645",
                    ProductId="5414",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity(){
                    Name="CITOS",
                    Series="CF201",
                    VenderId="112647",
                    ProductId="7013",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
                new CameraEntity(){
                    Name="CITOS",
                    Series="CF280A",
                    VenderId="112650",
                    ProductId="7013",
                    DotsPerInch=305,
                    Snapshot=false,
                    ExtendedResolutions = new Size[]{ },
                    Remarks="",
                },
            };

            // The video array is made of its own new objects, separate from those in the camera
            // array. Editing a video entry that was handed to a caller never changes its twin in
            // the camera list, so the two copies must be kept in step by hand. With only three
            // entries here, any ID pair other than these three finds no video preset at all, even
            // when the camera list recognises it.
            return presets;
        }

    }
}
