/*
 * Maps a price and stock row of the Parts table, keyed by its autonumbered ID, which is marked as
 * not copyable. Catalog filling sets ID and Nr, then lets ReplaceDataFromCatalog refresh only
 * OPrice and OStock. FillData turns a long number into the ID before the inherited load.
 */
using System;
using Datos.WTNT.Util;
using System.Data;

namespace Datos.ZendaVia.WTEntities
{
  [DBTable("Parts", KeyName = "ID")]
  public class PartPrice : WTEntity, IUpdatableFromCat
  {
    [DBFieldLong]
    public override long Nr 
    {
      get { return base.Nr; }
      set { base.Nr = value; }
    }
    
    [DBFieldInt(Autonumber = true, Copyable = false)]
    public virtual int ID
    {
      get;
      set;
    }

    [DBFieldDouble]
    public double OPrice
    {
      get;
      set;
    }

    [DBFieldString]
    public string OStock
    {
      get;
      set;
    }

    public PartPrice(WTDataProvider wtdp, int id)
      : base(wtdp)
    {
      ID = id;
    }

    public override string ToString()
    {
      return String.Format("{0}, ID={1}, OPrice={2}, OStock='{3}'",
        base.ToString(), ID, OPrice, OStock);
    }



    public virtual WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue)
    {
      return new PartPrice(wtdp, keyvalue);
    }

    public virtual void FillDataFromCatalog(DataRow dr)
    {
      ID = WTDataProvider.GetFieldValueAsInt(dr, "ID");
      Nr = WTDataProvider.GetFieldValueAsLong(dr, "Nr");
      ReplaceDataFromCatalog(dr);
    }

    public virtual void ReplaceDataFromCatalog(DataRow dr)
    {
      OPrice = WTDataProvider.GetFieldValueAsFloat(dr, "OPrice");
      OStock = WTDataProvider.GetFieldValueAsString(dr, "OStock");
    }

    public override void FillData(long nr, bool beQuiet)
    {
      // Convert.ToInt32 throws OverflowException for numbers outside the int range, so only IDs up
      // to 2147483647 load this way.
      ID = Convert.ToInt32(nr);
      FillData(beQuiet);
    }

  }

}
