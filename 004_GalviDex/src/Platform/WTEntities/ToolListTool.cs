/*
 * Maps one row of the ToolList table, keyed by Nr, to a tool entry in a tool list: the list it
 * belongs to, the tool, the magazine position T and the sort position Pos. The CustomData child
 * relation is tied to ToolListNr and is flagged to delete children. Each setter returns early when
 * the value is unchanged and otherwise raises PropertyChanged with the property's name. Setting
 * ToolNr also loads the matching Tool record. ToolExists and IsReferencedInJobs query the database
 * on every read.
 */
using System.Runtime.InteropServices;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// ToolListStand-Element-Entität (EntryData/runtimeToolListEntry)
    /// </summary>
    [DBTable("ToolList", "ID", KeyName = "Nr")]
    [ChildRelation("CustomData", "ToolListNr", false, DeleteChild = true)]
    [ComVisible(false)]
    public class ToolListTool : WTEntity, ITempSettingBound
    {
        #region Fields

        /// <summary>
        /// Backing fields let the setters compare old and new values before raising change
        /// notifications.
        /// </summary>
        private int _ToolListNr;
        private int _ToolNr;
        private int _T;
        private int _Pos;

        /// <summary>
        /// Reference of the Tool if one is set in the ToolListTool.
        /// </summary>
        protected Tool Tool;

        #endregion

        #region Properties

        /// <summary>
        /// Bezug auf das zugehörige ToolListTools-Element
        /// </summary>
        [DBFieldLong]
        public int ToolListNr
        {
            get
            {
                return this._ToolListNr;
            }
            set 
            {
                // Returning early on an equal value keeps assignments of the same number from
                // raising PropertyChanged.
                if (this._ToolListNr == value)
                {
                    return;
                }

                this._ToolListNr = value;
                this.OnPropertyChanged("ToolListNr");
            }
        }

        /// <summary>
        /// Welches Werkzeug soll verwendet werden?
        /// 0, wenn kein Werkzeug verwendet wird.
        /// </summary>
        [DBFieldInt]
        public int ToolNr 
        { 
            get 
            { 
                return this._ToolNr; 
            } 
            set 
            {
                if (this._ToolNr == value)
                {
                    return;
                }
            
                // The notification is raised before Tool is reloaded, so handlers that read Tool
                // during it still see the previous one.
                this._ToolNr = value;
                this.OnPropertyChanged("ToolNr");

                //fetch associated Tool if any
                if (this._ToolNr > 0)
                {
                    // Each change to a positive number builds a Tool with this entity's provider
                    // and fills it from the database; zero and negative numbers clear Tool
                    // instead.
                    this.Tool = new Tool(this.WTDP, value);
                    this.Tool.FillData(true);
                }
                else
                {
                    this.Tool = null;
                }
            } 
        }

        /// <summary>
        /// Magazin-Position für Werkzeug.
        /// </summary>
        [DBFieldInt]
        public int T 
        {
            get 
            { 
                return this._T; 
            } 
            set
            {
                if (this._T == value)
                {
                    return;
                }

                this._T = value;
                this.OnPropertyChanged("T");
            }
        }

        /// <summary>
        /// Aufsteigende Zählung zur Sortierung.
        /// </summary>
        [DBFieldInt]
        public int Pos 
        {
            get 
            { 
                return this._Pos; 
            } 
            set
            {
                if (value == this._Pos)
                {
                    return;
                }

                this._Pos = value;
                this.OnPropertyChanged("Pos");
            }
        }

        #endregion

        /// <summary>
        /// Dummy-Konstruktor
        /// </summary>
        public ToolListTool()
            : base()
        {
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="_wtdp">Datenbankadapter-Referenz. NULL, wenn rein datenbankunabhängige Anwendungen</param>
        /// <param name="_activeNr">Aktueller Stand.Nr. 0, wenn rein datenbankunabhängige Anwendungen</param>
        public ToolListTool(WTDataProvider _wtdp = null, long _activeNr = 0)
            : base(_wtdp, _activeNr)
        {
        }

        public bool ToolExists
        {
            get
            {
                // Checks that a ToolList row with this Nr still has the current ToolNr;
                // ExecuteScalar yields null when no row matches, which gives false.
                return this.WTDP.ExecuteScalar("SELECT TOP 1 Nr FROM ToolList WHERE Nr=" + this.Nr + " AND ToolNr=" + this.ToolNr) != null;
            }
        }

        public bool IsReferencedInJobs
        {
            get
            {
                // True as soon as any JobDuplos row has this entry's Nr in its ToolListTool
                // column.
                return this.WTDP.ExecuteScalar("SELECT TOP 1 1 FROM JobDuplos WHERE ToolListTool=" + this.Nr) != null;
            }
        }

        public override string ToString()
        {
            // Shows the type name, Nr, ToolListNr, ToolNr and T; Pos is not included.
            return string.Format("{0} instance: Nr={1}, ToolListNr='{2}', ToolNr={3}, T={4}", this.GetType().Name, this.Nr, this.ToolListNr, this.ToolNr, this.T);
        }

        public string SettingName()
        {
            // Fixed setting key used through ITempSettingBound for this entity type.
            return "ActiveToolListEntryNr";
        }
    }
}
