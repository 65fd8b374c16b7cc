/*
 * Entities for CAM entries and their tool assignments, mapped to the CAMs and CAMTools tables,
 * plus a plain list type for CAMs. Properties write through SetField. The static ResetTransferred
 * bypasses the entities and updates CAMTools rows directly.
 */
using System;
using System.Data.Common;
using System.Runtime.InteropServices;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// The key column is ID, and its value comes from the caller through the constructor or the
    /// property.
    /// </summary>
    [DBTable("CAMs", "ID", KeyName = "ID")]
    [ComVisible(false)]
    public class CAM : WTDataBoundWithNumNoAutoKey
    {
        private long _ID;
        private string _Name;
        private string _Tag;
        private bool _Visible;

        [DBFieldLong("ID")]
        public long ID { get => _ID; set => this.SetField(ref _ID, value); }

        [DBFieldString]
        public string Name { get => _Name; set => this.SetField(ref _Name, value); }

        [DBFieldString]
        public string Tag { get => _Tag; set => this.SetField(ref _Tag, value); }

        [DBFieldBool]
        public bool Visible { get => _Visible; set => this.SetField(ref _Visible, value); }

        public CAM() : base()
        { }

        /// <summary>
        /// The id is assigned through the ID setter, so SetField runs for it just as for any other
        /// change.
        /// </summary>
        public CAM(WTDataProvider _wtdp = null, long id = 0) : base(_wtdp)
        {
            ID = id;
        }

        public override string ToString()
        {
            return $"{GetType().Name} instance: ID={ID}, Name='{Name}', Tag='{Tag}', Visible={Visible};";
        }
    }

    [ComVisible(false)]
    public class CAMsList : WTDataBoundList<CAM>
    {
        public CAMsList(WTDataProvider wtdp) : base(wtdp) { }
    }

    /// <summary>
    /// This class represents camtool object
    /// </summary>
    [DBTable("CAMTools", "ID", KeyName = "ID")]
    [ComVisible(false)]
    public class CAMTools : WTEntity
    {
        private int _ID;
        private int _CamID;
        private int _ToolNr;
        private bool _Transferred;
        private bool _UserModel;

        public CAMTools() : base()
        { }

        public CAMTools(WTDataProvider _wtdp, int id) : base(_wtdp)
        {
            ID = id;
        }

        /// <summary>
        /// Nr aliases ID, so base-class code that uses Nr reads and writes this table's key. The
        /// setter throws OverflowException for values outside the int range.
        /// </summary>
        public override long Nr
        {
            get => ID;
            set => ID = Convert.ToInt32(value);
        }

        [DBFieldInt("ID", Autonumber = true)]
        public int ID { get => _ID; set => this.SetField(ref _ID, value); }

        [DBFieldInt]
        public int CamID { get => _CamID; set => this.SetField(ref _CamID, value); }

        [DBFieldInt]
        public int ToolNr { get => _ToolNr; set => this.SetField(ref _ToolNr, value); }

        [DBFieldBool]
        public bool Transferred { get => _Transferred; set => this.SetField(ref _Transferred, value); }

        [DBFieldBool]
        public bool UserModel { get => _UserModel; set => this.SetField(ref _UserModel, value); }

        public static void ResetTransferred(int toolNr)
        {
            // Uses the static provider WTDataProvider.WTDP rather than an instance's provider. It
            // clears Transferred on every CAMTools row with this ToolNr, whatever its CamID. The
            // tool number is formatted directly into the SQL text.
            WTDataProvider.WTDP.ExecuteNonQuery($"UPDATE CAMTools SET Transferred=0 WHERE ToolNr={toolNr}", null, null, false);
        }

        public override string ToString()
        {
            // Leaves out the two flags; only the identifying numbers appear.
            return $"ID={ID}, CamID={CamID}, ToolNr={ToolNr}";
        }
    }
}
