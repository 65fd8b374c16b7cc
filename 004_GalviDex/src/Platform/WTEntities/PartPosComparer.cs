/*
 * Orders and compares ToolPart items by PartID and then Pos. Its hash agrees with that equality,
 * so it can be used as a sort key or as a dictionary or set comparer.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GalviDex.Platform.WTEntities
{
    [ComVisible(false)]
    public class PartPosComparer : IEqualityComparer<ToolPart>, IComparer<ToolPart>
    {
        /// <summary>
        /// Default PartPosComparer.
        /// </summary>
        public static PartPosComparer DefaultComparer
        {
            // A new Lazy is made on each read, so every access returns a fresh comparer instance.
            get { return new System.Lazy<PartPosComparer>().Value; }
        }

        public int Compare(ToolPart x, ToolPart y)
        {
            if (x.PartID != y.PartID)
                return x.PartID.CompareTo(y.PartID);

            return x.Pos.CompareTo(y.Pos);
        }

        public bool Equals(ToolPart x, ToolPart y)
        {
            return this.Compare(x, y) == 0;
        }

        public int GetHashCode(ToolPart obj)
        {
            // PartID 2 and Pos 3 give (2 << 16) + 3 = 131075 before hashing; parts equal under
            // Compare always get the same hash.
            return (((long)obj.PartID << 16) + obj.Pos).GetHashCode();
        }
    }
}
