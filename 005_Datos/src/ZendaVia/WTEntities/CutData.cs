/*
 * Holds one row of the CutData table as an entity with cutting values and keys to material,
 * material class, coolant, tool and part, and keeps the feed and speed figures consistent with
 * each other. Loading goes through the two FillDataFromWTDataSet overloads, which set Metric
 * before the measurements. User edits go through Calc, which chains the private Calc_ helpers in
 * dependency order, and flipping Metric converts the length and speed fields in place. Related
 * Material, MatClass, CoolentType and TypeOfCut objects are built from their numbers and cached
 * until the number changes. Subclasses choose the tool or the part slot of TempSettings in
 * StoreActiveCutDataNrPT, and CutDataList keeps a parent's entries in step with the table.
 */
using System;

using Datos.WTNT.Util;

using WTDBType = System.Int32;

namespace Datos.ZendaVia.WTEntities
{

    /// <summary>
    /// CutData10 maps to the same table and adds the TypeOfCut column.
    /// </summary>
    [DBTable("CutData", KeyName = "Nr")]
    public class CutData : WTEntity
    {
#region Logging
        private static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
#endregion

        /// <summary>
        /// Not a DB field; it must be set before Teeth is assigned, because only the Teeth setter
        /// reads it.
        /// </summary>
        public int MaskNr;

        #region DBFields

        [DBFieldFloat]
        public float Vc { get; set; }

        [DBFieldFloat]
        public float ap { get; set; }

        [DBFieldFloat]
        public float ae { get; set; }

        [DBFieldFloat]
        public float DM { get; set; }

        [DBFieldFloat]
        public float fz { get; set; }

        // This doesn't really force a DB field, so are these ugly
        public float Threads { get { return ((fz > 0) ? (1/fz) : 0); } }

        /// <summary>Item has to be quoted in SQL queries, because it's a reserved word i SQL language</summary>
        // Changed name from T to Time, because T is no good name in a public property   
        [DBFieldFloat(DBFieldName = "[Time]")]
        public float Time { get; set; }

        [DBFieldFloat]
        public float P { get; set; }

        [DBFieldFloat]
        public float F { get; set; }

        [DBFieldFloat]
        public float L { get; set; }

        [DBFieldFloat]
        public float tc { get; set; }

        int _Teeth;
        [DBFieldInt]
        public int Teeth
        {
            get { return _Teeth; }
            // A value of 0 or below becomes 1, so Calc_F never multiplies by zero teeth; for
            // example, assigning -3 stores 1.
            set
            {
                _Teeth = value;
                if (value <= 0)
                {
                    _Teeth = 1;
                }
                // MaskNr 5, 6 or 7 forces 1 whatever value is given; changing MaskNr later does
                // not revisit a Teeth value already stored.
                if (MaskNr == 5 | MaskNr == 6 | MaskNr == 7)
                {
                    _Teeth = 1;
                }
            }
        }

        [DBFieldInt]
        public int S { get; set; }

        /// <summary>Is there because we need a field with decimals for MachineDataControl</summary>
        public float SAsSingle
        {
            get { return S; }
            set
            {
                // Convert.ToInt32 rounds to the nearest integer, with ties going to the even one:
                // 2.5 gives 2, 3.5 gives 4, and 1200.6 gives 1201.
                S = Convert.ToInt32(value);
            }
        }
        /// <summary>Property name used in general code as requirement to trigger the corresponding calculation</summary>
        public const string S_DataMemberName = "SAsSingle";

        private bool _Metric;

        /// <summary>Changing this will trigger a re-calculation of all other pt-data</summary>
        /// <remarks>The first time we detect a value change, a value re-calculation is trigger</remarks>
        [DBFieldBool]
        public bool Metric
        {
            get
            {
                return _Metric;
            }
            set
            {
                // Only a real change converts, so assigning the same flag again, as repeated loads
                // do, leaves the figures untouched.
                if (_Metric != value)   //  Check for changes
                {
                    log.Debug("Changing Metric value and recalculating all CutData accordingly");
                    // The flag is stored before converting, because CalcInchMetricValues picks its
                    // direction through IsMetric(), which reads the new value.
                    _Metric = value;
                    CalcInchMetricValues(); // Recalc universum
                }
            }
        }

        /// <summary>
        /// Reads and writes the same Metric flag, so setting Inch runs the same change check and
        /// conversion.
        /// </summary>
        public bool Inch
        {
            get
            {
                return Metric;
            }
            set
            {
                Metric = value;
            }
        }

        [DBFieldString]
        public string Rem { get; set; }

        /// <summary>
        /// Delegates to MatClass; with MatClassNr 0 it reads as empty and writes are dropped.
        /// </summary>
        public string DMC
        {
            get
            {
                if (MatClass != null)
                {
                    return MatClass.DMC;
                }
                else
                {
                    return "";
                }
            }
            set
            {
                if (MatClass != null)
                {
                    MatClass.DMC = value;
                }
            }
        }

        /// <summary>Property name#1 usef inside code</summary>
        public string GetMatNorm1Name()
        {
            //  Firstly check for user-correct Material field definitions
            if (string.IsNullOrEmpty(AppUserSettings.GetInstance().MaterialField1))
            {
                // Falls back to the StNr member when the MaterialField1 user setting is null or
                // empty; otherwise that setting names the Material member to use.
                return "StNr";      //  Default
            }
            else
            {
                return AppUserSettings.GetInstance().MaterialField1;
            }
        }

        /// <summary>Property name#1 to be used with DataBinding facility</summary>
        public string MatNorm1
        {
            get
            {
                if (Material != null)
                {
                    // Looks up the member named by GetMatNorm1Name on the loaded Material, so the
                    // displayed text follows the user setting.
                    return Material.GetFieldOrPropertyValueByName(GetMatNorm1Name()).ToString();
                }
                else
                {
                    return "";
                }
            }
            set
            {
                if (Material != null)
                {
                    // Writes back through the same member name, so reads and writes always address
                    // the same Material member.
                    WTDataBound.SetFieldOrPropertyValueByName(Material, GetMatNorm1Name(), value);
                }
            }
        }
        
        /// <summary>Provided only to support the workflow creating a valid CutData10 while switching Material selection</summary>
        public string StNr
        {
            get
            {
                if (Material != null)
                {
                    return Material.StNr;
                }
                else
                {
                    return "";
                }
            }
            set
            {
                if (Material != null)
                {
                    Material.StNr = value;
                }
            }
        }



        /// <summary>
        /// Null means no material; the Material getter relies on this to drop its cached object.
        /// </summary>
        int? _MaterialNr = null;
        /// <summary>This is the key to members Material and BasicStSecond</summary>
        /// <remarks> Pls. note: MaterialNr has to be NULL when Material isn't used.</remarks>
        [DBFieldInt(DefaultValue = null)]
        public int? MaterialNr
        {
            get
            {
                return _MaterialNr;
            }
            set
            {
                _MaterialNr = value;
            }
        }

        Material _Material;
        public Material Material
        {
            get
            {   // Lazy getter
                if (MaterialNr != null)
                {
                    // Rebuilds when nothing is cached or when the cached Nr differs from
                    // MaterialNr, so changing MaterialNr is enough to switch materials on the next
                    // read.
                    if ((_Material == null) || (MaterialNr != _Material.Nr))
                    {
                        _Material = new Material(WTDP, Convert.ToInt64(MaterialNr));
                        _Material.FillData(false);
                    }
                }
                else
                {   // MaterialNr is Null
                    // Clearing the cache here keeps an earlier Material from being returned after
                    // MaterialNr is set back to null.
                    _Material = null;
                }
                return _Material;
            }
            //set is provided by WTEntity
        }

        /// <summary>
        /// 0 means no material class, the counterpart of the null rule for MaterialNr.
        /// </summary>
        long _MatClassNr = 0;
        [DBFieldLong]
        public long MatClassNr
        {
            get { return _MatClassNr; }
            set { _MatClassNr = value; }
        }
        
        MatClass _MatClass;
        public MatClass MatClass
        {
            get
            {
                // 0 drops the cache; otherwise the class is rebuilt and filled only when none is
                // cached or its Nr no longer matches MatClassNr.
                if (MatClassNr == 0)
                {
                    _MatClass = null;
                }
                else if ((_MatClass == null) || (MatClassNr != _MatClass.Nr))
                {
                    _MatClass = new MatClass(WTDP, MatClassNr);
                    _MatClass.FillData(false);
                }

                return _MatClass;
                
            }
            //set is provided by WTEntity
        }

        /// <summary>Description from MatClass or standard (StNrTable)</summary>
        public string MatDescription
        {
            get
            {
                // MatClass takes precedence over Material when both are set; with neither, the
                // text is empty.
                if (MatClass != null)
                {
                    return MatClass.Description;
                }
                else if (Material != null)
                {
                    return Material.Description;
                }
                else
                {
                    return "";
                }
            }
            // Assignments are ignored, so the text always comes from MatClass or Material.
            set { }
        }

        /// <summary>Quality from MatClass or standard (StNrTable)</summary>
        public string MatQuality
        {
            get
            {
                if (MatClass != null)
                {
                    return MatClass.Quality;
                }
                else if (Material != null)
                {
                    return Material.Quality;
                }
                else
                {
                    return "";
                }
            }
            set { }
        }
        #region CoolentType

        /// <summary>Internal field only --> Do not use it</summary>
        protected int _CoolentType;




        [DBFieldInt]
        public int CoolentType
        {
            get
            {
                return _CoolentType;
            }
            set
            {
                _CoolentType = value;
                // 0 means no coolant: the cached instance is dropped and CoolentTypeName then
                // shows "-".
                if (_CoolentType == 0)
                {
                    _CoolentTypeInstance = null;
                    return;
                }
                // A new instance is built and filled only when the number differs from the cached
                // one, so reassigning the same number does not rebuild it.
                if ((_CoolentTypeInstance == null) || (_CoolentType != _CoolentTypeInstance.Nr))
                {
                    _CoolentTypeInstance = new CoolentType(WTDP, _CoolentType);
                    _CoolentTypeInstance.FillData(false);
                }
            }
        }

        private CoolentType _CoolentTypeInstance;
        protected CoolentType CoolentTypeInstance
        {
            get
            {
                return _CoolentTypeInstance;
            }
        }

        public string CoolentTypeName
        {
            get
            {
                if (CoolentTypeInstance == null)
                {
                    return "-";
                }
                else
                {
                    return CoolentTypeInstance.CoolentName;
                }
            }
        }

        #endregion CoolentType

        int? _ToolNr = null;

        [DBFieldInt(DefaultValue = null)]
        public int? ToolNr                 // This field is the FK key to Tool table - valid only while on DB, not inside code.
        {
            get { return _ToolNr; }
            set
            {
                // 0 and null both store null, so a 0 from the non-nullable GetFieldValueAsInt in
                // the fill methods becomes a null key.
                if ((value == 0) || (value == null))
                {
                    _ToolNr = null;
                    return;
                }
                _ToolNr = value;
            }
        }

        /// <summary>When a Part.Nr makes only partial use of this CutData, PartNr has this value</summary>
        /// See also ToolNr.
        int? _PartId = null;

        [DBFieldInt(DefaultValue = null)]
        public int? PartId
        {
            get { return _PartId; }
            set
            {
                // Same rule as ToolNr: 0 is stored as null.
                if ((value == 0) || (value == null))
                {
                    _PartId = null;
                    return;
                }
                _PartId = value;
            }
        }

        #endregion // DBFields

        #region Construction
        public CutData()
        {
        }

        public CutData(WTDataProvider wtdp) :
            base(wtdp)
        {

        }

        public CutData(WTDataProvider wtdp, long nr) :
            base(wtdp, nr)
        {

        }

        /// <summary>
        /// CoolentTypeName reads only the cached coolant instance, so formatting does not load a
        /// coolant.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} instance: Nr={1}, Rem={2}, Teeth={3}, Metric={4}, MaterialNr={5}, MatClassNr={6}, ToolNr={7}, PartID={8}, CoolentTypeName='{9}'", this.GetType().Name, Nr, Rem, Teeth, Metric, MaterialNr, MatClassNr, ToolNr, PartId, CoolentTypeName);
        }

        protected override void FillDataFromWTDataSet(WTDataSet wtds)
        {
            // Metric is loaded first. If it differs from the current flag, the setter converts the
            // fields that still hold old values, and the assignments below then overwrite them
            // with the stored figures; loading it last would convert the freshly read values.
            Metric = wtds.GetFieldValueAsBool("Metric");

            Vc = wtds.GetFieldValueAsFloat("Vc");
            ap = wtds.GetFieldValueAsFloat("ap");
            ae = wtds.GetFieldValueAsFloat("ae");
            // MaskNr is not read from the row, so its current in-memory value decides whether
            // Teeth is forced to 1.
            Teeth = wtds.GetFieldValueAsInt("Teeth");
            DM = wtds.GetFieldValueAsFloat("DM");
            fz = wtds.GetFieldValueAsFloat("fz");
            Time = wtds.GetFieldValueAsFloat("Time");
            P = wtds.GetFieldValueAsFloat("P");
            S = wtds.GetFieldValueAsInt("S");
            F = wtds.GetFieldValueAsFloat("F");
            L = wtds.GetFieldValueAsFloat("L");
            tc = wtds.GetFieldValueAsFloat("tc");
            Rem = wtds.GetFieldValueAsString("Rem");
            // Only MaterialNr goes through the nullable helper, reading the first row of the
            // default table, so a row without material can keep a null key.
            MaterialNr = WTDataProvider.GetFieldValueAsNullableInt(wtds.GetDefaultTable().Rows[0], "MaterialNr");
            MatClassNr = wtds.GetFieldValueAsLong("MatClassNr");
            PartId = wtds.GetFieldValueAsInt("PartId");         // GetFieldValueAsInt isn't nullable !
            ToolNr = wtds.GetFieldValueAsInt("ToolNr");         // GetFieldValueAsInt isn't nullable !

            // A non-zero value loads and caches the matching CoolentType record through the
            // setter.
            CoolentType = wtds.GetFieldValueAsInt("CoolentType");

        }

        public override void FillDataFromWTDataSet(System.Data.DataRow dr)
        {
            Metric = WTDataProvider.GetFieldValueAsBool(dr, "Metric");
            // Unlike the WTDataSet overload, this one also takes Nr from the row, so entities
            // built from list rows get their key here.
            Nr = WTDataProvider.GetFieldValueAsLong(dr, "Nr");

            Vc = WTDataProvider.GetFieldValueAsFloat(dr, "Vc");
            ap = WTDataProvider.GetFieldValueAsFloat(dr, "ap");
            ae = WTDataProvider.GetFieldValueAsFloat(dr, "ae");
            Teeth = WTDataProvider.GetFieldValueAsInt(dr, "Teeth");
            DM = WTDataProvider.GetFieldValueAsFloat(dr, "DM");
            fz = WTDataProvider.GetFieldValueAsFloat(dr, "fz");
            Time = WTDataProvider.GetFieldValueAsFloat(dr, "Time");
            P = WTDataProvider.GetFieldValueAsFloat(dr, "P");
            S = WTDataProvider.GetFieldValueAsInt(dr, "S");
            F = WTDataProvider.GetFieldValueAsFloat(dr, "F");
            L = WTDataProvider.GetFieldValueAsFloat(dr, "L");
            tc = WTDataProvider.GetFieldValueAsFloat(dr, "tc");
            Rem = WTDataProvider.GetFieldValueAsString(dr, "Rem");
            MaterialNr = WTDataProvider.GetFieldValueAsNullableInt(dr, "MaterialNr");
            MatClassNr = WTDataProvider.GetFieldValueAsLong(dr, "MatClassNr");

            PartId = WTDataProvider.GetFieldValueAsInt(dr, "PartId");         // GetFieldValueAsInt isn't nullable !
            ToolNr = WTDataProvider.GetFieldValueAsInt(dr, "ToolNr");         // GetFieldValueAsInt isn't nullable !


            CoolentType = WTDataProvider.GetFieldValueAsInt(dr, "CoolentType");
        }

        #endregion // Construction

        #region API functions

        /// <summary>
        /// Recalculates the figures that depend on the field just edited, named by fieldName; names
        /// not listed, such as ap, ae, Time or P, change nothing.
        /// </summary>
        public void Calc(string fieldName)
        {
            try 
	        {
                 log.Info(string.Format("Changed: {0}", fieldName));
                 // In each case S is computed before F, because Calc_F multiplies by the current
                 // S. Example in IsMetric() mode: Vc 100 and DM 10 give S = 100*1000/(π*10) ≈
                 // 3183; with fz 0.1 and Teeth 4, F = 0.1*4*3183 = 1273.2.
                 switch (fieldName)
                 {
                     case "L":
                         Calc_tc();
                         break;
                     case "DM":
                         Calc_S();
                         Calc_F();
                         break;
                     case "Teeth":
                         Calc_F();
                         break;
                     case "Vc":
                         Calc_S();
                         Calc_F();
                         break;
                     case "fz":
                         Calc_S();
                         Calc_F();
                         break;
                     // The S case is keyed on "SAsSingle", the member the UI binds to, so passing
                     // "S" matches no case.
                     case S_DataMemberName:         //  Property name inside Windows environment
                         Calc_Vc();
                         Calc_fz();
                         break;
                     // Changing F updates only fz; tc, which also depends on F, is recalculated
                     // only when L changes.
                     case "F":
                         Calc_fz();
                         break;
                 }
            }
            catch (Exception exception)
            {
                // Any failure is rethrown as CalculationException, with the original message
                // appended and the original kept as inner exception.
                throw new CalculationException("Calculation failed.\n" + exception.Message, exception);
            } 
        }
        
        #endregion // API functions

        #region Private functions

        /// <summary>
        /// Checks whether re-calculations of pt-data are allowed
        /// </summary>
        /// <returns></returns>
        private bool AreCalculationsAllowed()
        {
            return true;
        }

        private void Calc_tc()
        {
            log.Info("Calculating tc");
            if (F > 0)
            {
                // For example, L 500 and F 1000 give tc 30; an F of 0 or below leaves tc
                // unchanged.
                tc = (L * 60) / F;
            }
            else
            {
                log.Info("              ...skipped (F == 0)");
            }

        }

        /// <summary>
        /// Re-calculates current S value
        /// </summary>
        private void Calc_S()
        {
            log.Info("Calculating S");
            // A DM of 0 or below leaves S as it was instead of dividing by zero.
            if (DM > 0)
            {
                // The division result is rounded to an int by Convert.ToInt32, as in SAsSingle.
                S = Convert.ToInt32((Vc * GetRotationCoeff()) / (Math.PI * DM));
            }
            else
            {
                log.Info("             ...skipped (DM == 0)");
            }
        }

        private void Calc_F()
        {
            log.Info("Calculating F");
            // No guard here: F becomes 0 whenever fz, Teeth or S is 0.
            F = fz * Teeth * S;
        }

        private void Calc_Vc()
        {
            log.Info("Calculating Vc");
            // Inverse of Calc_S: DM 10 and S 3183 in IsMetric() mode give π*10*3183/1000 ≈ 100.0.
            Vc = Convert.ToSingle((Math.PI * DM * S) / GetRotationCoeff());
        }


        private void Calc_fz()
        {
            log.Info("Calculating fz");
            // Divides only when Teeth and S are positive; for example, F 1273.2, Teeth 4 and S
            // 3183 give fz ≈ 0.1.
            if ((Teeth > 0) && (S > 0))
            {
                fz = F / (Teeth * S);
            }
            else
            {
                log.Info("               ...skipped (Teeth or S == 0)");
            }
        }

        #endregion // Private functions

        #region Inch-Metric handling

        /// <summary>
        /// Returns whether metric values are to be shown currently
        /// </summary>
        /// <returns>True, if metric values are to be shown currently</returns>
        public bool IsMetric()
        {
            return !Metric;
        }

        /// <summary>
        /// Converts UI fields between metric and Inch and vice versa.
        /// All corresponding figures will be recalculated.
        /// </summary>
        private void CalcInchMetricValues()
        {
            try
            {

                // The direction comes from IsMetric() after the Metric flag has changed. One
                // branch multiplies lengths and feeds by WTmmPerInch and divides Vc by
                // WTfeetPerMeter, and the other applies the inverse, so two flips restore the
                // values up to float rounding.
                if (IsMetric())
                {
                    // Only ap, ae, DM, F, fz, Vc and L are converted; S, tc, Time and P keep their
                    // values.
                    ap = ap * WTConst.WTmmPerInch;
                    ae = ae * WTConst.WTmmPerInch;
                    DM = DM * WTConst.WTmmPerInch;
                    F = F * WTConst.WTmmPerInch;
                    fz = fz * WTConst.WTmmPerInch;
                    Vc = Vc / WTConst.WTfeetPerMeter;
                    L = L * WTConst.WTmmPerInch;
                }
                else
                {
                    ap = ap / WTConst.WTmmPerInch;
                    ae = ae / WTConst.WTmmPerInch;
                    DM = DM / WTConst.WTmmPerInch;
                    F = F / WTConst.WTmmPerInch;
                    fz = fz / WTConst.WTmmPerInch;
                    Vc = Vc * WTConst.WTfeetPerMeter;
                    L = L / WTConst.WTmmPerInch;
                }
            }
            catch (Exception exception)
            {
                // Logged, then rethrown as CalculationException, which also leaves the Metric
                // setter.
                log.Error("An error while applying Metric/Inch mode has occured", exception);
                throw new CalculationException("An error while applying Metric/Inch mode has occured", exception);
            }
        }

        /// <summary>
        /// Returns the rotation coefficient. It has a distinct value in mm and in inch mode.
        /// </summary>
        private int GetRotationCoeff()
        {
            // Shared by Calc_S and Calc_Vc, so the two stay inverses of each other apart from the
            // integer rounding of S.
            return (IsMetric()) ? 1000 : 12;
        }

        #endregion // Inch-Metric handling

        /// <summary>
        /// Each subclass overrides this to record its number as the active tool (ActiveCutDataNrT)
        /// or part (ActiveCutDataNrP) cut data; calling it on a plain CutData throws.
        /// </summary>
        public virtual void StoreActiveCutDataNrPT()
        {
            throw new NotImplementedException("CutData.StoreActiveCutDataNrPT() must not ever be called");
        }

        public void FillFromCutter(Cutter cutter)
        {
            // Metric is copied first so that any conversion it triggers acts on the old values,
            // which the following lines overwrite; Vc, S and F are neither copied nor recalculated
            // here.
            Metric = cutter.NonMetric;
            DM = cutter.DMC;
            Teeth = cutter.Teeth;
            ap = cutter.ap;
            ae = cutter.ae;
            fz = cutter.fz;
        }

    }

    /// <summary>
    /// Special class for TypeOfCut support - this class is related to CutData table inside DB.
    /// Note: When upgrading a LANRINOR project with earlier version of CutData (these are related to MachToolNrs and/or MachMatNrs),
    /// code upgrade has to be done first, afore any DB upgrade.
    /// </summary>
    /// 
    [DBTable("CutData", KeyName = "Nr")]
    public class CutData10 : CutData
    {
        #region DBFields
        protected int _TypeOfCut;

        [DBFieldInt]
        public int TypeOfCut
        {
            get
            {
                return _TypeOfCut;
            }
            set
            {
                _TypeOfCut = value;
                // There is no zero check as in CoolentType: any new number, 0 included, builds and
                // fills a TypeOfCut.
                if ((_TypeOfCutInstance == null) || (_TypeOfCut != _TypeOfCutInstance.Nr))
                {
                    _TypeOfCutInstance = new TypeOfCut(WTDP, _TypeOfCut);
                    _TypeOfCutInstance.FillData(false);
                }
            }
        }

        private TypeOfCut _TypeOfCutInstance;
        protected TypeOfCut TypeOfCutInstance
        {
            get
            {
                return _TypeOfCutInstance;
            }
        }

        public string TypeOfCutName
        {
            get
            {
                // Empty until a TypeOfCut has been assigned.
                if (TypeOfCutInstance == null)
                {
                    return "";
                }
                else
                {
                    return TypeOfCutInstance.Name;
                }
            }
        }

        #endregion DBFields

        public override void FillDataFromWTDataSet(System.Data.DataRow dr)
        {
            // Base fields are loaded first, then the TypeOfCut column specific to this class.
            base.FillDataFromWTDataSet(dr);

            TypeOfCut = WTDataProvider.GetFieldValueAsInt(dr, "TypeOfCut");
        }

        protected override void FillDataFromWTDataSet(WTDataSet wtds)
        {
            base.FillDataFromWTDataSet(wtds);
            TypeOfCut = wtds.GetFieldValueAsInt("TypeOfCut");
        }
    
        public override string ToString()
        {
            return string.Format("{0} instance: Nr={1}, Rem={2}, Teeth={3}, Metric={4}, MaterialNr={5}, MatClassNr={6}, ToolNr={7}, PartID={8}, CoolentTypeName='{9}', TypeOfCutName='{10}'", this.GetType().Name, Nr, Rem, Teeth, Metric, MaterialNr, MatClassNr, ToolNr, PartId, CoolentTypeName, TypeOfCutName);
        }
        #region Construction
        public CutData10()
            : base()
        {
        }
        public CutData10(WTDataProvider wtdp)
            : base(wtdp)
        {
        }

        public CutData10(WTDataProvider wtdp, long nr)
            : base(wtdp, nr)
        {
        }
        #endregion
        #region API functions

        /// <summary>
        /// Records this entry as the active tool cut data; PartCutData10 overrides it to use the
        /// part slot instead.
        /// </summary>
        public override void StoreActiveCutDataNrPT()
        {
            TempSettings.GetInstance().ActiveCutDataNrT = NrAsInt;
        }

        #endregion API functions

    }


    /// <summary>
    /// Special class for TypeOfCut support - this class is related to CutData table inside DB
    /// Note: When upgrading a LANRINOR project with earlier version of the CutData table (these are related to MachToolNrs)
    /// code upgrade has to be done first, afore any DB upgrade.
    /// </summary>
    /// 
    public class PartCutData : CutData
    {
        #region Construction
        public PartCutData(WTDataProvider wtdp) :
            base(wtdp)
        {
        }

        public PartCutData(WTDataProvider wtdp, long nr) :
            base(wtdp, nr)
        {
        }
        #endregion

        #region API functions

        /// <summary>
        /// Part variant: writes the part slot, unlike ToolCutData.
        /// </summary>
        public override void StoreActiveCutDataNrPT()
        {
            TempSettings.GetInstance().ActiveCutDataNrP = NrAsInt;
        }

        #endregion API functions
    }

    /// <summary>
    /// Special class for TypeOfCut support - this class is related to CutData table inside DB
    /// Note: When upgrading a LANRINOR project with earlier version of the CutData table (these are related to MachToolNrs)
    /// code upgrade has to be done first, afore any DB upgrade.
    /// </summary>
    /// 
    public class PartCutData10 : CutData10
    {
        #region Construction
        public PartCutData10(WTDataProvider wtdp) :
            base(wtdp)
        {
        }

        public PartCutData10(WTDataProvider wtdp, long nr) :
            base(wtdp, nr)
        {
        }
        #endregion

        #region API functions

        /// <summary>
        /// Replaces the tool slot used by CutData10 with the part slot.
        /// </summary>
        public override void StoreActiveCutDataNrPT()
        {
            TempSettings.GetInstance().ActiveCutDataNrP = NrAsInt;
        }

        #endregion API functions
    }

    /// <summary>
    /// Keeps a parent's CutData entries in memory and in the CutData table together; each DB method
    /// changes both.
    /// </summary>
    public class CutDataList : ForeignEntitiesList<CutData>
    {

        /// <summary>
        /// The long id is narrowed with Convert.ToInt32, which throws OverflowException for values
        /// outside the int range.
        /// </summary>
        public CutDataList(WTDataProvider wtdp, long toolPartId) :
            base(wtdp, Convert.ToInt32(toolPartId))
        {

        }

        public override void DBAdd(CutData cutData)
        {
            // The item is added to the list before the insert, so if DBInsert throws, the item
            // remains in the list.
            Add(cutData);
            cutData.DBInsert();
        }

        public override void DBRemove(CutData cutData)
        {
            // The row is deleted first, so if DBDelete throws, the item stays in the list.
            cutData.DBDelete();
            Remove(cutData);
        }

        public override void DBRemoveAll()
        {
            Clear();
            // One statement deletes every row whose key column, named by GetItemKeyName(), equals
            // ParentId; the same name serves as the parameter name.
            WTDP.ExecuteNonQuery(
              "DELETE * FROM CutData WHERE " + GetItemKeyName() + "=?;", new string[] { GetItemKeyName() }, new object[] { ParentId });
        }
    }

    public class ToolCutData: CutData
    {
        public ToolCutData(WTDataProvider wtdp) :
            base(wtdp)
        {
        }

        public ToolCutData(WTDataProvider wtdp, long nr) :
            base(wtdp, nr)
        {
        }


#region API functions

        public override void StoreActiveCutDataNrPT()
        {
            TempSettings.GetInstance().ActiveCutDataNrT = NrAsInt;
        }

#endregion API functions

    }

    public class ToolCutData10 : CutData10
    {
        #region Construction
        public ToolCutData10(WTDataProvider wtdp) :
            base(wtdp)
        {
        }

        public ToolCutData10(WTDataProvider wtdp, long nr) :
            base(wtdp, nr)
        {
        }
        #endregion

        #region API functions

        public override void StoreActiveCutDataNrPT()
        {
            TempSettings.GetInstance().ActiveCutDataNrT = NrAsInt;
        }

        #endregion API functions
    }

    /// <summary>
    /// Wraps failures from Calc and CalcInchMetricValues, so callers of Calc and of the Metric
    /// setter can catch this one type.
    /// </summary>
    public class CalculationException : Exception
    {
        public CalculationException() : base("Calculation failed")
        {
        }

        public CalculationException(string message) : base (message)
        {
        }

        public CalculationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
