/*
 * Lets callers read a field by name from either a DataRow or a DataRowView; the DataRow wins when
 * set, and null comes back when neither is.
 */
using System.Data;

namespace Datos.WTToolExport
{
    public class DRDRV
    {
        private DataRow DR = null;
        private DataRowView DRV = null;

        public DRDRV(DataRow dr)
        {
            this.DR = dr;
        }

        public DRDRV(DataRowView drv)
        {
            this.DRV = drv;
        }

        public object this[string fldName]
        {
            get
            {
                if (DR != null) return DR[fldName];
                if (DRV != null) return DRV[fldName];

                return null;
            }

            // Assignments through the indexer are discarded.
            set
            {
            }
        }
    }
}
