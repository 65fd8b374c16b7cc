using System.Data;
using System.Data.Common;
using System.Linq;
using System.Runtime.InteropServices;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// Description of MatchCode.
    /// </summary>
    [DBTable("MatchCodes", "ID", KeyName = "ID")]
    [DBMetaDescriptor(typeof(MatchCodeMetaDescriptor))]
    [ComVisible(false)] 
    public class MatchCode : FKOwner, IUpdatableFromCat, ITempSettingBound
    {
        /// <summary>
        /// The text that should be written in the NC outputfile where a MatchCode is used, replacing 
        /// the MatchCode itself.
        /// </summary>
        private string _Text;
        /// <summary>
        /// The MatchCode itself.
        /// </summary>
        [DBFieldString]
        public string Code { get; set; }

        /// <inheritdoc/>
        override public string Name
        {
            // Name and Code are one value. Setting Name overwrites Code, and the list query orders
            // by Code.
            get { return Code; }
            set { Code = value; }
        }

        /// <summary>
        /// The text that should be written in the NC outputfile where a MatchCode is used, replacing 
        /// the MatchCode itself.
        /// </summary>
        [DBFieldString(DBFieldName="[Text]")]
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        /// <summary>
        /// Not a MatchCodes column. It comes from Owner.Description through the join in the select
        /// queries and is never written back.
        /// </summary>
        public string OwnerDescription { get; set; }

        /// <summary>
        /// Standard constructor for a new instance.
        /// Using this constructor requires setting OwnerNr and OName before inserting the record to the database table.
        /// </summary>
        public MatchCode() { }

        /// <summary>
        /// A constructor for wrapping an existing matchcode.
        /// </summary>
        /// <param name="_wtdp">A WTDataProvider object or null to use the default WTDataProvider instance.</param>
        /// <param name="id">ID of your MatchCode.</param>
        public MatchCode(WTDataProvider _wtdp = null, int id = 0)
            : base(_wtdp, id) { }

        /// <inheritdoc/>
        public override void FillDataFromSource(DataRow dr)
        {
            base.FillDataFromSource(dr);

            Code = WTDataProvider.GetFieldValue<string>(dr, "Code");
            Text = WTDataProvider.GetFieldValue<string>(dr, "Text");
            // OName and OwnerDescription exist only because the select joins Owner. A row loaded
            // without that join lacks these columns.
            OName = WTDataProvider.GetFieldValue<string>(dr, "OName");
            OwnerDescription = WTDataProvider.GetFieldValue<string>(dr, "OwnerDescription");
        }

        /// <inheritdoc/>
        public override string GetNewName(long newNr)
        {
            // For the template "New MatchCode" (13 characters) and Nr 7, the length is 13 + 1 + 1
            // = 15, which is above 14. The template is cut to 14 - 4 - 1 = 9 characters, giving
            // "New Match... 7", exactly 14 characters.
            var templateForDefaultName = WTL.GetMsgSafe(NewNameLangId, "New " + GetType().Name);

            var NrString = newNr.ToString();
            // The added 1 counts the space placed between template and number.
            if ((templateForDefaultName.Length + NrString.Length + 1) > 14) {
                // if name is too long (14 chars) shorten default name template accordingly
                var lengthOfShortenedTemplate = 14 - "... ".Length - NrString.Length;
                return templateForDefaultName.Substring(0, lengthOfShortenedTemplate) + "... " + NrString;
            }
            return templateForDefaultName + " " + NrString;
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            return string.Format("{0}, Code='{1}', Text='{2}'", base.ToString(), Code, Text);
        }

        #region ITempSettingBound
        /// <inheritdoc/>
        public string SettingName()
        {
            return "ActiveMatchCodeID";
        }
        #endregion

        #region IUpdatableFromCat

        /// <inheritdoc/>
        public WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue)
        {
            return new MatchCode(wtdp, keyvalue);
        }

        /// <inheritdoc/>
        public void FillDataFromCatalog(DataRow dr)
        {
            FillDataFromSource(dr);
        }

        /// <inheritdoc/>
        public void ReplaceDataFromCatalog(DataRow dr)
        {
            // Only the two MatchCodes columns are copied. The owner link stays with the existing
            // record.
            this.Code = WTDataProvider.GetFieldValue<string>(dr, "Code");
            this.Text = WTDataProvider.GetFieldValue<string>(dr, "Text");

            // ID is not replaced!
            // OName and OwnerNr are not replaced!
        }

        #endregion IUpdatableFromCat
        
        /// <inheritdoc/>
        protected override string GetSelectAllQuery()
        {
            // The inner join returns only match codes whose OwnerNr has an Owner row. Match codes
            // without an owner do not appear.
            return
                "SELECT MatchCodes.ID, MatchCodes.Nr As Nr, MatchCodes.Code, MatchCodes.Text, MatchCodes.OwnerNr, " +
                "Owner.Description AS OwnerDescription, Owner.OName AS OName " +
                "FROM Owner INNER JOIN MatchCodes ON Owner.Nr = MatchCodes.OwnerNr " +
                "ORDER BY MatchCodes.Code;";
        }

        /// <summary>
        /// A default WTDataBoundMetaDescriptor implementation for MatchCode entities. It SELECTs and UPDATEs.
        /// </summary>
        protected class MatchCodeMetaDescriptor : WTDataBoundMetaDescriptor
        {
            public MatchCodeMetaDescriptor(WTDataProvider wtdp = null) : base(wtdp) { }

            protected override string GetSelectQuery()
            {
                // The single parameter @ID is bound from the field named in GetSelectParamNames.
                // The two must stay in step.
                return
                "SELECT MatchCodes.ID, MatchCodes.Nr As Nr, MatchCodes.Code, MatchCodes.Text, MatchCodes.OwnerNr, " +
                "Owner.Description AS OwnerDescription, Owner.OName AS OName " +
                "FROM Owner INNER JOIN MatchCodes ON Owner.Nr = MatchCodes.OwnerNr WHERE ID = @ID;";
            }

            protected override string[] GetSelectParamNames()
            {
                return GetFieldsAsArray("ID");
            }

            protected override string GetUpdateFieldsList()
            {
                // Only Code and Text are written on update. Text is bracketed here as in its
                // DBFieldName, and changes to owner fields are not saved.
                return "Code, [Text]";
            }
        }
    }
    
    /// <summary>
    /// A list of MatchCodes.
    /// </summary>
    [ComVisible(false)] 
    public class MatchCodes : WTDataBoundList<MatchCode>
    {
        public MatchCodes(WTDataProvider wtdp) : base(wtdp) { }

        /// <inheritdoc/>
        protected override string GetQuery()
        {
            // This must return the same columns as GetSelectAllQuery and the meta descriptor's
            // select, since the same FillDataFromSource reads all of them.
            return
                "SELECT MatchCodes.ID, MatchCodes.Nr As Nr, MatchCodes.Code, MatchCodes.Text, MatchCodes.OwnerNr, " +
                "Owner.Description AS OwnerDescription, Owner.OName AS OName " +
                "FROM Owner INNER JOIN MatchCodes ON Owner.Nr = MatchCodes.OwnerNr " +
                "ORDER BY MatchCodes.Code;";
        }

        public MatchCode GetItemByID(int id)
        {
            // This is a linear search that returns null when no loaded item has the ID. It does
            // not query the database.
            return this.FirstOrDefault(item => item.ID == id);
        }
    }
}
