/*
 * An ActionPart looked up by its UNr column instead of the entity's normal key. GetDBMetaInstance
 * swaps in a descriptor whose SELECT filters on "@UNr", and AssignValuesToSelectParameters binds
 * the UNr property to that parameter, so UNr must be set, as the constructor does, before the data
 * is loaded. The descriptor also limits updates to the UDisp and UStock fields.
 */
using System;
using System.Linq;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    public class ActionPartUNr : ActionPart
    {
        public ActionPartUNr(WTNT.Util.WTDataProvider wtdp, int UNr)
        {
            WTDP = wtdp;
            this.UNr = UNr;
        }

        protected override WTDataBoundMetaDescriptor GetDBMetaInstance(WTNT.Util.WTDataProvider wtdp)
        {
            return new ActionPartUNrMetaDescriptor(wtdp);
        }

        public override bool RecordExists(int nr)
        {
            // Counts rows by UNr, not by the usual key; a count of 0, or no result row at all,
            // gives false.
            string sql = String.Format("SELECT COUNT({1}) AS cnt FROM {0} WHERE (({1}={2}));", GetTableName(), "UNr", nr);
            using (System.Data.DataTable dt = WTDP.OpenDataTable(sql))
            {
                if (dt.Rows.Count > 0)
                    return WTDataProvider.GetFieldValueAsLong(dt.Rows[0], "cnt") > 0;
                else
                    return false;
            }
        }

        protected override void AssignValuesToSelectParameters()
        {
            AssignValueToCommandParameter(SelectCommand, "UNr", this.UNr);
        }

        public class ActionPartUNrMetaDescriptor : WTDataBoundMetaDescriptor
        {
            public ActionPartUNrMetaDescriptor(WTNT.Util.WTDataProvider wtdp)
                : base(wtdp)
            { }

            public override string GetSelectQuery()
            {
                return String.Format("SELECT {0} FROM {1} WHERE UNr = @UNr", String.Join(", ", GetFieldsAsArray()), TableName);
            }

            protected internal override string[] GetSelectParamNames()
            {
                // Must match the "@UNr" name in GetSelectQuery and the name bound in
                // AssignValuesToSelectParameters.
                return new string[] { "UNr" };
            }

            protected internal override string GetUpdateFieldsList()
            {
                return "UDisp, UStock";
            }

        }
    }

}
