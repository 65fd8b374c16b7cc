/*
 * Attribute for fields and properties that stores TimeSpan values as a number of seconds; both
 * constructors set the default to 0.
 */
using System;

namespace GalviDex.Base
{
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class DBFieldTimeSpan : DBField
	{
		public DBFieldTimeSpan()
			: base("", null)
		{
			DefaultValue = 0;
		}

		public DBFieldTimeSpan(string fieldName)
			: base(fieldName, null)
		{
			DefaultValue = 0;
		}

		public override object FromDBValue(object value)
		{
			return GetFromDBValue(value);
		}

		public static TimeSpan GetFromDBValue(object value)
		{
			// Null and DBNull read as TimeSpan.Zero; other values count as seconds, so 90 becomes
			// 00:01:30.
			if (value != null && value != DBNull.Value) { return TimeSpan.FromSeconds(Convert.ToDouble(value)); }
			return TimeSpan.Zero;
		}

		public override object ToDBValue(object value)
		{
			// Null writes 0; any other value must be a TimeSpan, so two minutes writes 120.
			return ((TimeSpan?)value ?? TimeSpan.Zero).TotalSeconds;
		}
	}
}
