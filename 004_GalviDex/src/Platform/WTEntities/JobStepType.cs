/*
 * Defines the rows of the JobSteps table that belong to a job master, the step sequence allowed
 * for each job type, and a list of a master's steps. The base step type is looked up by master id
 * and step number rather than by its key. The derived type adds pre- and post-command settings and
 * static helpers. Those helpers walk fixed, ordered step lists to find the next step, check a
 * transition, or detect the last step. The list class loads and deletes all steps of one master by
 * ParentId.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("JobSteps", "ID")]
    [DBMetaDescriptor(typeof(JobStepTypeMetaDescriptor))]
    [ComVisible(false)]
    public class SimplestJobStepType : WTEntity
    {
        /// <summary>
        /// Replaces the default select so a step is found by the pair (JobMasterId, JobStep) and
        /// ordered by key, while deletes still go by Id.
        /// </summary>
        private class JobStepTypeMetaDescriptor : WTDataBoundMetaDescriptor
        {
            public JobStepTypeMetaDescriptor(WTDataProvider wtdp) : base(wtdp) { }

            public override string GetSelectQuery()
            {
                return string.Format("SELECT {0} FROM {1} WHERE ((JobMasterId=@JobMasterId) AND (JobStep=@JobStep)) ORDER BY {2};", GetFieldsAsString(), TableName, KeyName);
            }
            protected internal override string[] GetSelectParamNames()
            {
                return GetFieldsAsArray("JobMasterId, JobStep");
            }
            protected internal override string[] GetDeleteParamNames()
            {
                return GetFieldsAsArray("Id");
            }
        }

        [DBFieldLong(Autonumber = true)]
        public long ID
        {
            get { return Nr; }
            set { Nr = value; }
        }

        private int _JobMasterId;
        [DBFieldInt]
        public int JobMasterId
        {
            get { return _JobMasterId; }
            set { _JobMasterId = value; }
        }

        private int _JobStep;
        [DBFieldInt]
        public int JobStep
        {
            get { return _JobStep; }
            set { _JobStep = value; }
        }

        public SimplestJobStepType() : base() { }
        protected SimplestJobStepType(WTDataProvider _wtdp, long _activeNr = 0) : base(_wtdp, _activeNr) { }
        /// <summary>
        /// Builds a lookup for one step of one master, with key 0 until the row is read.
        /// </summary>
        public SimplestJobStepType(WTDataProvider _wtdp, int jobMasterId, int jobStep) : base(_wtdp, 0)
        {
            JobMasterId = jobMasterId;
            JobStep = jobStep;
        }
        /// <summary>
        /// Binds the current JobMasterId and JobStep values to the two parameters named in the
        /// custom select query.
        /// </summary>
        protected override void AssignValuesToSelectParameters()
        {
            AssignValueToCommandParameter(SelectCommand, "JobMasterId");
            AssignValueToCommandParameter(SelectCommand, "JobStep");
        }

        /// <summary>
        /// Step number padded to two digits, e.g. 5 gives "05" and 80 gives "80".
        /// </summary>
        public string JobStepStr => JobStep.ToString("00");

        public override string ToString()
        {
            return String.Format("{0} instance: Id={1}, JobMasterID='{2}', JobStep='{3}'...", GetType().Name, ID, JobMasterId, JobStep);
        }
    }

    [DBTable("JobSteps", "ID")]
    [ComVisible(false)]
    public class JobStepType : SimplestJobStepType
    {
        private bool _AutoNext;
        [DBFieldBool(DefaultValue = false)]
        public bool AutoNext
        {
            get { return _AutoNext; }
            set { _AutoNext = value; }
        }

        private string _PreCmd;
        [DBFieldString]
        public string PreCmd
        {
            get { return _PreCmd; }
            set { _PreCmd = value; }
        }

        private string _PreParam;
        [DBFieldString]
        public string PreParam
        {
            get { return _PreParam; }
            set { _PreParam = value; }
        }

        private bool _PreHalt;
        [DBFieldBool(DefaultValue = true)]
        public bool PreHalt
        {
            get { return _PreHalt; }
            set { _PreHalt = value; }
        }

        private bool _PreHidden;
        [DBFieldBool(DefaultValue = false)]
        public bool PreHidden
        {
            get { return _PreHidden; }
            set { _PreHidden = value; }
        }

        private string _PostCmd;
        [DBFieldString]
        public string PostCmd
        {
            get { return _PostCmd; }
            set { _PostCmd = value; }
        }

        private string _PostParam;
        [DBFieldString]
        public string PostParam
        {
            get { return _PostParam; }
            set { _PostParam = value; }
        }

        private bool _PostErr;
        [DBFieldBool(DefaultValue = true)]
        public bool PostErr
        {
            get { return _PostErr; }
            set { _PostErr = value; }
        }

        private bool _PostHidden;
        [DBFieldBool(DefaultValue = false)]
        public bool PostHidden
        {
            get { return _PostHidden; }
            set { _PostHidden = value; }
        }

        /// <summary>
        /// Ordered step values allowed for each job type; the helpers below depend on this
        /// ascending order.
        /// </summary>
        private static readonly Dictionary<JTNr, List<int>> JobStepLists = InitializeJobStepLists();

        private static Dictionary<JTNr, List<int>> InitializeJobStepLists()
        {
            // Initial capacity is the number of JTNr names; only the four types added below have
            // entries.
            Dictionary<JTNr, List<int>> jobStepLists = new Dictionary<JTNr, List<int>>(Enum.GetNames(typeof(JTNr)).Length);
            jobStepLists.Add(JTNr.easy,    new List<int>(new int[] { 0, 10, 50, 60, 80 }));
            jobStepLists.Add(JTNr.brutto,  new List<int>(new int[] { 0, 10, 30, 40, 50, 60, 70, 80 }));
            jobStepLists.Add(JTNr.netto,   new List<int>(new int[] { 0, 10, 30, 40, 50, 60, 70, 80 }));
            jobStepLists.Add(JTNr.full,    new List<int>(new int[] { 0, 10, 20, 30, 40, 50, 60, 70, 80 }));

            return jobStepLists;
        }

        /// <summary>
        /// Every step value across all job types, in order.
        /// </summary>
        public static readonly List<int> AllJobStepsList = new List<int>(new int[] { 0, 10, 20, 30, 40, 50, 60, 70, 80 });

        public JobStepType() : base() { }
        public JobStepType(WTDataProvider _wtdp) : base(_wtdp) { }
        public JobStepType(WTDataProvider _wtdp, long _activeNr) : base(_wtdp, _activeNr) { }
        public JobStepType(WTDataProvider _wtdp, int jobMasterId, int jobStep) : base(_wtdp, 0)
        {
            JobMasterId = jobMasterId;
            JobStep = jobStep;
        }

        public override string ToString()
        {
            return String.Format("{0} instance: Id={1}, JobMasterID='{2}', JobStep='{3}'", GetType().Name, ID, JobMasterId, JobStep);
        }

        /// <summary>
        /// Returns the step that follows step for the job type, or -1 when step is last or not
        /// listed; e.g. easy with 10 gives 50, with 80 gives -1, and with 20 gives -1 because 20 is
        /// not in the easy list.
        /// </summary>
        public static int GetNextStep(int forJobType, int step)
        {
            IList jobStepsList = GetList(forJobType);
            if ((jobStepsList.IndexOf(step) != (jobStepsList.Count - 1)) && jobStepsList.Contains(step))
                return (int)jobStepsList[jobStepsList.IndexOf(step) + 1];
            else
                return -1;
        }

        /// <summary>
        /// Any int that is not a defined JTNr falls back to the easy list, so unknown types never
        /// throw here.
        /// </summary>
        public static IList GetList(int forJobType)
        {
            JTNr jType = JTNr.easy;

            if (Enum.IsDefined(typeof(JTNr), forJobType))
                jType = (JTNr)forJobType;
            return JobStepLists[jType];
        }

        /// <summary>
        /// True only for the immediate successor: for easy, 10 to 50 is legal, while 10 to 60 and
        /// 80 to anything are not.
        /// </summary>
        public static bool IsLegal(int forJobType, int step, int nextStep)
        {
            if (!GetList(forJobType).Contains(nextStep))
                return false;
            if (nextStep == GetNextStep(forJobType, step))
                return true;
            else
                return false;
        }

        /// <summary>
        /// For easy, 80 sits at index 4 and 4 + 1 equals the count of 5, so the result is true; a
        /// step not in the list gives 0 and is false.
        /// </summary>
        public static bool IsLastStep(int forJobType, int step)
        {
            IList jobStepsList = GetList(forJobType);
            return jobStepsList.IndexOf(step) + 1 == jobStepsList.Count;
        }
    }

    /// <summary>
    /// Steps of one job master, with the master id held as ParentId.
    /// </summary>
    [ComVisible(false)]
    public class SimplestJobStepsList : ForeignEntitiesList<SimplestJobStepType>
    {
        /// <summary>
        /// The master id is narrowed to int with an unchecked cast, so values above int range wrap.
        /// </summary>
        public SimplestJobStepsList(WTDataProvider wtdp = null, long JobMasterId = 0) : base(wtdp, (int)JobMasterId) { }

        /// <summary>
        /// ParentId is written straight into the SQL text, and all columns are selected.
        /// </summary>
        protected override string GetQuery() { return String.Format("SELECT * FROM {0} WHERE (JobMasterId={1});", ItemTableName, ParentId); }

        /// <summary>
        /// Clears the in-memory items first, then deletes the job steps whose JobMasterId is
        /// ParentId.
        /// </summary>
        public override void DBRemoveAll()
        {
            Clear();
            // The delete is parameterised and removes every step row of the master, including rows
            // that were never loaded into the list.
            WTDP.ExecuteNonQuery("DELETE FROM JobSteps WHERE JobMasterId=@JobMasterId;", new string[] { "JobMasterId" }, new object[] { ParentId }); //delete entries in Jobsteps table
        }

        /// <summary>
        /// Matches on the step number, not the row ID, and returns the first match or null.
        /// </summary>
        public SimplestJobStepType GetJobStepByJSId(int jobStepId)
        {
            foreach (SimplestJobStepType jobStep in this)
                if (jobStep.JobStep == jobStepId)
                    return jobStep;
            return null;
        }
    }
}
