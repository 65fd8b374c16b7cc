/*
 * Sorts ToolPart items by Pos alone, ignoring PartID, so parts from different PartIDs with the
 * same Pos compare as equal.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GalviDex.Platform.WTEntities
{
    [ComVisible(false)]
    public class PosComparer : IComparer<ToolPart>
    {
        /// <summary>
        /// Default PosComparer.
        /// </summary>
        public static PosComparer DefaultComparer
        {
            // A new Lazy is made on each read, so every access returns a fresh comparer instance.
            get { return new System.Lazy<PosComparer>().Value; }
        }

        // ReSharper disable once SuggestBaseTypeForParameter
        public int Compare(ToolPart x, ToolPart y)
        {
            return x.Pos.CompareTo(y.Pos);
        }
    }
}
