namespace GalviDex.Platform.WTEntities
{
    using System.Data;
    using System.Linq;
    using System.Runtime.InteropServices;

    using GalviDex.Base;
    
    /// <summary>
    /// This is a general part of all data bound list, that contain entities, that have keyName only
    /// How to use? Must redefine const QueryTemplate and collection item type T.
    /// Example:
    /// public class Products : EntitiesList[Product]
    /// public class Product : WTSimpleEntity[Product]
    /// 
    /// Memo about generic class declarations:
    /// public class IndexList[X] : OIndex[,List]<T>      --> TypedList to IndexList[X]
    /// </summary>
    [ComVisible(false)]
    public class EntitiesList<T> : WTDataBoundList<T> where T : WTEntity, new()
    {
        public EntitiesList(WTDataProvider wtdp = null) : base(wtdp) { }
        
        /// <summary>
        /// Nr is set from the key column first, because it is marked not selectable.
        /// </summary>
        protected override void LoadDataRow(DataRow dr, WTDataBound entity)
        {
            ((WTEntity) entity).Nr = WTDataProvider.GetFieldValue<int>(dr, entity.KeyName);
            base.LoadDataRow(dr, entity);
        }

        public virtual T GetItemById(int id)
        {
            // Linear search. Returns null when no item has that Nr.
            return this.FirstOrDefault(entity => entity.Nr == id);
        }
    }

    [ComVisible(false)]
    public abstract class ForeignEntitiesList<T> : EntitiesList<T>, IValueDependent where T : WTEntity, new()
    {
        public int ParentId { get; set; }

        public ForeignEntitiesList(WTDataProvider wtdp = null, int parentId = 0) : base(wtdp)
        {
            this.ParentId = parentId;
        }

        public void Load(int pId)
        {
            ParentId = pId;
            Load();
        }

        public void LoadIfParentChanged(int pId)
        {
            // Skips the reload when the parent is unchanged. On a list created with parent 0,
            // LoadIfParentChanged(0) therefore loads nothing.
            if (ParentId != pId)
                Load(pId);
        }
    }

    [ComVisible(false)]
    public abstract class Foreign2XEntitiesList<T> : ForeignEntitiesList<T> where T : WTEntity, new()
    {
        protected int ParentId2;

        public Foreign2XEntitiesList(WTDataProvider wtdp, int parentId, int parentId2) : base(wtdp, parentId)
        {
            this.ParentId2 = parentId2;
        }

        public virtual void Load(int pId1, int pId2)
        {
            // The second parent is set before Load, so the reload already sees it.
            ParentId2 = pId2;
            Load(pId1);
        }
    }

    [ComVisible(false)]
    public abstract class Foreign3XEntitiesList<T> : Foreign2XEntitiesList<T> where T : WTEntity, new()
    {
        protected int ParentId3;

        public Foreign3XEntitiesList(WTDataProvider wtdp, int parentId, int parentId2, int parentId3) : base(wtdp, parentId, parentId2)
        {
            this.ParentId3 = parentId3;
        }

        public virtual void Load(int pId1, int pId2, int pId3)
        {
            // The third parent is set before the base load for the same reason.
            ParentId3 = pId3;
            base.Load(pId1, pId2);
        }
    }
}
