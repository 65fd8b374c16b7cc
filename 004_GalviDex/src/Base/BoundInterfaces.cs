using System;
using System.Runtime.InteropServices;

namespace GalviDex.Base
{
    /// <summary>An entity whose current instance is kept in the temporary settings under SettingName.</summary>
    [ComVisible(false)]
    public interface ITempSettingBound
    {
        string SettingName();
    }

    /// <summary>Marks an entity kept in the settings.</summary>
    [ComVisible(false)]
    public interface ISettingBound
    {
    }

    /// <summary>An entity whose selection is kept per user under SelectionName.</summary>
    [ComVisible(false)]
    public interface IAppUserSelectionBound
    {
        string SelectionName();
    }

    /// <summary>
    /// Names a child table of the entity by its foreign key; with DeleteChild the children are
    /// deleted with the entity.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    [ComVisible(false)]
    public class ChildRelation : Attribute
    {
        public string ChildTable { get; }
        public string ForeignKey { get; }
        public bool Required { get; }
        public bool DeleteChild { get; set; }

        public ChildRelation(string childTable, string foreignKey, bool required)
        {
            ChildTable = childTable;
            ForeignKey = foreignKey;
            Required = required;
        }
    }
}
