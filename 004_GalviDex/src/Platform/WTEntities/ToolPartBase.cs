/*
 * Maps one row of the ToolParts table, identified by the compound key of ToolNr and Pos, to a tool
 * part. Each part holds its PartID, a count, a text field and four optional adjustment values. The
 * stored-value properties are set through SetField from the base class. The key properties and
 * PartID are plain auto-properties.
 */
using System.Runtime.InteropServices;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// The table comes from TableName and the key is the pair of ToolNr and Pos, which is why the
    /// base class handles compound keys.
    /// </summary>
    [DBTable("", "ID", TableName = "ToolParts", KeyName = "ToolNr, Pos")]
    [ComVisible(false)]
    public class ToolPartBase : WTDataBoundWithCompoundKey
    {
        #region Backing Fields

        private short _Nbr;
        private string _How;
        /// <summary>
        /// Null adjustment values stay different from 0.
        /// </summary>
        private float? _AdjDMVal;
        private float? _AdjZVal;
        private float? _AdjArcVal;
        private float? _AdjXVal;

        #endregion

        /// <summary>
        /// Konstruktor für Desktop-Anwendungen
        /// </summary>
        public ToolPartBase()
            : base()
        {
        }

        /// <summary>
        /// Konstruktor für Desktop-Anwendungen
        /// </summary>
        /// <param name="wtdp">Referenz eines gültigen Datenbankadapters</param>
        public ToolPartBase(WTDataProvider wtdp)
            : base(wtdp)
        {
        }

        /// <summary>
        /// Konstruktor für Desktop-Anwendungen
        /// </summary>
        /// <param name="wtdp">Referenz eines gültigen Datenbankadapters</param>
        public ToolPartBase(WTDataProvider wtdp = null, int toolNr = 0, short pos = 0)
            : base(wtdp)
        {
            // Runs only when toolNr or pos is passed: a call with no arguments binds to the
            // parameterless constructor, and a call with just a provider binds to the
            // single-parameter one, since C# prefers overloads that need no defaults.
            ToolNr = toolNr;
            Pos = pos;
        }

        [DBFieldLong]
        public long ToolNr
        {
            get;
            set;
        }

        /// <summary>
        /// Second part of the compound key, together with ToolNr.
        /// </summary>
        [DBFieldShort(DefaultValue = null)]
        public short Pos
        {
            get;
            set;
        }

        /// <summary>
        /// Identifies the part; the comparers order parts by this value before Pos.
        /// </summary>
        [DBFieldInt(DefaultValue = null)]
        public int PartID
        {
            get;
            set;
        }

        /// <summary>
        /// Defaults to 1 when the column has no value.
        /// </summary>
        [DBFieldShort(DefaultValue = (short)1)]
        public short Nbr
        {
            get
            {
                return _Nbr;
            }
            set
            {
                // Stores the value through the base helper rather than assigning the field
                // directly.
                SetField(ref _Nbr, value);
            }
        }

        [DBFieldString(DefaultValue = null)]
        public string How
        {
            get
            {
                return _How;
            }
            set
            {
                SetField(ref _How, value);
            }
        }

        [DBFieldFloat(DefaultValue = null)]
        public float? AdjDMVal
        {
            get
            {
                return _AdjDMVal;
            }
            set
            {
                SetField(ref _AdjDMVal, value);
            }
        }

        [DBFieldFloat(DefaultValue = null)]
        public float? AdjZVal
        {
            get
            {
                return _AdjZVal;
            }
            set
            {
                SetField(ref _AdjZVal, value);
            }
        }

        [DBFieldFloat(DefaultValue = null)]
        public float? AdjArcVal
        {
            get
            {
                return _AdjArcVal;
            }
            set
            {
                SetField(ref _AdjArcVal, value);
            }
        }

        [DBFieldFloat(DefaultValue = null)]
        public float? AdjXVal
        {
            get
            {
                return _AdjXVal;
            }
            set
            {
                SetField(ref _AdjXVal, value);
            }
        }

        public override string ToString()
        {
            // Adds the key fields and PartID to the base class's text; Nbr and the adjustment
            // values are left out.
            return string.Format("{0}: ToolNr={1}, PartID={2}, Pos={3}", base.ToString(), ToolNr, PartID, Pos);
        }
    }
}
