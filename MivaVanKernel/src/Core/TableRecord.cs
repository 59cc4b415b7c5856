/*
 * Bundles two runtime table entries with an offset, length, 64-bit position and entry kind into
 * one value type.
 */
using System.Runtime.InteropServices;

namespace MivaVan.Kernel.Core
{
    [ComVisible(false)]
    internal struct TableRecord
    {
        public RuntimeTables.TableEntry First;

        public RuntimeTables.TableEntry Second;

        public int Offset;

        public int Length;

        /// <summary>
        /// Declared long, unlike Offset and Length, so it can hold values beyond the int range.
        /// </summary>
        public long Position;

        public NativeTypes.EntryKind Kind;
    }
}
