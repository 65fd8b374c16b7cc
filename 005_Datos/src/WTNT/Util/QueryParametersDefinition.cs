/*
 * Holds one named OLE DB query parameter with its bound column, type, length, value and required
 * flag; chained constructors each add one more setting on top of the previous one.
 */
using System;
using System.Data.OleDb;

namespace Datos.WTNT.Util {

	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public class QueryParametersDefinition {
		public string Name;
		public string ColumnName;
		public OleDbType Type;
		public object Value;
		public int Length;		
		public bool Required;

		/// <summary>
		/// Column name defaults to the parameter name and Required starts false, while Type and
		/// Length keep their default values here.
		/// </summary>
		public QueryParametersDefinition(string name, object value) {
			this.Name = name;
			this.ColumnName = name;
			this.Value  = value;
			this.Required = false;
		}

		public QueryParametersDefinition(string name, OleDbType type, int length) :
		this(name, null) {
			this.Type   = type;
			this.Length = length;		
		}

		public QueryParametersDefinition(string name, OleDbType type, int length, object value) :
			this(name, type, length) {
			this.Value = value;
		}

		public QueryParametersDefinition(string name, OleDbType type, int length, string columnName, object value) :
			this(name, type, length, value) {
			this.ColumnName = columnName;
		}
	}
}
