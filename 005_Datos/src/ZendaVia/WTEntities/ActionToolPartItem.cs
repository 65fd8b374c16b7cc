/*
 * A light list row (number, ID, UNr, description) that loads its full ActionToolPart only on first
 * access and then keeps it. Later changes to ID do not reload the cached part.
 */
namespace Datos.ZendaVia.WTEntities
{
    public class ActionToolPartItem
    {
        private WTNT.Util.WTDataProvider WTDP;
        private ActionToolPart _ActionToolPart;
        public ActionToolPartItem(WTNT.Util.WTDataProvider wtdp, int id)
        {
            WTDP = wtdp;
            ID = id;
        }

        public short Nbr { get; set; }
        public int ID { get; set; }
        public int? UNr { get; set; }
        public string Descript { get; set; }

        public ActionToolPart ActionToolPart 
        {
            get
            {
                if (_ActionToolPart == null)
                {
                    _ActionToolPart = new ActionToolPart(WTDP, ID);
                    // Loaded once here; later reads return the same instance without querying
                    // again.
                    _ActionToolPart.FillData(false);
                }
                return _ActionToolPart;
            }
        }
    }
}
