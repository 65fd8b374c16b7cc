/*
 * Maps the TypeOfCut lookup table, keyed by Nr, to entities whose Name comes from the table's
 * TypeOfCut column. The whole table can be loaded as a list ordered by Nr.
 */
namespace GalviDex.Platform.WTEntities
{
    using System.Data;
    using System.Runtime.InteropServices;

    using GalviDex.Base;

    // =======================================================
    
    [DBTable("TypeOfCut", "ID", KeyName = "Nr")]
    [ComVisible(false)]
    public class TypeOfCut : WTEntity
    {
        private string _Name;

        /// <summary>
        /// DBFieldName binds this property to the column named TypeOfCut, the same column
        /// FillDataFromSource reads.
        /// </summary>
        [DBFieldString(DBFieldName = "TypeOfCut")]
        public string Name { get { return _Name; } set { _Name = value; } }

        public TypeOfCut() : base(null) { }

        /// <summary>
        /// Sets Nr to the given record number through WTEntity's constructor.
        /// </summary>
        public TypeOfCut(WTDataProvider _wtdp, long _activeNr)
            : base(_wtdp, _activeNr) { }

        public override string ToString()
        {
            return string.Format("TypeOfCut instance: Nr={0}, Name='{1}'", Nr, Name);
        }

        public override void FillDataFromSource(DataRow dr)
        {
            Name = WTDataProvider.GetFieldValue<string>(dr, "TypeOfCut");
        }
    }

    // =======================================================

	/// <summary> Entity of WTEntities type collection
	/// Memo about generic class declarations:
	/// public class IndexList[X] : OIndex[,List]<T>      --> TypedList to IndexList[X]
	/// </summary>
    [ComVisible(false)]
	public class TypeOfCuts : EntitiesList<TypeOfCut>
	{
        public TypeOfCuts(WTDataProvider wtdp)
            : base(wtdp)
        {}

        /// <summary>
        /// Loads every row; EntitiesList sets each Nr from the key column before the base loader
        /// maps Name.
        /// </summary>
        protected override string GetQuery()
		{
			return "SELECT * FROM TypeOfCut ORDER BY Nr;";
		}
	}
}
