using System.Data;
using System.Data.OleDb;

namespace Datos.WTNT.Util
{
    /// <summary>
    /// Class: provides some field properties
    /// </summary>
    public class FieldProperties
    {
        private OleDbCommand _cmd;
        private DataRow _fieldSchema;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="wtdp">an WTDataProvider object</param>
        /// <param name="TableName">The tablename of the searched field</param>
        /// <param name="FieldName">The fieldname of the searched field</param>
        public FieldProperties(WTDataProvider wtdp, string TableName, string FieldName)
        {
            _cmd = new OleDbCommand();
            _cmd.Connection = wtdp.WTConnection;
            _cmd.CommandText = "SELECT " + FieldName + " FROM " + TableName;
            // KeyInfo makes the schema table carry column sizes and key details. Row 0 is the
            // first selected column, so FieldName should name exactly one field. The reader is
            // closed and the command released once the schema row is read, so the shared connection is free again.
            using (_cmd)
            using (OleDbDataReader reader = _cmd.ExecuteReader(CommandBehavior.KeyInfo))
            {
                _fieldSchema = reader.GetSchemaTable().Rows[0];
            }
        } //ctor


        /// <summary>
        /// read only property: returns the name of the field
        /// </summary>
        public string ColumnName
        {
            get { return (string)_fieldSchema["ColumnName"]; }
        }

        /// <summary>
        /// read only property: returns the size of the datasources field
        /// </summary>
        public int ColumnSize
        {
            // ColumnSize is the maximum length for text fields; for fixed-size types the provider
            // reports its own width.
            get { return (int)_fieldSchema["ColumnSize"]; }
        }
    } //class        
} //namespace
