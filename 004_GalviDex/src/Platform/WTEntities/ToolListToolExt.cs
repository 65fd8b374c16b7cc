/*
 * Adds the remaining ToolList columns to ToolListTool, such as duplo count, revolver, speed,
 * adapter values, remark, times and feed. It also carries read-only values that come from the
 * joined Tools row. A nested meta descriptor supplies the SELECT that joins ToolList with Tools
 * for one Nr. Time and OperatingTime are also offered as display strings and float seconds.
 * RequiredToolLife divides the operating time by either Time or the loaded Tool's life. Every
 * stored setter follows the base class pattern of returning early on an equal value and otherwise
 * raising PropertyChanged.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBMetaDescriptor(typeof(ToolListToolExt.ToolListToolExtMetaDescriptor))]
    [ComVisible(false)]
    public class ToolListToolExt : ToolListTool
    {
        #region Fields

        private int _S;
        private int _Revolver;
        private int _Speed;
        /// <summary>
        /// D through H3, Station and Orientation are nullable, so an empty column stays different
        /// from 0.
        /// </summary>
        private int? _D;
        private int? _H;
        private int? _D2;
        private int? _H2;
        private int? _D3;
        private int? _H3;
        private int? _Station;
        private int? _Orientation;
        private string _Rem;
        private string _How;
        /// <summary>
        /// Starts as TimeSpan.Zero, and a zero Time makes RequiredToolLife fall back to the Tool's
        /// life.
        /// </summary>
        private TimeSpan _Time;
        private float _Size;
        private float _ToolQuantity;
        private TimeSpan _OperatingTime;
        private float? _Feed;

        #endregion

        /// <summary>
        /// Parameterless constructor, passing straight to the base.
        /// </summary>
        public ToolListToolExt()
            : base()
        {
        }

        /// <summary>
        /// Passes the provider and the active number to ToolListTool.
        /// </summary>
        public ToolListToolExt(WTDataProvider _wtdp = null, long _activeNr = 0)
            : base(_wtdp, _activeNr)
        {
        }

        #region Properties

        /// <summary>
        /// Laufende Zählnummer des Duplos
        /// </summary>
        [DBFieldInt]
        public int S
        {
            get
            {
                return this._S;
            }
            set
            {
                // Returns early on equal values so that no PropertyChanged event is raised.
                if (value == this._S)
                {
                    return;
                }

                this._S = value;
                this.OnPropertyChanged("S");
            }
        }

        /// <summary>
        /// Revolver-Position
        /// </summary>
        [DBFieldInt]
        public int Revolver
        {
            get
            {
                return this._Revolver;
            }
            set
            {
                if (value == this._Revolver)
                {
                    return;
                }

                this._Revolver = value;
                this.OnPropertyChanged("Revolver");
            }
        }

        [DBFieldInt]
        public int Speed
        {
            get
            {
                return this._Speed;
            }
            set
            {
                if (value == this._Speed)
                {
                    return;
                }

                this._Speed = value;
                this.OnPropertyChanged("Speed");
            }
        }

        /// <summary>
        /// Adapter-D
        /// </summary>
        [DBFieldInt]
        public int? D
        {
            get
            {
                return this._D;
            }
            set
            {
                // Lifted equality on int? treats null == null as equal, so no event fires, while
                // null and 0 count as different and do raise one.
                if (value == this._D)
                {
                    return;
                }

                this._D = value;
                this.OnPropertyChanged("D");
            }
        }

        /// <summary>
        /// Adapter-H
        /// </summary>
        [DBFieldInt]
        public int? H
        {
            get
            {
                return this._H;
            }
            set
            {
                if (value == this._H)
                {
                    return;
                }

                this._H = value;
                this.OnPropertyChanged("H");
            }
        }

        /// <summary>
        /// Adapter-D2
        /// </summary>
        [DBFieldInt]
        public int? D2
        {
            get
            {
                return this._D2;
            }
            set
            {
                if (value == this._D2)
                {
                    return;
                }

                this._D2 = value;
                this.OnPropertyChanged("D2");
            }
        }

        /// <summary>
        /// Adapter-H2
        /// </summary>
        [DBFieldInt]
        public int? H2
        {
            get
            {
                return this._H2;
            }
            set
            {
                if (value == this._H2)
                {
                    return;
                }

                this._H2 = value;
                this.OnPropertyChanged("H2");
            }
        }

        /// <summary>
        /// Adapter-D3
        /// </summary>
        [DBFieldInt]
        public int? D3
        {
            get
            {
                return this._D3;
            }
            set
            {
                if (value == this._D3)
                {
                    return;
                }

                this._D3 = value;
                this.OnPropertyChanged("D3");
            }
        }

        /// <summary>
        /// Adapter-H3
        /// </summary>
        [DBFieldInt]
        public int? H3
        {
            get
            {
                return this._H3;
            }
            set
            {
                if (value == this._H3)
                {
                    return;
                }

                this._H3 = value; 
                this.OnPropertyChanged("H3");
            }
        }

        /// <summary>
        /// Besetzte Station für die Bereitstellung des Werkzeugs.
        /// 0 wenn keine Station benutzt wird.
        /// </summary>
        [DBFieldInt]
        public int? Station
        {
            get
            {
                return this._Station;
            }
            set
            {
                // Both null and 0 can occur here, since the property is nullable.
                if (value == this._Station)
                {
                    return;
                }

                this._Station = value;
                this.OnPropertyChanged("Station");
            }
        }

        /// <summary>
        /// Orientierung aller Werkzeugteile wenn das WZ in einem Adapter verwendet wird.
        /// </summary>
        [DBFieldInt]
        public int? Orientation
        {
            get
            {
                return this._Orientation;
            }
            set
            {
                if (value == this._Orientation)
                {
                    return;
                }

                this._Orientation = value;
                this.OnPropertyChanged("Orientation");
            }
        }

        /// <summary>
        /// Bemerkung
        /// </summary>
        [DBFieldString(DBFieldName = "[Rem]")]
        public string Rem
        {
            get
            {
                return this._Rem;
            }
            set
            {
                // String == compares contents, so assigning an equal string raises no event.
                if (value == this._Rem)
                {
                    return;
                }

                this._Rem = value;
                this.OnPropertyChanged("Rem");
            }
        }

        /// <summary>
        /// How
        /// </summary>
        [DBFieldString]
        public string How
        {
            get
            {
                return this._How;
            }
            set
            {
                if (value == this._How)
                {
                    return;
                }

                this._How = value;
                this.OnPropertyChanged("How");
            }
        }

        /// <summary>
        /// Mapped to the bracketed [Time] column, with null as its default value.
        /// </summary>
        [DBFieldTimeSpan(DBFieldName = "[Time]", DefaultValue = null)]
        public TimeSpan Time
        {
            get
            {
                return this._Time;
            }
            set
            {
                if (value == this._Time)
                {
                    return;
                }

                this._Time = value;
                this.OnPropertyChanged("Time");
            }
        }

        public string TimeString
        {
            get
            {
                // Shows Time through the ToDisplayString helper with the "s" format.
                return this.Time.ToDisplayString("s");
            }
            set
            {
                TimeSpan timeSpan;

                // Text that fails to parse is ignored without error, and Time and its notification
                // stay unchanged.
                if (WTTimeSpanFormatter.TryParse(value, "s", out timeSpan))
                {
                    this.Time = timeSpan;
                }
            }
        }

        public float TimeSeconds
        {
            get
            {
                // 1 minute 30 seconds gives 90.
                return (float)this.Time.TotalSeconds;
            }
        }

        /// <summary>
        /// Größe des Werkzeugs
        /// </summary>
        [DBFieldFloat(DBFieldName = "[Size]")]
        public float Size
        {
            get
            {
                return this._Size;
            }
            set
            {
                if (value == this._Size)
                {
                    return;
                }

                this._Size = value;
                this.OnPropertyChanged("Size");
            }
        }

        /// <summary>
        /// Same early-return and notify pattern as the other stored properties.
        /// </summary>
        [DBFieldFloat]
        public float ToolQuantity
        {
            get
            {
                return this._ToolQuantity;
            }
            set
            {
                if (value == this._ToolQuantity)
                {
                    return;
                }

                this._ToolQuantity = value;
                this.OnPropertyChanged("ToolQuantity");
            }
        }

        /// <summary>
        /// Bearbeitungszeit für dieses Werkzeug
        /// </summary>
        [DBFieldTimeSpan(DefaultValue = null)]
        public TimeSpan OperatingTime
        {
            get
            {
                return this._OperatingTime;
            }
            set
            {
                if (value == this._OperatingTime)
                {
                    return;
                }

                this._OperatingTime = value;
                this.OnPropertyChanged("OperatingTime");
            }
        }

        public string OperatingTimeString
        {
            get
            {
                // Uses the same "s" display format as TimeString.
                return this.OperatingTime.ToDisplayString("s");
            }
            set
            {
                TimeSpan timeSpan;

                // Unparseable text leaves OperatingTime as it was.
                if (WTTimeSpanFormatter.TryParse(value, "s", out timeSpan))
                {
                    this.OperatingTime = timeSpan;
                }
            }
        }

        public float OperatingTimeSeconds
        {
            get
            {
                // Whole and fractional seconds of OperatingTime as float.
                return (float)this.OperatingTime.TotalSeconds;
            }
        }

        /// <summary>
        /// The fraction of tool life this entry uses; for an OperatingTime of 30 s and a Time of
        /// 120 s it is 0.25.
        /// </summary>
        public float RequiredToolLife
        {
            get
            {
                float toollife;
                // A non-zero Time always wins over the Tool's life.
                if (this.Time != TimeSpan.Zero)
                {
                    toollife = this.TimeSeconds;
                }
                else if (this.Tool != null && (this.Tool.ToolLife ?? 0) != 0)
                {
                    // Used only when a Tool was loaded through ToolNr and its ToolLife is non-null
                    // and non-zero, which keeps the division from dividing by zero.
                    toollife = this.Tool.ToolLife.Value;
                }
                else
                {
                    // Without a usable divisor the share is 0 rather than infinity.
                    return 0;
                }

                return this.OperatingTimeSeconds / toollife;
            }
        }

        public string RequiredToolLifeString
        {
            get
            {
                // 0.25 is shown as 25 percent, rounded to no decimals.
                return this.RequiredToolLife.ToString("P0", CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Vorschub
        /// </summary>
        [DBFieldFloat]
        public float? Feed
        {
            get
            {
                return this._Feed;
            }
            set
            {
                if (value == this._Feed)
                {
                    return;
                }

                this._Feed = value;
                this.OnPropertyChanged("Feed");
            }
        }

        /// <summary>
        /// Marked ReadOnly for the mapping; the bytes come from Tools.Drawing in the joined query.
        /// </summary>
        [DBFieldBLOB(ReadOnly = true)]
        public byte[] Drawing
        {
            get;
            set;
        }

        /// <summary>
        /// Filled from Tools.DMC through the join and marked ReadOnly.
        /// </summary>
        [DBFieldFloat(ReadOnly = true)]
        public float DMC
        {
            get;
            set;
        }

        /// <summary>
        /// Filled from Tools.CLength through the join.
        /// </summary>
        [DBFieldFloat(ReadOnly = true)]
        public float CLength
        {
            get;
            set;
        }

        /// <summary>
        /// Filled from Tools.CRadius through the join.
        /// </summary>
        [DBFieldFloat(ReadOnly = true)]
        public float CRadius
        {
            get;
            set;
        }

        /// <summary>
        /// Filled from Tools.CMainArc through the join.
        /// </summary>
        [DBFieldFloat(ReadOnly = true)]
        public float CMainArc
        {
            get;
            set;
        }

        /// <summary>
        /// Filled from Tools.Design through the join.
        /// </summary>
        [DBFieldString(ReadOnly = true)]
        public string Design
        {
            get;
            set;
        }

        /// <summary>
        /// Filled from Tools.Descript through the join.
        /// </summary>
        [DBFieldString(ReadOnly = true)]
        public string Descript
        {
            get;
            set;
        }

        /// <summary>
        /// Filled from Tools.Sort through the join.
        /// </summary>
        [DBFieldString(ReadOnly = true)]
        public string Sort
        {
            get;
            set;
        }

        #endregion

        #region DBMetaDescriptor

        /// <summary>
        /// ToolListToolExtMetaDescriptor
        /// </summary>
        private class ToolListToolExtMetaDescriptor : WTDataBoundMetaDescriptor
        {
            /// <summary>
            /// Passes the optional provider to the base descriptor.
            /// </summary>
            public ToolListToolExtMetaDescriptor(WTDataProvider wtdp = null)
                : base(wtdp)
            {
            }

            public override string GetSelectQuery()
            {
                // The INNER JOIN returns no row when the entry's ToolNr matches no Tools.Nr, so
                // such an entry cannot be loaded with this query.
                return "SELECT ToolList.Nr AS Nr, ToolNr, ToolListNr, Pos, T, S, Revolver, Speed, ToolList.[Size], D, H, D2, H2, D3, H3, Station, ToolList.Orientation, ToolList.Rem, How, Time, OperatingTime, Feed, ToolQuantity, Tools.[Size] AS TSize, Tools.Descript AS Descript, Tools.Design AS Design, Tools.DMC AS DMC, Tools.Sort AS Sort, Tools.CLength AS CLength, Tools.CRadius AS CRadius, Tools.CMainArc AS CMainArc, Tools.Drawing AS Drawing FROM (ToolList INNER JOIN Tools ON ToolList.ToolNr = Tools.Nr) WHERE ToolList.Nr = @Nr";
            }
        }

        #endregion
    }
}
