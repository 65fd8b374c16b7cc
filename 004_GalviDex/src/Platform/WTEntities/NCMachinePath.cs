using System;
using System.Data;
using System.Globalization;
using System.Runtime.InteropServices;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// Description of NCMachinePaths.
    /// </summary>
    [DBTable("NCMachinePath", "ID", KeyName = "Nr")]
    [ComVisible(false)] 
    public class NCMachinePath : WTEntity
    {
        /// <summary>
        /// ID of NCMachine.
        /// </summary>
        [DBFieldInt]
        public int NCMachineNr { get; set; }
        /// <summary>
        /// ID of NCObjectType.
        /// </summary>
        [DBFieldInt]
        public int NCObjectTypeNr { get; set; }
        /// <summary>
        /// Path where individual NC files are stored.
        /// </summary>
        private string _FilePath;
        /// <summary>
        /// This attribute belongs to FilePath. The summary above it describes the backing field.
        /// </summary>
        [DBFieldString(DefaultValue=null)]
        public string FilePath
        {
            get
            {
                return _FilePath;
            }
            set
            {
                // PropertyChanged is raised only when the value changes, as in the other setters.
                if (value != _FilePath) {
                    _FilePath = value;
                    OnPropertyChanged("FilePath");
                }
            }
        }
        /// <summary>
        /// Path where the group NC file is stored.
        /// </summary>
        private string _FilePathGroup;
        [DBFieldString(DefaultValue=null)]
        public string FilePathGroup
        {
            get
            {
                return _FilePathGroup;
            }
            set
            {
                if (value != _FilePathGroup) {
                    _FilePathGroup = value;
                    OnPropertyChanged("FilePathGroup");
                }
            }
        }
        /// <summary>
        /// Name of the file ID for the NC template.
        /// </summary>
        private string _TemplateName;
        [DBFieldString(DefaultValue=null)]
        public string TemplateName
        {
            get
            {
                return _TemplateName;
            }
            set
            {
                if (value != _TemplateName) {
                    _TemplateName = value;
                    OnPropertyChanged("TemplateName");
                }
            }
        }

        /// <summary>
        /// Standard constructor for a new entity.
        /// </summary>
        public NCMachinePath()
            :base(null, 0)
        {            
        }

        /// <summary>
        /// Standard constructor for an existing entity.
        /// </summary>
        /// <param name="_wtdp">A WTDataProvider object.</param>
        /// <param name="mpID">ID of the entity to create.</param>
        public NCMachinePath(WTDataProvider _wtdp, int mpID)
            : base(_wtdp, 0)
        {
            // The base is built with 0 and Nr is set afterwards, as in NCMachine.
            this.Nr = mpID; 
        }

        /// <summary>
        /// Gets the paths of a machine which are set for a certain objecttype.
        /// </summary>
        /// <param name="wtdp">WTDataprovider instance.</param>
        /// <param name="NCMachineNr"> the machine.</param>
        /// <param name="NCObjectTypeNr"> the objecttype</param>
        /// <returns>The matching NCMachinePath, or null if there is none.</returns>
        public static NCMachinePath GetMachinePathByMachineAndObjectType(WTDataProvider wtdp, object NCMachineNr, object NCObjectTypeNr)
        {
            // Accepts any boxed number or numeric string. A null becomes 0, and text that is not a
            // number throws. The invariant culture keeps parsing independent of the user's locale.
            long machineNr = Convert.ToInt64(NCMachineNr, CultureInfo.InvariantCulture);
            long objectTypeNr = Convert.ToInt64(NCObjectTypeNr, CultureInfo.InvariantCulture);
            // Both values are longs formatted invariantly, so only digits and a sign reach the SQL
            // text.
            using (var dataSet = wtdp.OpenDataset(string.Format(CultureInfo.InvariantCulture, "SELECT Nr FROM NCMachinePath WHERE NCMachineNr={0} AND NCObjectTypeNr={1}", machineNr, objectTypeNr)))
            {
                // If no path is set for this machine and object type, the result is null rather
                // than a new entity.
                if (dataSet.IsEmpty()) 
                { 
                    return null;
                }

                // Only one Nr is read. Any further rows for the same pair are ignored.
                var result = new NCMachinePath(wtdp, dataSet.GetFieldValue<int>("Nr"));
                // The constructor only sets Nr. The columns are loaded here, before the entity is
                // returned.
                result.FillData(true);
                return result;
            }
        }
    }

    /// <summary>
    /// This collection is used as a list of all NC machine paths to allow queries for all NC machine paths.
    /// </summary>
    [ComVisible(false)]
    public class NCMachinePathsAll : EntitiesList<NCMachinePath>
    {
        public NCMachinePathsAll(WTDataProvider wtdp) : base(wtdp) { }
    }
}
