/*
 * Class attribute naming a metadata Type; only one is allowed per class, and derived classes
 * inherit it.
 */
using System;

namespace GalviDex.Base
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class DBMetaDescriptor : Attribute
	{
		public Type DBMetaType;

		public DBMetaDescriptor(Type dbMetaType)
		{
			DBMetaType = dbMetaType;
		}
	}
}
