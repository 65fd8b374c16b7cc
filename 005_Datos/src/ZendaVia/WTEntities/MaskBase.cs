using System.Data;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    [DBTable("Masks", KeyName = "Nr")]
    public class MaskBase : WTDataBoundWithNumNoAutoKey
    {
        /// <summary>
        /// Autonumber key; this class uses its own int Nr rather than WTEntity's long Nr.
        /// </summary>
        [DBFieldInt(Autonumber = true)]
        public int Nr { get; set; }

        /// <summary>Display Name; for group Items only</summary>
        [DBFieldString(DBFieldName = "[Text]")]
        public string Text { get; set; }
        /// <summary>Code used as text id in WTL file</summary>
        [DBFieldString]
        public string Code { get; set; }

        /// <summary>
        /// For example, Nr 5 and Code "ABC" give "5; ABC".
        /// </summary>
        public string Description  //itemdescription
        {
            get { return string.Format("{0}; {1}", Nr, Code); }
        }

        public MaskBase()
        {
        }

        public MaskBase(WTDataProvider _wtdp, int _activeNr) : base(_wtdp)
        {
            Nr = _activeNr;
        }

        #region Imlementation of methods inherited from base class(es)
        public override void FillDataFromWTDataSet(DataRow dr)
        {
            Nr = WTDataProvider.GetFieldValueAsInt(dr, "Nr");
            Code = WTDataProvider.GetFieldValueAsString(dr, "Code");
            // Text is loaded through this virtual hook, so subclasses can take it from another
            // source.
            ReplaceDataFromCatalog(dr);
        }
        #endregion

        // Usually method should read record from Masks 
        // table and show Text as bold as "selected" mask
        public virtual void ReplaceDataFromCatalog(DataRow dr)
        {
            // Reads the "Text" column, which is mapped to the bracketed [Text] field name.
            Text = WTDataProvider.GetFieldValueAsString(dr, "Text");
        }

    }
}
