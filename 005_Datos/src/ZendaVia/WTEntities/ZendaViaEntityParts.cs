using System;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    /// <summary>
    /// View 1 of a picture (Ref1X/Ref1Z, Size1X/Size1Z) as metafile geometry.
    /// </summary>
    public class PartPicMetafileGeometry : IMetafileGeometry
    {
        protected readonly PartPic pic;

        public PartPicMetafileGeometry(PartPic pic) { this.pic = pic; }

        public virtual float OriginX { get { return pic.Ref1X; } set { pic.Ref1X = value; } }
        public virtual float OriginY { get { return pic.Ref1Z; } set { pic.Ref1Z = value; } }
        public virtual float Width { get { return pic.Size1X; } set { pic.Size1X = value; } }
        public virtual float Height { get { return pic.Size1Z; } set { pic.Size1Z = value; } }
    }

    /// <summary>
    /// View 2 of a picture (Ref2X/Ref2Z, Size2X/Size2Z).
    /// </summary>
    public class PartPicMetafileGeometry2 : PartPicMetafileGeometry
    {
        public PartPicMetafileGeometry2(PartPic pic) : base(pic) { }

        public override float OriginX { get { return pic.Ref2X; } set { pic.Ref2X = value; } }
        public override float OriginY { get { return pic.Ref2Z; } set { pic.Ref2Z = value; } }
        public override float Width { get { return pic.Size2X; } set { pic.Size2X = value; } }
        public override float Height { get { return pic.Size2Z; } set { pic.Size2Z = value; } }
    }

    [DBTable("CoolentTypes", KeyName = "Nr")]
    public class CoolentType : WTEntity
    {
        [DBFieldString]
        public string CoolentName { get; set; }

        public CoolentType() { }

        public CoolentType(WTDataProvider wtdp, long nr) : base(wtdp, nr) { }
    }

    /// <summary>
    /// One id in the list handed to the report program.
    /// </summary>
    [DBTable("IDListEntry", KeyName = "ID")]
    public class IDListEntry : WTDataBound
    {
        [DBFieldInt]
        public int ID { get; set; }

        public IDListEntry() { }

        public IDListEntry(WTDataProvider wtdp, int id) : base(wtdp) { ID = id; }
    }

    /// <summary>
    /// Tells the host windows that an entity changed.
    /// </summary>
    public class WTEntityChangeObserver
    {
        private static readonly WTEntityChangeObserver instance = new WTEntityChangeObserver();

        public static WTEntityChangeObserver GetInstance() { return instance; }

        /// <summary>(entity, its number)</summary>
        public event Action<object, int> RevisionUpdated;
        public event Action<object, int> PartLogisticsDataChanged;

        public void NotifyRevisionUpdate(object entity, int nr)
        {
            var h = RevisionUpdated;
            if (h != null) h(entity, nr);
        }

        public void NotifyPartLogisticsDataChange(object entity, int id)
        {
            var h = PartLogisticsDataChanged;
            if (h != null) h(entity, id);
        }
    }
}

namespace Datos.WTNT.Util
{
    /// <summary>
    /// Starts an expert program (WTE&lt;Nr&gt;.exe/.mde/.mdb, an export or shape expert) with the suite's
    /// arguments; a given type name is passed as /Instance:.
    /// </summary>
    public class WTExpertAppLauncher : WTAppLauncher
    {
        private readonly string typeName;

        public WTExpertAppLauncher(string appPath, string typeName = null, string dbPath = null) : base(appPath, dbPath)
        {
            this.typeName = typeName;
        }

        public override string CmdLine
        {
            get { return base.CmdLine + (string.IsNullOrEmpty(typeName) ? "" : " /Instance:" + typeName); }
        }
    }
}
