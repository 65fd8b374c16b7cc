using System;
using System.Data;
using System.Data.OleDb;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    /// <summary>
    /// Maps to the shared Parts table keyed by ID; Nr comes from the base entity and is excluded
    /// from copies, like ID.
    /// </summary>
    [DBTable("Parts", KeyName = "ID")]
    public class Part : ToolPartBase, IUpdatableFromCat, IHasOwner
    {
        private float _ZMin;
        private string _MID;
        private string _Adapt;
        private string _UID;
        private int? _UNr;
        private bool _Cutter;
        private short _OwnerNr;

        [DBFieldLong(Copyable = false)]
        public override long Nr { get => base.Nr; set => base.Nr = value; }

        [DBFieldInt(Copyable = false)]
        public int ID { get; set; }

        private bool _MeasurePoint;
        private float? _SpinArc;
        private short? _SpinDir;
        private float? _NeckDia;
        private float? _UseLength;
        private string _InfoLink1;
        private string _InfoLink2;
        private bool? _WearPart;
        private short? _PackageSize;
        private bool? _IsUnique;
        private float? _YInfluence;
        private short? _ArcInfluenceX;
        private short? _ArcInfluenceZ;
        private float? _Height;
        private short? _MasksSubNr;
        private string _InfoLink;

        private int? _UClass;
        private int _GroupID;
        private int? _PartPicID;


        protected override int CutDataListParentValue => ID;

        [DBFieldFloat]
        public float ZMin
        {
            get => _ZMin;
            set
            {
                // Every setter only raises OnPropertyChanged when the value really differs, so
                // bulk refreshes from a catalogue row do not flag unchanged fields as modified.
                if (value != _ZMin)
                {
                    _ZMin = value;
                    OnPropertyChanged("ZMin");
                }
            }
        }

        [DBFieldString]
        public string MID
        {
            get => _MID;
            set
            {
                if (value != _MID)
                {
                    _MID = value;
                    OnPropertyChanged("MID");
                }
            }
        }

        [DBFieldString(DefaultValue = null)]
        public string Adapt
        {
            get => _Adapt;
            set
            {
                if (value != _Adapt)
                {
                    _Adapt = value;
                    OnPropertyChanged("Adapt");
                }
            }
        }

        [DBFieldString(DefaultValue = null)]     // DefaultValue=null had to be added to avoid error message when inserting a new part.
        public string UID
        {
            get => _UID;
            set
            {
                if (value != _UID)
                {
                    _UID = value;
                    OnPropertyChanged("UID");
                }
            }
        }

        [DBFieldInt(DefaultValue = null)]
        public int? UNr
        {
            get => _UNr;
            set
            {
                if (value != _UNr)
                {
                    _UNr = value;
                    OnPropertyChanged("UNr");
                }
            }
        }

        [DBFieldBool]
        public bool Cutter
        {
            get => _Cutter;
            set
            {
                if (value != _Cutter)
                {
                    _Cutter = value;
                    OnPropertyChanged("Cutter");
                }
            }
        }

        /// <summary>
        /// Der letzte Änderungszeitpunkt für die UID (Fremdschlüssel bei CA) 
        /// welcher der CADesk (Ende 2007) kennt
        /// </summary>
        [DBFieldDateTime(DefaultValue = null)]
        public DateTime? UMDate { get; set; }

        /// <summary>
        /// Das letzte änderndes Subjekt für die UID (Fremdschlüssel bei CA) welcher der CADesk (Ende 2007) kennt
        /// </summary>
        [DBFieldString(DefaultValue = null)]
        public string USign { get; set; }


        /// <summary>
        /// The attribute allows a null default, but the property is a non-nullable short, so an
        /// unset owner reads as 0.
        /// </summary>
        [DBFieldShort(DefaultValue = null)]
        public short OwnerNr
        {
            get => _OwnerNr;
            set
            {
                if (value != _OwnerNr)
                {
                    _OwnerNr = value;
                    OnPropertyChanged("OwnerNr");
                }
            }
        }

        [DBFieldBool]
        public bool MeasurePoint
        {
            get => _MeasurePoint;
            set
            {
                if (value != _MeasurePoint)
                {
                    _MeasurePoint = value;
                    OnPropertyChanged("MeasurePoint");
                }
            }
        }

        /// <summary>
        /// Drehbewegung in Grad für Galloy/Walter-Schleifmaschine. Die Drehbewegung wird einsatzfix benötigt.
        /// </summary>
        [DBFieldFloat(DefaultValue = null)]
        public float? SpinArc
        {
            get => _SpinArc;
            set
            {
                if (value != _SpinArc)
                {
                    _SpinArc = value;
                    OnPropertyChanged("SpinArc");
                }
            }
        }

        /// <summary>
        /// Drehrichtung im Uhrzeigersinn für Galloy/Walter-Schleifmaschine. Die Drehbewegung wird einsatzfix benötigt.
        /// </summary>
        [DBFieldShort(DefaultValue = (short)1)]
        public short? SpinDir
        {
            get => _SpinDir;
            set
            {
                if (value != _SpinDir)
                {
                    _SpinDir = value;
                    OnPropertyChanged("SpinDir");
                }
            }
        }

        [DBFieldFloat(DefaultValue = null)]
        public float? NeckDia
        {
            get => _NeckDia;
            set
            {
                if (value != _NeckDia)
                {
                    _NeckDia = value;
                    OnPropertyChanged("NeckDia");
                }
            }
        }

        [DBFieldFloat(DefaultValue = null)]
        public float? UseLength
        {
            get => _UseLength;
            set
            {
                if (value != _UseLength)
                {
                    _UseLength = value;
                    OnPropertyChanged("UseLength");
                }
            }
        }

        [DBFieldString(DefaultValue = null)]
        public virtual string InfoLink1
        {
            get => _InfoLink1;
            set
            {
                if (value != _InfoLink1)
                {
                    _InfoLink1 = value;
                    OnPropertyChanged("InfoLink1");
                }
            }
        }

        [DBFieldString(DefaultValue = null)]
        public virtual string InfoLink2
        {
            get => _InfoLink2;
            set
            {
                if (value != _InfoLink2)
                {
                    _InfoLink2 = value;
                    OnPropertyChanged("InfoLink2");
                }
            }
        }

        [DBFieldBool(DefaultValue = null)]
        public bool? WearPart
        {
            get => _WearPart;
            set
            {
                if (value != _WearPart)
                {
                    _WearPart = value;
                    OnPropertyChanged("WearPart");
                }
            }
        }

        [DBFieldShort(DefaultValue = (short)1)]
        public short? PackageSize
        {
            get => _PackageSize;
            set
            {
                if (value != _PackageSize)
                {
                    _PackageSize = value;
                    OnPropertyChanged("PackageSize");
                }
            }
        }

        [DBFieldBool(DefaultValue = null)]
        public bool? IsUnique
        {
            get => _IsUnique;
            set
            {
                if (value != _IsUnique)
                {
                    _IsUnique = value;
                    OnPropertyChanged("IsUnique");
                }
            }
        }

        [DBFieldFloat(DefaultValue = null)]
        public float? YInfluence
        {
            get => _YInfluence;
            set
            {
                if (value != _YInfluence)
                {
                    _YInfluence = value;
                    OnPropertyChanged("YInfluence");
                }
            }
        }

        [DBFieldShort(DefaultValue = null)]
        public short? ArcInfluenceX
        {
            get => _ArcInfluenceX;
            set
            {
                if (value != _ArcInfluenceX)
                {
                    _ArcInfluenceX = value;
                    OnPropertyChanged("ArcInfluenceX");
                }
            }
        }

        [DBFieldShort(DefaultValue = null)]
        public short? ArcInfluenceZ
        {
            get => _ArcInfluenceZ;
            set
            {
                if (value != _ArcInfluenceZ)
                {
                    _ArcInfluenceZ = value;
                    OnPropertyChanged("ArcInfluenceZ");
                }
            }
        }

        [DBFieldFloat(DefaultValue = null)]
        public float? Height
        {
            get => _Height;
            set
            {
                if (value != _Height)
                {
                    _Height = value;
                    OnPropertyChanged("Height");
                }
            }
        }

        [DBFieldShort(DefaultValue = null)]
        public virtual short? MasksSubNr
        {
            get => _MasksSubNr;
            set
            {
                if (value != _MasksSubNr)
                {
                    _MasksSubNr = value;
                    OnPropertyChanged("MasksSubNr");
                }
            }
        }

        [DBFieldString(DefaultValue = null)]
        public string InfoLink
        {
            get => _InfoLink;
            set
            {
                if (value != _InfoLink)
                {
                    _InfoLink = value;
                    OnPropertyChanged("InfoLink");
                }
            }
        }

        [DBFieldInt(DefaultValue = null)]
        public int? UClass
        {
            get => _UClass;
            set
            {
                if (value != _UClass)
                {
                    _UClass = value;
                    OnPropertyChanged("UClass");
                }
            }
        }

        /// <summary>
        /// Declared with a null default but typed int, so a missing group is held as 0 in memory.
        /// </summary>
        [DBFieldInt(DefaultValue = null)]
        public int GroupID
        {
            get => _GroupID;
            set
            {
                if (value != _GroupID)
                {
                    _GroupID = value;
                    OnPropertyChanged("GroupID");
                }
            }
        }

        [DBFieldInt(DefaultValue = null)]
        public virtual int? PartPicID
        {
            get => _PartPicID;
            set
            {
                if (value != _PartPicID)
                {
                    _PartPicID = value;
                    OnPropertyChanged("PartPicID");
                }
            }
        }


        /// <summary>
        /// Der Teil der SQL-Statementstrings mit der Auflistung von Field-Namen,
        /// der beim Insert von Datenbankrecords genutzt wird wird.
        /// </summary>
        /// <returns>
        /// Der Teil der SQL-Statementstrings.
        /// </returns>
        [Obsolete("Base member is obsolete, so this one should be either")]
        protected override string GetInsertFieldsAsString()
        {
            // ID is appended by hand after the generic field list, so the insert parameters must
            // be assigned in the same order: all mapped fields first, then ID.
            return GetFieldsAsString(string.Empty, true) + ", ID";
        }

        protected override void AssignValuesToInsertParameters()
        {
            // Wird zwar nicht in der CRMS3-App erzeugt, für Tests aber wohl nützlich ...
            AssignValuesToCommandParameters(InsertCommand);
            // Must follow the bulk assignment so the ID parameter lines up with the trailing ",
            // ID" in the insert field list.
            AssignValueToCommandParameter(InsertCommand, "ID");
        }

        public override long DBInsert(out int affected)
        {
            // Before inserting, inconsistent owner keys are replaced with keys under the master
            // owner from the user settings, so a part is never written with a mismatched owner.
            if (!FKOwner.AreOwnerKeysConsistent(this))
            {
                FKOwner.SetNewKeys(this, AppUserSettings.GetInstance().MasterOwnerNr);
            }

            return base.DBInsert(out affected);
        }


        public override Cutter TPCutter
        {
            get
            {
                // Built lazily on first access from the current ID and property values; later
                // property changes are not copied into an already created cutter.
                if (base.TPCutter == null)
                {
                    // Assigning through the property stores the instance in _TPCutter, which the
                    // next line casts to PartCutter.
                    TPCutter = new PartCutter(WTDP, ID);
                    ((PartCutter)_TPCutter).FillFromPart(this);
                }
                return base.TPCutter;
            }
            set => base.TPCutter = value;
        }

        public override string CutDataWTReportingLocation
        {
            get => "1-Parts";
        }

        #region Konstruktoren


        public Part()
        {
        }

        /// <summary>
        ///  Konstruktor. Die Properties werden initialisiert. Die Daten müssen vorher aber noch aus
        ///  der Datenbank geladen werden (wird im Konstruktor nicht gemacht)
        /// </summary>
        /// <param name="wtdp">Der Datenprovider</param>
        /// <param name="activeNr">die ID des Teils</param>
        public Part(WTDataProvider wtdp, long activeNr) : base(wtdp, 0L)
        {
            // The long key is narrowed to the int ID; Convert.ToInt32 throws OverflowException for
            // values outside the int range rather than truncating.
            ID = Convert.ToInt32(activeNr);

            UID = null;
            UNr = null;
            // UMDate starts at DateTime.MinValue rather than null, so the first catalogue refresh
            // with any later date overwrites it and takes the catalogue's USign.
            UMDate = DateTime.MinValue;

            EntityName = "Part";

            // Data provider major versions below 6 use the older cut data list; 6 and later use
            // PartCutDataList10, and only one of the two fields is set.
            if (wtdp.Version.Major < 6)
                _CutDataList = new PartCutDataList(WTDP, 0);
            else
                _CutDataList10 = new PartCutDataList10(WTDP, 0);
        }

        #endregion Konstruktoren



        /// <summary>
        /// Eine Zusammenfassung der Properties des akutell aktiven Artikels in Textform.
        /// </summary>
        /// <returns>Die Zusammenfassung des aktiven Artikels in Textform</returns>
        public override string ToString()
        {
            return $"{base.ToString()}, ID={ID}, OwnerNr={OwnerNr}, UNr={UNr}, UClass={UClass}, UID={UID}, MID='{MID}', GroupID={GroupID}";
        }

        #region Revisionsfunktionalität

        public override string GetRevisionEntityFieldName()
        {
            return "PartID";
        }

        public override string GetRevisionEntityName()
        {
            return "Part";
        }

        /// <summary>
        /// Gibt die beschreibenden Angaben, unter denen der Typ des Entities für den 
        /// Anwender bekannt ist. In diesem Fall: UNr und Bezeichnung
        /// </summary>
        /// <returns>UNr und Bezeichnung</returns>
        public override string CutDataEntityDescription => $"{ (UNr == 0 ? "" : UNr + " ") }{Descript}";

        /// <summary>
        /// Gibt die beschreibenden Angaben, unter denen der Typ entity für den 
        /// Anwender bekannt ist, dazu. In diesem Fall: Artikelbezeichnung
        /// </summary>
        /// <returns>Artikelbezeichnung </returns>
        public override string GetRevisionEntityDescription()
        {
            return MID + "   " + Descript;
        }

        /// <summary>
        /// Den Namen der Datenbanktabelle der Revisionsrecords des Entities für den Reader ermitteln.
        /// </summary>
        /// <returns>Der Name der Datenbanktabelle der Revisionsrecords.</returns>
        public override string GetRevisionsTableName()
        {
            // A throwaway PartRevision is created only to ask it for its table name.
            return new PartRevision().GetTableName();
        }

        public override RevisionBase GetRevisionInstance(WTDataProvider wtdp, int nr)
        {
            return new PartRevision(wtdp, nr);
        }

        public override bool HasCascaded() { return false; }
        public override OleDbCommand GetCascadedCommand()
        {
            // HasCascaded returns false, so callers that check it first never reach this method.
            throw new WTEntityException($"Error! Part: the method GetCascadedCommand() must not ever be called!");
        }
        #endregion Revisionsfunktionalität

        protected override void FillDataFromWTDataSet(WTDataSet wtds)
        {
            // Only the first row of the default table is used; an empty table throws here.
            FillDataFromWTDataSet(wtds.GetDefaultTable().Rows[0]);
        }

        /// <summary>
        /// The keyvalue passed in becomes the new part's ID; the wtdp argument is ignored in favour
        /// of this instance's WTDP.
        /// </summary>
        public WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue) { return new Part(wtdp, Convert.ToInt64(keyvalue)); }

        /// <summary>
        /// Befüllt die Instanzvariablen des ausführenden Part-Objekts mit den Daten, welche der übergebene 
        /// DB-Record enthält.
        /// </summary>
        /// <param name="dr">Database Record</param>
        public override void FillDataFromWTDataSet(DataRow dr)
        {
            base.FillDataFromWTDataSet(dr);
        }

        /// <summary>
        /// Der Catalog (suprisingly also "catalogue") ist ein Katalog für den aktuell selektierten Hersteller. 
        /// Er ist Bestandteil der PartDB.mdb, in deren Tabelle "SuppliersProducts" er gespeichert ist 
        /// (einige wenige Spalten ("ID", "OwnerNr", "MID" und  "Price") stehen aber auch in der Tabelle "Parts".
        /// </summary>
        /// <param name="dr">Die Daten, die aus dem StaticDBProxyserver geholt wurden</param>
        public void FillDataFromCatalog(DataRow dr)
        {
            // ID und OwnerNr sind ActiveKeys (der eine bereits bekannt - der andere wird hier beigesteuert)
            ID = WTDataProvider.GetFieldValueAsInt(dr, "ID");
            // Nr is taken from the catalogue here, before ReplaceDataFromCatalog, which leaves ID,
            // OwnerNr and Nr untouched.
            Nr = WTDataProvider.GetFieldValueAsInt(dr, "Nr");
            OwnerNr = WTDataProvider.GetFieldValueAsShort(dr, "OwnerNr");

            ReplaceDataFromCatalog(dr);
        }

        /// <summary>
        /// Ersetzen der im Artikel gespeicherten Daten, welche nicht durch die ActiveKeys ersetzt 
        /// (und somit zuvor ermittelt) worden sind.
        /// </summary>
        public override void ReplaceDataFromCatalog(DataRow dr)
        {
            base.ReplaceDataFromCatalog(dr);

            // ID/OwnerNr bleiben unverändert (sie sind zwischenzeitlich häufig aktualisiert worden), Nr wurde zuvor schon aktualisiert.
            MeasurePoint = WTDataProvider.GetFieldValueAsBool(dr, "MeasurePoint");
            SpinArc = WTDataProvider.GetFieldValueAsFloat(dr, "SpinArc");
            // SpinDir is read as a nullable int so a missing value stays null instead of becoming
            // 0; the cast to short keeps only the low 16 bits of larger values.
            var v = WTDataProvider.GetFieldValueAsNullableInt(dr, "SpinDir");
            SpinDir = v == null ? (short?)null : (short)v;
            NeckDia = WTDataProvider.GetFieldValueAsFloat(dr, "NeckDia");
            UseLength = WTDataProvider.GetFieldValueAsFloat(dr, "UseLength");
            InfoLink1 = WTDataProvider.GetFieldValueAsString(dr, "InfoLink1");
            InfoLink2 = WTDataProvider.GetFieldValueAsString(dr, "InfoLink2");
            WearPart = WTDataProvider.GetFieldValueAsBool(dr, "WearPart");
            // These short properties are nullable but are filled through a non-nullable int read
            // cast to short, so they can never become null from the catalogue.
            PackageSize = (short)WTDataProvider.GetFieldValueAsInt(dr, "PackageSize");
            IsUnique = WTDataProvider.GetFieldValueAsBool(dr, "IsUnique");
            YInfluence = WTDataProvider.GetFieldValueAsFloat(dr, "YInfluence");
            ArcInfluenceX = (short)WTDataProvider.GetFieldValueAsInt(dr, "ArcInfluenceX");
            ArcInfluenceZ = (short)WTDataProvider.GetFieldValueAsInt(dr, "ArcInfluenceZ");
            Height = WTDataProvider.GetFieldValueAsFloat(dr, "Height");
            MasksSubNr = (short)WTDataProvider.GetFieldValueAsInt(dr, "MasksSubNr");
            GroupID = WTDataProvider.GetFieldValueAsInt(dr, "GroupID");
            PartPicID = WTDataProvider.GetFieldValueAsNullableInt(dr, "PartPicID");

            // MID überschreiben (z.B. bei standardisierten Teilen: Normteilnummer als MID im Hersteller-Katalog verwenden).
            MID = WTDataProvider.GetFieldValueAsString(dr, "MID");

            var dt = WTDataProvider.GetFieldValueAsDateTime(dr, "UMDate");
            // UMDate and USign are taken from the catalogue only when its date is newer, so they
            // always stay a matching pair from the same source.
            if (UMDate == null || dt > (DateTime)UMDate)
            {
                UMDate = dt;
                USign = WTDataProvider.GetFieldValueAsString(dr, "USign");
            }
        }

        #region Methoden für die Synchronisation des Artikel-Teils der Tabelle Parts und der Herstellerkataloge.

        /// <summary>
        /// Aktualisieren der Zeitangabe des letzten Schreibvorgangs (UMDate) der Artikel eines Owners.
        /// </summary>
        /// <param name="umDate">Der Zeitpunkt</param>
        /// <param name="ownerNr">Der Owner </param>
        public static int UpdateUMDateForOwnerParts(DateTime? umDate, short ownerNr)
        {
            // Sets the same UMDate on every part of the owner in one statement; returns the number
            // of affected rows, 0 if the owner has no parts.
            var strComm = "UPDATE Parts SET UMDate=@UMDate WHERE OwnerNr=@OwnerNr;";
            var cmd = new OleDbCommand(strComm, WTDataBound.GetWTDataProvider().WTConnection);
            // A null date is sent as DBNull so the column is cleared rather than the parameter
            // being dropped.
            cmd.Parameters.AddWithValue("@UMDate", (object)umDate ?? DBNull.Value);
            // OleDb binds parameters by position, not name, so these must be added in the same
            // order as they appear in the SQL text.
            cmd.Parameters.AddWithValue("@OwnerNr", ownerNr);
            return cmd.ExecuteNonQuery();
        }

        #endregion Methoden für die Synchronisation des Artikel-Teils der Tabelle Parts und der Herstellerkataloge.
    }
}
