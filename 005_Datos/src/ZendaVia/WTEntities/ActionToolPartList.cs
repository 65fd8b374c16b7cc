/*
 * A list of ActionToolPart whose SQL is supplied from outside through the public Select field,
 * which must be set before Load. Loaded becomes true only after the base load has returned.
 */
using Datos.ZendaVia.WTEntities;

namespace Datos.ZendaVia.WTEntities
{
    public class ActionToolPartList : EntitiesList<ActionToolPart>
    {
        public string Select;
        public bool Loaded;

        public ActionToolPartList(WTNT.Util.WTDataProvider wtdp)
            : base(wtdp)
        { }

        protected override string GetQuery()
        {
            return Select;
        }

        public override void Load()
        {
            base.Load();
            Loaded = true;

        }
    }
}
