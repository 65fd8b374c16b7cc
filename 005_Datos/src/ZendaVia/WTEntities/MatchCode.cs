/*
 * Maps rows of the MatchCodes table to a match code carrying a code, a text and an owner
 * reference. Instances are filled from a data set, a single data row, a catalog row or another
 * match code. The list query joins each code to its owner and sorts by code.
 */
using System;
using System.Linq;
using System.Data;
using Datos.TALLANOR.Util;

namespace Datos.ZendaVia.WTEntities
{
    /// <summary>
    /// Contiene los Codigos de busqueda (MatchCodes) para un FKOwner
    /// </summary>
    [DBTable("MatchCodes", KeyName = "ID")]
    public class MatchCode : FKOwner, IUpdatableFromCat
    {
        [DBFieldString]
        public string Code { get; set; }

        /// <summary>
        /// Name is an alias for Code: reading returns Code, and assigning overwrites it.
        /// </summary>
        public override string Name
        {
            get
            {
                return Code;
            }
            set
            {
                Code = value;
            }
        }

        private string _Text;
        /// <summary>
        /// The column name is written in brackets so that it is quoted as an identifier in the
        /// generated SQL.
        /// </summary>
        [DBFieldString(DBFieldName="[Text]")]
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        /// <remarks>Auxiliar, no la leemos ni la escribimos en DB</remarks> 
        public string OwnerDescription 
        { 
            get;
            set;
        }

        public MatchCode() : base() { }             

        public MatchCode(WTDataProvider _wtdp, int id) : base(_wtdp, id) { }

        protected override void FillDataFromWTDataSet(WTDataSet wtds)
        {
            // Only the first row of the default table is used, so an empty table throws here.
            DataRow dr = wtds.GetDefaultTable().Rows[0];
            FillDataFromWTDataSet(dr);
        }

        public override void FillDataFromWTDataSet(DataRow dr)
        {
            // Inherited fields are filled first. OName is then copied from the owner object rather
            // than read from the row.
            base.FillDataFromWTDataSet(dr);
            Code = WTDataProvider.GetFieldValueAsString(dr, "Code");
            Text = WTDataProvider.GetFieldValueAsString(dr, "Text");
            OName = owner.OName;
        }

        /// <summary>
        /// Fills the values of the Matchcode, including its ID, from the given matchcode and its Owner.
        /// </summary>
        public void FillDataFromMatchCode(MatchCode matchCode)
        {
            // The ID is copied too, so afterwards this instance refers to the same record as the
            // source.
            ID = matchCode.ID;
            Code = matchCode.Code;
            Text = matchCode.Text;
            OwnerNr = matchCode.OwnerNr;
            OName = matchCode.owner.OName;
        }
        
        public override string ToString()
        {
            return String.Format("{0}, Code='{1}', Text='{2}'", base.ToString(), Code, Text);
        }

        #region ICatalogResetable Members

        public WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue)
        {
            // Acts as a factory that builds a match code loaded by the given key.
            return new MatchCode(wtdp, keyvalue);
        }

        #endregion

        #region IUpdatableFromCat Members

        public void FillDataFromCatalog(DataRow dr)
        {
            FillDataFromWTDataSet(dr);
        }

        public void ReplaceDataFromCatalog(DataRow dr)
        {
            // Only Code and Text are overwritten; ID, OwnerNr and OName stay as they were, unlike
            // FillDataFromCatalog, which runs the full fill.
            Code = WTDataProvider.GetFieldValueAsString(dr, "Code");
            Text = WTDataProvider.GetFieldValueAsString(dr, "Text");
        }

        #endregion

        /// <summary>
        /// Devuelve la query a utilizar, ordenando por Codigo
        /// </summary>
        public override string GetSelectAllQuery()
        {
            // The inner join leaves out any match code whose OwnerNr has no matching Owner.Nr.
            return "SELECT " +
                "MatchCodes.ID, MatchCodes.Nr As Nr, MatchCodes.Code, MatchCodes.Text, MatchCodes.OwnerNr, " +
                "Owner.Description AS OwnerDescription, Owner.OName AS OName " +
                "FROM Owner INNER JOIN MatchCodes ON Owner.Nr = MatchCodes.OwnerNr " +
                "ORDER BY MatchCodes.Code;";
        }
    }
}
