/*
 * Describes database fields as plain data: a shared base holds the result name, column name,
 * DbType, length and required flag. One subclass adds a default value for a field, and another
 * adds a bound value for a query parameter. Both subclasses pass their shared arguments straight
 * to the base constructor, so the same defaults and column-name fallback apply to each.
 */
using System;
using System.Data;
using System.Data.Common;

namespace GalviDex.Base
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class DBFieldMetaDefinitionBase
	{
		// Name used when database query result is retrieved
		public string Name;

		// Db Column Name
		public string ColumnName;

		public DbType Type;
		public Int32 Length;
		public bool Required;

		public DBFieldMetaDefinitionBase(
			string name,
			string columnName = null,
			DbType type = DbType.Int32,
			Int32 length = 0,
			bool required = false)
		{
			this.Name = name;
			// Without a column name the column takes the result name, so new
			// DBFieldMetaDefinition("Id") maps to column "Id".
			this.ColumnName = columnName == null ? name : columnName;
			this.Type = type;
			this.Length = length;
			this.Required = required;
		}
	}

	[System.Runtime.InteropServices.ComVisible(false)]
	public class DBFieldMetaDefinition : DBFieldMetaDefinitionBase
	{
		public object DefaultValue;

		public DBFieldMetaDefinition(
			string name,
			string columnName = null,
			DbType type = DbType.Int32,
			Int32 length = 0,
			object defaultValue = null,
			bool required = false) :
			base(name, columnName, type, length, required)
		{
			this.DefaultValue = defaultValue;
		}
	}

	[System.Runtime.InteropServices.ComVisible(false)]
	public class QueryParametersDefinition : DBFieldMetaDefinitionBase
	{
		public object Value;

		public QueryParametersDefinition(
			string name,
			string columnName = null,
			DbType type = DbType.Int32,
			Int32 length = 0,
			object value = null,
			bool required = false)
			: base(name, columnName, type, length, required)
		{
			this.Value = value;
		}
	}
}
