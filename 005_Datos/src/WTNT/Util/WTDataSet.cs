/*
 * Wraps a DataSet and an OleDbDataAdapter around a single table named "WTTable". Filling goes
 * through the adapter. The typed getters then read a field from the first row via WTDataProvider,
 * and return a type-specific default when the table has no rows. Update and MergeRecords write
 * changes back through the same adapter, so its commands must be set before those calls.
 * BLOBLenDataSet builds a query, opens it through a WTDataProvider and keeps only the rows whose
 * BLOB is larger than a size limit.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace Datos.WTNT.Util
{
	public partial class WTDataSet : IDisposable
	{
        public DataSet        DataSet;
		public OleDbDataAdapter  DataAdapter;
        
		public WTDataSet()
		{
			DataSet      = new DataSet();
			DataAdapter  = new OleDbDataAdapter();
		}

		public void FillDataset()
		{
			try {
				// Existing rows are cleared first so that Fill, which adds rows, does not stack a
				// new result on top of an earlier one.
				if (GetDefaultTable() != null && GetDefaultTable().Rows.Count > 0) {
					GetDefaultTable().Clear();
				}
                
				DataAdapter.Fill(DataSet, "WTTable");
			} catch (SystemException ex) {
				// A SystemException is rewrapped with its message appended, while any other
				// exception type passes through unchanged.
				throw new WTDataBoundException("Filling DataTable: an error has occured, root cause:\n\t" + ex.Message, ex);
			}
		}

		public virtual void FillDataset(DataTable dt)
		{
		    try {
		        // When WTTable exists, every table in the DataSet is removed, not just WTTable,
		        // before the caller's table is renamed, added and filled.
		        if(DataSet.Tables.Contains("WTTable")) {
		            DataSet.Tables.Clear();
		        }
		        dt.TableName = "WTTable";
		        DataSet.Tables.Add(dt);
		        DataAdapter.Fill(DataSet, "WTTable");
		    }
		    catch (SystemException ex) {
		        throw new WTDataBoundException("Filling DataTable: an error has occured, root cause:\n\t" + ex.Message, ex);
		    }
		}
        
		public void Update()
		{
			DataAdapter.Update(DataSet, "WTTable");
		}

		public bool IsDefaultTableExists() {
			return DataSet != null && DataSet.Tables.IndexOf("WTTable") > -1;
		}
        
		public bool IsEmpty()
		{
			if (GetDefaultTable() != null && GetDefaultTable().Rows.Count > 0) {
				return false;
			} else {
				return true;
			}
		}

		public void Dispose()
		{
			DataSet.Dispose();
			DataAdapter.Dispose();
		}

		/// <summary>
		/// Like the typed getters below, this reads only the first row and ignores any others.
		/// </summary>
		public object GetFieldValue(string fieldName)
		{
			DataTable t = GetDefaultTable();
			if (t.Rows.Count > 0) {
				return WTDataProvider.GetFieldValue(t.Rows[0], fieldName);
			} else {
				return null;
			}
		}

		public int GetFieldValueAsInt(string fieldName) {
			DataTable t = GetDefaultTable();
			if (t.Rows.Count > 0) {
				return WTDataProvider.GetFieldValueAsInt(t.Rows[0], fieldName);
			} else {
				return 0;
			}
		}

		public bool GetFieldValueAsBool(string fieldName) {
			DataTable t = GetDefaultTable();
			if (t.Rows.Count > 0) {
				return WTDataProvider.GetFieldValueAsBool(t.Rows[0], fieldName);
			} else {
				return false;
			}
		}

		public DateTime GetFieldValueAsDateTime(string fieldName) {
			DataTable t = GetDefaultTable();
			if (t.Rows.Count > 0) {
				return WTDataProvider.GetFieldValueAsDateTime(t.Rows[0], fieldName);
			} else {
				// With no rows this returns tick zero, which is DateTime.MinValue.
				return new DateTime(0);
			}
		}

		public float GetFieldValueAsFloat(string fieldName) {
			DataTable t = GetDefaultTable();
			if (t.Rows.Count > 0) {
				return WTDataProvider.GetFieldValueAsFloat(t.Rows[0], fieldName);
			} else {
				return (float)0.0;
			}
		}
        
		public string GetFieldValueAsString(string fieldName) {
			DataTable t = GetDefaultTable();
			if (t.Rows.Count > 0) {
				return WTDataProvider.GetFieldValueAsString(t.Rows[0], fieldName);
			} else {
				return "";
			}
		}
        
		public long GetFieldValueAsLong(string fieldName) {
			DataTable t = GetDefaultTable();
			if (t.Rows.Count > 0) {
				return WTDataProvider.GetFieldValueAsLong(t.Rows[0], fieldName);
			} else {
				return 0;
			}
		}

		public byte[] GetFieldValueAsByteArray(string fieldName) {
			DataTable t = GetDefaultTable();
			if (t.Rows.Count > 0) {
				return WTDataProvider.GetFieldValueAsByteArray(t.Rows[0], fieldName);
			} else {
				return new byte[0];
			}
		}

		public DataRowCollection GetRows() {
			return GetDefaultTable().Rows;
		}
        
		public DataTable DefaultTable {
			get { return (DataSet.Tables["WTTable"]); }
		}
        
		public DataTable GetDefaultTable() {
			return DefaultTable;
		}
        
		public static WTDataSet BLOBLenDataSet(WTDataProvider wtdp, string tableName, string _BLOBFieldName, string descriptionFieldName1, string descriptionFieldName2, int BLOBSizeLimit, string wherePart) {
			// An empty wherePart leaves out the WHERE clause entirely.
			string sql = string.Format("SELECT {0}, {1}, {2} FROM {3} {4};", _BLOBFieldName, descriptionFieldName1, descriptionFieldName2, tableName, wherePart == "" ? "":"WHERE " + wherePart);
			WTDataSet result  = wtdp.OpenDataset(sql);
            
			// BLOBLen is an in-memory column that holds each row's BLOB byte count.
			result.DefaultTable.Columns.Add("BLOBLen", typeof(int));
			DataRowCollection rows = result.GetRows();
			// The loop walks backwards so that removing a row does not shift the indexes still to
			// visit. For example, with a limit of 100, a 150-byte BLOB row stays and a 100-byte
			// one is dropped.
			for (int i = rows.Count - 1; i > -1; i--) {
				DataRow row = rows[i];
				row["BLOBLen"] = WTDataProvider.GetFieldValueAsByteArray(row, _BLOBFieldName).Length;
				if (WTDataProvider.GetFieldValueAsInt(row, "BLOBLen") <= BLOBSizeLimit) {
					rows.Remove(row);
				}
			}

			return result;
		}

		public void MergeRecords(DataTable dtFrom)
		{
			// With preserveChanges false, incoming values overwrite current ones, and source
			// columns missing here are ignored. Update then writes the merged rows back through
			// the adapter.
			GetDefaultTable().Merge(dtFrom, false, MissingSchemaAction.Ignore);
			Update();
		}
  
   }
}
