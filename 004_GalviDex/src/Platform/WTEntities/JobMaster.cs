/*
 * Maps a row of the JobMaster table to a job-type configuration: report and printer names, flags
 * for preset and unload handling, and a warning threshold. The entity owns a list of its job
 * steps, which is keyed by the master's ID. Setting ID passes the new value on to the step list.
 * Loading the master also loads its steps, and deleting it removes the steps first. When built
 * with the parameterless constructor, JobSteps stays null, so the load and delete paths need the
 * provider constructor.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("JobMaster", "ID")]
    [ComVisible(false)]
    public class JobMaster : WTEntity,ITempSettingBound
    {
        /// <summary>
        /// ID is an alias for the base Nr and is generated by the database on insert.
        /// </summary>
        [DBFieldLong(Autonumber = true)]
        public long ID
        {
            get { return Nr; }
            set
            {
                Nr = value;
                // Keeps the step list pointing at this master, so a new ID assigned after insert
                // also applies to later step loads and deletes; Convert.ToInt32 overflows above
                // int range.
                if (JobSteps != null)
                    JobSteps.ParentId = Convert.ToInt32(value);
            }
        }
        private string _Name;
        [DBFieldString]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private JTNr _JobType;
        [DBFieldInt(DefaultValue = JTNr.easy)]
        public JTNr JobType
        {
            get { return _JobType; }
            set { _JobType = value; }
        }

        private string _ToolListReport;
        [DBFieldString]
        public string ToolListReport
        {
            get { return _ToolListReport; }
            set { _ToolListReport = value; }
        }

        private string _ToolListPrinter;
        [DBFieldString]
        public string ToolListPrinter
        {
            get { return _ToolListPrinter; }
            set { _ToolListPrinter = value; }
        }

        private bool _UseDefaultPrinter;
        [DBFieldBool(DefaultValue = true)]
        public bool UseDefaultPrinter
        {
            get { return _UseDefaultPrinter; }
            set { _UseDefaultPrinter = value; }
        }

        private bool _Preset;
        [DBFieldBool(DefaultValue = false)]
        public bool Preset
        {
            get { return _Preset; }
            set { _Preset = value; }
        }

        private bool _DelPresetFile;
        [DBFieldBool(DefaultValue = false)]
        public bool DelPresetFile
        {
            get { return _DelPresetFile; }
            set { _DelPresetFile = value; }
        }

        private string _UnloadReport;
        [DBFieldString]
        public string UnloadReport
        {
            get { return _UnloadReport; }
            set { _UnloadReport = value; }
        }

        private bool _AutoUnload;
        [DBFieldBool(DefaultValue = true)]
        public bool AutoUnload
        {
            get { return _AutoUnload; }
            set { _AutoUnload = value; }
        }

        private float _WarningThreshold;
        [DBFieldFloat]
        public float WarningThreshold
        {
            get { return _WarningThreshold; }
            set { SetField(ref _WarningThreshold, value, "WarningThreshold"); }
        }
        /// <summary>
        /// Text form of WarningThreshold as a whole percentage in the current culture, e.g. 0.25
        /// shows as "25 %" or "25%" depending on the culture.
        /// </summary>
        public string WarningThresholdString
        {
            get { return WarningThreshold.ToString("P0", CultureInfo.CurrentCulture); }
            set
            {
                // Input that cannot be parsed is ignored silently and leaves the previous
                // threshold.
                if (WTPercentValueFormatter.TryParse(value, out float result))
                    WarningThreshold = result;
            }
        }

        private bool _UnrestrictedNetListEdit;
        [DBFieldBool(DefaultValue = false)]
        public bool UnrestrictedNetListEdit
        {
            get { return _UnrestrictedNetListEdit; }
            set { _UnrestrictedNetListEdit = value; }
        }

        /// <summary>
        /// Steps whose JobMasterId equals this master's ID; created only by the provider
        /// constructor.
        /// </summary>
        public SimplestJobStepsList JobSteps;
        
        public JobMaster() : base() { }
        public JobMaster(WTDataProvider _wtdp, long _activeNr)  : base(_wtdp, _activeNr)
        {
            JobSteps = new SimplestJobStepsList(WTDP, _activeNr);
        }

        /// <summary>
        /// The steps are loaded after the base fill so that the list queries with the ID read from
        /// the row.
        /// </summary>
        public override void FillDataFromSource(System.Data.DataRow dr)
        {
            base.FillDataFromSource(dr);
            JobSteps.Load();
        }

        /// <summary>
        /// The step rows are deleted before the master row so no steps are left pointing at a
        /// missing master.
        /// </summary>
        public override int DBDelete()
        {
            JobSteps.DBRemoveAll(); //delete entries in Jobsteps table
            return base.DBDelete();
        }

        public override string ToString()
        {
            return String.Format("{0} instance: Id={1}, Name='{2}', JobType={3}, Preset={4}, JobSteps=array[{5}] of JobStepsType...", GetType().Name, ID, Name, JobType, Preset, JobSteps.Count);
        }

        /// <summary>
        /// Key under which the active job master's id is stored through ITempSettingBound.
        /// </summary>
        public string SettingName() { return "ActiveJobMasterId"; }
    }
}
