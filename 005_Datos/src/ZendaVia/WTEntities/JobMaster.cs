/*
 * Maps one row of the JobMaster table, keyed by an auto-numbered ID, together with its list of job
 * steps. ID is only another name for the base Nr, and its setter passes the new value to the step
 * list as ParentId. Only the constructor that takes a provider creates JobSteps. The steps are
 * loaded after the master's own fields are filled, and they are removed before the master row is
 * deleted.
 */
using System;
using System.Linq;


using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    [DBTable("JobMaster", KeyName = "ID")]
    public class JobMaster : WTEntity
    {
        #region Fields

        private String _Name;
        private JTNr _JobType;
        private String _ToolListReport;
        private String _ToolListPrinter;
        private Boolean _UseDefaultPrinter;
        private Boolean _Preset;
        private Boolean _DelPresetFile;
        private String _UnloadReport;
        private Boolean _AutoUnload;


        /// <summary>
        /// Created only by the provider constructor, with the master's key as parent.
        /// FillDataFromWTDataSet, DBDelete and ToString all dereference it.
        /// </summary>
        public SimplestJobStepsList JobSteps;

        #endregion


        #region Props


        /// <summary>
        /// Reads and writes the base Nr. When JobSteps exists, the setter also sets its ParentId,
        /// and Convert.ToInt32 throws OverflowException for keys above Int32.MaxValue.
        /// </summary>
        [DBFieldLong(Autonumber = true)]
        public long ID
        {
            get
            {
                return this.Nr;
            }
            set
            {
                this.Nr = value; 
                if (this.JobSteps != null)
                    this.JobSteps.ParentId = Convert.ToInt32(value);
            }
        }

        [DBFieldString]
        public String Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// The enum is stored as an int column with JTNr.easy as its default.
        /// </summary>
        [DBFieldInt(DefaultValue = JTNr.easy)]
        public JTNr JobType
        {
            get { return _JobType; }
            set { _JobType = value; }
        }

        [DBFieldString]
        public String ToolListReport
        {
            get { return _ToolListReport; }
            set { _ToolListReport = value; }
        }

        [DBFieldString]
        public String ToolListPrinter
        {
            get { return _ToolListPrinter; }
            set { _ToolListPrinter = value; }
        }

        [DBFieldBool(DefaultValue = true)]
        public Boolean UseDefaultPrinter
        {
            get { return _UseDefaultPrinter; }
            set { _UseDefaultPrinter = value; }
        }

        [DBFieldBool(DefaultValue = false)]
        public Boolean Preset
        {
            get { return _Preset; }
            set { _Preset = value; }
        }

        [DBFieldBool(DefaultValue = false)]
        public Boolean DelPresetFile
        {
            get { return _DelPresetFile; }
            set { _DelPresetFile = value; }
        }

        [DBFieldString]
        public String UnloadReport
        {
            get { return _UnloadReport; }
            set { _UnloadReport = value; }
        }


        [DBFieldBool(DefaultValue = true)]
        public Boolean AutoUnload
        {
            get { return _AutoUnload; }
            set { _AutoUnload = value; }
        }

        #endregion


        #region Constructors

        /// <summary>
        /// Leaves JobSteps null, so only the simple property accessors and the ID setter, which
        /// checks for null, are usable on such an instance.
        /// </summary>
        public JobMaster()
        { }

        public JobMaster(WTDataProvider _wtdp, long _activeNr)
            : base(_wtdp, _activeNr)
        {
            JobSteps = new SimplestJobStepsList(WTDP, _activeNr);
        }

        protected override void FillDataFromWTDataSet(WTDataSet wtds)
        {
            base.FillDataFromWTDataSet(wtds);
            // The steps are loaded after the base fill, so the master's own columns are already
            // set when Load runs.
            JobSteps.Load();
        }

        #endregion


        #region DB-methods

        public override int DBDelete()
        {
            // The child steps are removed before the master row is deleted. Only the base delete's
            // result is returned.
            JobSteps.DBRemoveAll();

            return base.DBDelete();
        }

        #endregion


        #region Other

        public override string ToString()
        {
            // Reports only the number of steps, from JobSteps.Count, not their contents.
            return String.Format("{0} instance: Id={1}, Name='{2}', JobType={3}, Preset={4}, JobSteps=array[{5}] of JobStepsType...", GetType().Name, ID, Name, JobType, Preset, JobSteps.Count);
        }

        #endregion

    }



}
