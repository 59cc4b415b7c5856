namespace MivaVan.Engine
{
    /// <summary>
    /// Defines the Enumerated Type "PDFExportMode" with the export modes of PDF
    /// </summary>
    public enum PDFExportMode
    {
        /// <summary>
        /// Values follow order from 0. Append new modes only at the end.
        /// </summary>
        TextWithPictures,
        TextOnImage,
        ImageOnText,
        ImageOnly,
        TextOnly
    }
}
