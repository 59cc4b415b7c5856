namespace MivaVan.Engine
{
    /// <summary>
    /// File export format selector.
    /// </summary>
    public enum FileExportFormat
    {
        /// <summary>Plain text export</summary>
        Text = 0,

        /// <summary>PDF export</summary>
        PDF = 1,

        /// <summary>Microsoft Word export</summary>
        Word = 2,

        /// <summary>Excel export</summary>
        Excel = 3
    }
}
