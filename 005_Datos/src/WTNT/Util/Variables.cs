/*
 * Holds shared tool-matching and grouping state as public fields on one lazily created instance,
 * which callers read and write directly. Group selection is reported as allowed only while no
 * group dependence is set.
 */
using System.Windows.Forms;
using Datos.WTNT.Controls;
using System.Management;
using System.Data.OleDb;

namespace Datos.WTNT.Util
{
    public class Variables
    {
        public string GroupDependence;
        public bool ToolMatchNone;
        public long? ToolMachineMatch;
        public bool ToolMatchFirst;
        public bool ToolDirectionC;

        public int? ToolMatchM1;
        public short ToolMatchMMode1;
        public float ToolMatchSize1;
        public int? ToolMatchC1;
        public short ToolMatchCMode1;
        public float ToolMatchCMin1;
        public float ToolMatchCMax1;
        public int? ToolMatchC2;
        public short ToolMatchCMode2;
        public float ToolMatchCMin2;
        public float ToolMatchCMax2;
        public int? ToolMatchC3;
        public short ToolMatchCMode3;
        public float ToolMatchCMin3;
        public float ToolMatchCMax3;
        public long? ToolNewPartID;

        #region Singleton instance

        private static Variables Instance;

        /// <summary>
        /// The object is created on the first call, and every later call returns it, so field
        /// values persist between callers.
        /// </summary>
        public static Variables GetInstance()
        {
            if (Instance == null)
            {
                Instance = new Variables();
            }
            return Instance;
        }

        #endregion Singleton instance

        public bool IsGroupSelectable()
        {
            // Both null and empty count as no dependence, e.g. "" and null give true and any other
            // text gives false.
            return ((GroupDependence == null) | (GroupDependence == ""));
        }

    }
}
