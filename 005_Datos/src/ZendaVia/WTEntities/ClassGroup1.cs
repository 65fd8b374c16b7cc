/*
 * Top level of the classification tree with no parent, so GetPossibleParents returns null. It
 * counts as referenced while it has ClassGroup2 children, read through a lazily created list.
 */
using System;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    [DBTable("ClassGroups1", KeyName = "Nr")]
    public class ClassGroup1 : ClassBase
    {
        private ClassGroups2List _CG2List;
        public ClassGroups2List CG2List
        {
            get
            {
                if (_CG2List == null)
                {
                    _CG2List = new ClassGroups2List(WTDP, 0);
                }
                // The cached list is reloaded whenever it was loaded for a different parent, so it
                // follows changes to Nr; the first access always loads, because the list starts
                // with parent 0.
                if (_CG2List.ParentId != Nr)
                    _CG2List.Load(Convert.ToInt32(Nr));
                return _CG2List;
            }
            set
            {
                _CG2List = value;
            }
        }

        public override bool IsReferenced()
        {
            return CG2List.Count > 0;
        }

        public override System.Data.DataTable GetPossibleParents()
        {
            return null;
        }

        public ClassGroup1()
        {
        }

    }
}
