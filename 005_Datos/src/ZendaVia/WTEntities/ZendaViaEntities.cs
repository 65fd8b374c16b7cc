/*
 * Maps NC ports to the NCPorts table keyed by Nr and loads them per workstation, machine and
 * object type. Each stored property is tied to a column by an attribute, and its setter raises a
 * property-changed notification only when the new value differs from the held one. CommHandling is
 * an enum view over a short column. A static check tells whether a workstation has any port, and
 * NCPortsByWksMachineObjectType builds its select from an item's field metadata and the three
 * parent keys it was given.
 */
using System.Windows.Forms;

using Datos.WTNT.Util;
using Datos.WTNT.Controls;

namespace Datos.ZendaVia.WTEntities
{
    [DBTable("NCPorts", KeyName = "Nr")]
    public class NCPort : WTEntity
    {
        /// <summary>
        /// Each setter compares with the held value and raises OnPropertyChanged with the property
        /// name only on a change, so assigning the same value again is silent.
        /// </summary>
        private int _WorkstationId; [DBFieldInt] public int WorkstationId { get { return _WorkstationId; } set { if (value != _WorkstationId) { _WorkstationId = value; OnPropertyChanged("WorkstationId"); } } }
        private int _NCMachineNr; [DBFieldInt] public int NCMachineNr { get { return _NCMachineNr; } set { if (value != _NCMachineNr) { _NCMachineNr = value; OnPropertyChanged("NCMachineNr"); } } }
        private int _NCObjectTypeNr; [DBFieldInt] public int NCObjectTypeNr { get { return _NCObjectTypeNr; } set { if (value != _NCObjectTypeNr) { _NCObjectTypeNr = value; OnPropertyChanged("NCObjectTypeNr"); } } }
        private string _Caption; [DBFieldString] public string Caption { get { return _Caption; } set { if (value != _Caption) { _Caption = value; OnPropertyChanged("Caption"); } } }
        private string _Descript; [DBFieldString] public string Descript { get { return _Descript; } set { if (value != _Descript) { _Descript = value; OnPropertyChanged("Descript"); } } }
        /// <summary>
        /// Arrays compare by reference: a new array with equal bytes still raises a change, while
        /// changing bytes inside the held array does not.
        /// </summary>
        private byte[] _CommSettings; [DBFieldBLOB] public byte[] CommSettings { get { return _CommSettings; } set { if (value != _CommSettings) { _CommSettings = value; OnPropertyChanged("CommSettings"); } } }
        /// <summary>
        /// Mapped to the CommHandling column as a short.
        /// </summary>
        private short _CommHandlingAsShort; [DBFieldShort(DBFieldName = "CommHandling")] public short CommHandlingAsShort { get { return _CommHandlingAsShort; } set { if (value != _CommHandlingAsShort) { _CommHandlingAsShort = value; OnPropertyChanged("CommHandlingAsShort"); } } }
        /// <summary>
        /// Sets through CommHandlingAsShort, so the change is announced as "CommHandlingAsShort",
        /// not "CommHandling".
        /// </summary>
        public COMM_HANDLING CommHandling { get { return (COMM_HANDLING)CommHandlingAsShort; } set { CommHandlingAsShort = (short)value; } }
        private bool _UseCmdLineIn; [DBFieldBool] public bool UseCmdLineIn { get { return _UseCmdLineIn; } set { if (value != _UseCmdLineIn) { _UseCmdLineIn = value; OnPropertyChanged("UseCmdLineIn"); } } }
        private bool _UseCmdLineOut; [DBFieldBool] public bool UseCmdLineOut { get { return _UseCmdLineOut; } set { if (value != _UseCmdLineOut) { _UseCmdLineOut = value; OnPropertyChanged("UseCmdLineOut"); } } }
        private string _CommandExeIn; [DBFieldString] public string CommandExeIn { get { return _CommandExeIn; } set { if (value != _CommandExeIn) { _CommandExeIn = value; OnPropertyChanged("CommandExeIn"); } } }
        private string _CommandParamsIn; [DBFieldString] public string CommandParamsIn { get { return _CommandParamsIn; } set { if (value != _CommandParamsIn) { _CommandParamsIn = value; OnPropertyChanged("CommandParamsIn"); } } }
        private string _CommandExeOut; [DBFieldString] public string CommandExeOut { get { return _CommandExeOut; } set { if (value != _CommandExeOut) { _CommandExeOut = value; OnPropertyChanged("CommandExeOut"); } } }
        private string _CommandParamsOut; [DBFieldString] public string CommandParamsOut { get { return _CommandParamsOut; } set { if (value != _CommandParamsOut) { _CommandParamsOut = value; OnPropertyChanged("CommandParamsOut"); } } }
        public NCPort(WTDataProvider _wtdp, long activeNr)
			: base(_wtdp, activeNr)
        {
        }

        public NCPort()
        {
        }

        public static bool HasPortsForWorkstation(object intWorkstationId)
        {
            // Asks for at most one row and returns true when one is found.
            return WTDataBound.GetWTDataProvider().OpenDataTable("SELECT TOP 1 Nr FROM NCPorts WHERE WorkstationId = {0}", intWorkstationId).Rows.Count > 0;
        }
    }
    public class NCPortsByWksMachineObjectType : Foreign3XEntitiesList<NCPort>
    {
        public NCPortsByWksMachineObjectType(WTDataProvider wtdp, int WorkstationId, int NCMachineNr, int NCObjectTypeNr)
            : base(wtdp, WorkstationId, NCMachineNr, NCObjectTypeNr)
        {
        }

        /// <summary>
        /// Only forwards to the base loader.
        /// </summary>
        public override void Load(int WorkstationId, int NCMachineNr, int NCObjectTypeNr)
        {
            base.Load(WorkstationId, NCMachineNr, NCObjectTypeNr);
        }

        protected override string GetQuery()
        {
            var item = GetItemInstance();
            // The field list and table name come from a fresh item's metadata; ParentId, ParentId2
            // and ParentId3 fill the WorkstationId, NCMachineNr and NCObjectTypeNr filters in that
            // order.
            return
                string.Format("SELECT Nr, {0} FROM {1} WHERE WorkstationId = {2} AND NCMachineNr = {3} AND NCObjectTypeNr = {4}",
                    item.DBMeta.GetFieldsAsString(),
                    item.TableName,
                    ParentId, ParentId2, ParentId3);
        }
    }
}
