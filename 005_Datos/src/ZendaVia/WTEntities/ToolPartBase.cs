/*
 * Holds the catalog fields shared by a tool or part (mask, geometry, teeth, metric flag) and the
 * logic built on them, with Tool as the concrete entity for the Tools table. Each mapped property
 * setter raises OnPropertyChanged only when the value changes. Cut data lists are created lazily
 * and reloaded whenever their parent id no longer matches the subclass's CutDataListParentValue,
 * and every reloaded row gets the owner's MaskNr. Inserts can fall back to the next free key
 * inside a transaction, and GetCurrentToolPart picks the active Tool or Part from TempSettings and
 * loads it.
 */
using System;

using Datos.WTNT.Util;
using Datos.WTCommons;
using Datos.WTNT.Reporting;
using System.Data.OleDb;
using System.Data;
using Datos.WTNT.Exceptions;


namespace Datos.ZendaVia.WTEntities
{
  public abstract class ToolPartBase : RevisionedEntity
  {
    #region private, protected

    private Int16 _MaskNr = 0;
    private string _Design = null;
    private string _Sort = null;
    private float _DMC = 0;
    private float _CLength = 0;
    private float _CRadius = 0;
    private float _CWidth = 0;
    private string _Descript = null;
    private Int16 _Teeth = 0;
    private bool _NonMetric = false;
    /// <summary>
    /// Key the cut data lists are loaded for; each subclass supplies its own, and Tool uses its
    /// number.
    /// </summary>
    protected abstract int CutDataListParentValue { get; }
    
    /// <summary>
    /// Created on first access by the CutDataList getter unless a subclass constructor has already
    /// put a specialised list here.
    /// </summary>
    protected CutDataList _CutDataList;
    protected CutDataList10 _CutDataList10;
    protected Cutter _TPCutter;
    
    #endregion 

    [DBFieldShort]
    public virtual Int16 MaskNr 
    {     
      get { return _MaskNr; }
      set
      {
        if (value != _MaskNr && value != _MaskNr)
        {
          _MaskNr = value;
          OnPropertyChanged("MaskNr");
        }
      }
    }
    
    [DBFieldString(DefaultValue = null)]
    public string Design 
    {
      get { return _Design; }
      set
      {
        if (value != _Design && value != _Design)
        {
          _Design = value; 
          OnPropertyChanged("Design");
        }
      }
    }

    [DBFieldString(DefaultValue = null)]
    public string Sort 
    {
      get { return _Sort; }
      set
      {
        if (value != _Sort && value != _Sort)
        {
          _Sort = value; 
          OnPropertyChanged("Sort");
        }
      }
    }

    [DBFieldFloat]
    public float DMC 
    {
      get { return _DMC; }
      set
      {
        if (value != _DMC && value != _DMC)
        {
          _DMC = value;
          OnPropertyChanged("DMC");
        }
      }
    }

    [DBFieldFloat]
    public float CLength 
    {
      get { return _CLength; }
      set
      {
        if (value != _CLength && value != _CLength)
        {
          _CLength = value; 
          OnPropertyChanged("CLength");
        }
      }
    }

    [DBFieldFloat]
    public float CRadius 
    {
      get { return _CRadius; }
      set
      {
        if (value != _CRadius && value != _CRadius)
        {
          _CRadius = value; 
          OnPropertyChanged("CRadius");
        }
      }
    }

    [DBFieldFloat]
    public float CWidth 
    {
      get { return _CWidth; }
      set
      {
        if (value != _CWidth && value != _CWidth)
        {
          _CWidth = value; 
          OnPropertyChanged("CWidth");
        }
      }
    }

    [DBFieldString(DefaultValue = null)]
    public string Descript 
    {
      get { return _Descript; }
      set
      {
        if (value != _Descript && value != _Descript)
        {
          _Descript = value; 
          OnPropertyChanged("Descript");
        }
      }
    }

    [DBFieldShort]
    public Int16 Teeth 
    {
      get { return _Teeth; }
      set
      {
        if (value != _Teeth && value != _Teeth)
        {
          _Teeth = value; 
          OnPropertyChanged("Teeth");
        }
      }
    }

    [DBFieldBool]
    public virtual bool NonMetric 
    {
      get { return _NonMetric; }
      set
      {
        if (value != _NonMetric && value != _NonMetric)
        {
          _NonMetric = value;
          OnPropertyChanged("NonMetric");
        }
      }
    }

    #region Accessors to subentities
    /// <summary>
    /// Creates a list with parent 0 on first use, then reloads it from CutDataListParentValue
    /// whenever the stored parent differs, so a changed owner key is picked up on the next read;
    /// reloaded rows take this entity's MaskNr.
    /// </summary>
    public virtual CutDataList CutDataList 
    {
      get
      {
        if (_CutDataList == null)
        {
          _CutDataList = new CutDataList(WTDP, 0);
        }
        if (_CutDataList.ParentId != CutDataListParentValue)
        {
          _CutDataList.Load(CutDataListParentValue);
          foreach (CutData cd in CutDataList)
            cd.MaskNr = MaskNr;
        }
        return _CutDataList;
      }
    }

    /// <summary>
    /// Same lazy create-and-reload scheme as CutDataList, for the CutDataList10 and CutData10
    /// types.
    /// </summary>
    public virtual CutDataList10 CutDataList10 
    {
      get
      {
        if (_CutDataList10 == null)
        {
          _CutDataList10 = new CutDataList10(WTDP, 0);
        }
        if (_CutDataList10.ParentId != CutDataListParentValue)
        {
          _CutDataList10.Load(CutDataListParentValue);
          foreach (CutData10 cd in CutDataList10)
            cd.MaskNr = MaskNr;
        }
        return _CutDataList10;
      }
    }
    
    
    public virtual Cutter TPCutter
    {
      get { return _TPCutter; }
      set { _TPCutter = value; }
    }

    
    #endregion

    
    /// <summary>
    /// Empty here; Tool returns its own reporting location.
    /// </summary>
    public virtual string CutDataWTReportingLocation
    {
      get { return ""; }
    }


    public ToolPartBase()             
      : base()
    {      }
    public ToolPartBase(WTDataProvider _wtdp, long _activeNr) :
      base(_wtdp, _activeNr)
    { }
    
    public override long DBInsert()
    {       
      return DBInsert(false);
    }

    /// <summary>
    /// Tries a normal insert and returns the key read back from the key property. If that throws
    /// WTEntityException and insertNewIfExists is set, it retries inside a transaction with the
    /// highest existing key plus one, e.g. a last key of 41 makes the row insert as 42; without the
    /// flag the exception is thrown again.
    /// </summary>
    public virtual long DBInsert(bool insertNewIfExists)
    {
      long res = 0;
      try
      {
        base.DBInsert();
        res = Convert.ToInt64(GetFieldOrPropertyValueByName(GetKeyName()));
      }
      catch (WTEntityException wex)
      {
        if (insertNewIfExists)
        {
          OleDbTransaction outer_tr = WTDP.WTConnection.BeginTransaction();
          OleDbCommand cmd = GetLastKeyCommand();
          cmd.Transaction = outer_tr;
          res = GetLastKey(cmd) + 1;
          // The new key must be set before the parameters are filled, and the command copied
          // after, or the insert would reuse the failing key.
          SetKeyValue(res);
          
          AssignValuesToInsertParameters();
          // The insert command is cloned so the copy, carrying the parameter values just assigned,
          // can join outer_tr.
          cmd = InsertCommand.Clone();
          cmd.Transaction = outer_tr;
          try
          {
            cmd.ExecuteNonQuery();
            outer_tr.Commit();
          }
          catch (Exception ex)
          {
            // On failure the transaction is rolled back and the error is wrapped with this
            // entity's text.
            outer_tr.Rollback();
            throw new WTDataBoundException(String.Format("DBInsertNew transaction failed for {0}", this), ex);
          }
          
        }
        else
        {
          throw wex;
        }
        
      }
      return res;
    }

    public override string ToString()
    {
      return String.Format("{0}, Metric={1}, DMC={2}, Teeth={3}, CWidth={4}, MaskNr={5}",
        base.ToString(), !NonMetric, DMC, Teeth, CWidth, MaskNr);
    }

    /// <summary>
    /// Determines assembling type of TP
    /// </summary>
    /// <returns>OperationTypes.CuttingDrilling, if it's drill or kind of (1,2,3,4)<br/>
    /// OperationTypes.Cutting, if it's reamer or kind of (5,6)<br/>
    /// OperationTypes.Screw, if it's thread or kind of (7)<br/>
    /// OperationTypes.Roll, if it's full-milling or kind of (13,14)<br/>
    /// OperationTypes.Lathe, if it's lathe tool (15)<br/></returns>
    public OperationTypes GetOperationType()
    {
      // Mask numbers map to flag combinations of OperationTypes; e.g. MaskNr 5 yields Cutting |
      // CuttingMilling | CuttingRotating. Masks 8 to 12 and any other value give 0, meaning no
      // type.
      switch (MaskNr)
      {
        case 1:
        case 2:
        case 3:
        case 4:
          return (OperationTypes.CuttingDrilling | OperationTypes.CuttingMilling | OperationTypes.CuttingMillingWithTeeth | OperationTypes.CuttingRotating);
        case 5:
        case 6:
          return (OperationTypes.Cutting |  OperationTypes.CuttingMilling |  OperationTypes.CuttingRotating);
        case 7:
          return OperationTypes.Screw;
        case 13:
        case 14:
          return (OperationTypes.Roll |  OperationTypes.RollMilling | OperationTypes.RollInternalExternal);
        case 15:
          return OperationTypes.Lathe;
        default:
          return 0;
      }

    }

    /// <summary>
    /// Copies the catalog columns through the property setters, so each changed value raises its
    /// own change notification and virtual overrides such as Tool.NonMetric apply.
    /// </summary>
    public virtual void ReplaceDataFromCatalog(DataRow dr)
    {
      MaskNr = WTDataProvider.GetFieldValueAsShort(dr, "MaskNr");
      Design = WTDataProvider.GetFieldValueAsString(dr, "Design");
      Sort = WTDataProvider.GetFieldValueAsString(dr, "Sort");
      DMC = WTDataProvider.GetFieldValueAsFloat(dr, "DMC");
      CLength = WTDataProvider.GetFieldValueAsFloat(dr, "CLength");
      CRadius = WTDataProvider.GetFieldValueAsFloat(dr, "CRadius");
      CWidth = WTDataProvider.GetFieldValueAsFloat(dr, "CWidth");
      Descript = WTDataProvider.GetFieldValueAsString(dr, "Descript");
      Teeth = WTDataProvider.GetFieldValueAsShort(dr, "Teeth");
      NonMetric = WTDataProvider.GetFieldValueAsBool(dr, "NonMetric");
    }

    public virtual string CutDataEntityDescription
    {
      get
      {
        // Number and description joined by a space, e.g. 1203 and 'Drill 8mm' give '1203 Drill
        // 8mm'.
        return String.Format(@"{0} {1}", Nr, Descript);
      }
    }

    /// <summary>
    /// entityName could be 'Menu', 'Tool' or 'Part'
    /// </summary>
    public static ToolPartBase GetCurrentToolPart(string entityName, WTDataProvider wtdp)
    {
      TempSettings ts = TempSettings.GetInstance();
      ToolPartBase res;
      // For 'Menu' the active tool wins; the active part is used only when no tool is active (null
      // or 0) and a non-zero part ID is set, e.g. ActiveToolNr null and ActivePartID 7 load Part
      // 7.
      if (entityName.Equals("Menu"))
      {
        res = new Tool(wtdp, ts.ActiveToolNr ?? 0);
        if ((ts.ActiveToolNr ?? 0) == 0 && ts.ActivePartID != null && ts.ActivePartID != 0)
          res = new Part(wtdp, ts.ActivePartID ?? 0);
      }
      else if (entityName.Equals("Tool"))
        res = new Tool(wtdp, ts.ActiveToolNr ?? 0);
      else if (entityName.Equals("Part"))
        res = new Part(wtdp, ts.ActivePartID ?? 0);
      else
        return null;

      // A WTDataBoundException from loading makes the method return null instead of throwing;
      // unknown entity names also return null, before any load.
      try
      {
        res.FillData(false);
        return res;
      }
      catch (WTDataBoundException)
      {
        return null;
      }
    }

  }

  [DBTable("Tools", KeyName = "Nr")]
  public class Tool : ToolPartBase
  {
    #region private, protected
    private float? _ToolLife = null;
    private int _TNumber;
    private Int32? _CoolentType;
    
    #endregion

    [DBFieldLong(Copyable = false)]
    public override long Nr 
    {
      get { return base.Nr; }
      set { base.Nr = value; }
    }

    [DBFieldFloat(DefaultValue = null)]
    public float? ToolLife 
    {
      get { return _ToolLife; }
      set
      {
        if (value != _ToolLife && value != _ToolLife)
        {
          _ToolLife = value;
          OnPropertyChanged("ToolLife");
        }
      }
    }

    /// <summary>
    /// The column name contains a hyphen, so it is bracketed for the SQL the mapping builds.
    /// </summary>
    [DBFieldInt(DBFieldName = "[T-Number]")]
    public int TNumber 
    {
      get { return _TNumber; }
      set
      {
        if (value != _TNumber)
        {
          _TNumber = value;
          OnPropertyChanged("TNumber");
        }
      }
    }

    [DBFieldInt(DefaultValue = null)]
    public Int32? CoolentType 
    {
      get { return _CoolentType; }
      set
      {
        if (value != _CoolentType && value != _CoolentType)
        {
          _CoolentType = value;
          OnPropertyChanged("CoolentType");
        }
      }
    }

    /// <summary>
    /// The setter stores the negation in the base field and the getter negates it back, so a Tool
    /// reads back what was written while the base field and its change check hold the opposite
    /// value.
    /// </summary>
    [DBFieldBool]
    public override bool NonMetric
    {
      get { return !base.NonMetric; }
      set
      {
        base.NonMetric = !value;
      }
    }    
    
    /// <summary>
    /// Tool cut data is keyed by the tool number as an int.
    /// </summary>
    protected override int CutDataListParentValue
    {
      get { return NrAsInt; }
    }

    #region Accessors to subentites

    /// <summary>
    /// Creates and loads a ToolCutter for this tool's Nr on first read; a value assigned through
    /// the setter is kept and skips that load.
    /// </summary>
    public override Cutter TPCutter
    {
      get
      {
        if (_TPCutter == null)
        {
          _TPCutter = new ToolCutter(WTDP, Nr);
          ((ToolCutter)_TPCutter).FillData(false);
        }
        return _TPCutter;
      }
      set
      {
        _TPCutter = value;
      }
    }

    #endregion


    public override string CutDataWTReportingLocation
    {
      get { return @"2-Tools"; }
    }

    public Tool() : base() 
    {      }
    /// <summary>
    /// Pre-sets the version-specific tool list before any read, so the lazy accessors find a
    /// non-null field and use ToolCutDataList for data provider major versions below 6 and
    /// ToolCutDataList10 from 6 on.
    /// </summary>
    public Tool(WTDataProvider wtdp, long activeNr) :
      base(wtdp, activeNr) 
    {
        EntityName = "Tool";
        if (wtdp.Version.Major < 6)
          _CutDataList = new ToolCutDataList(WTDP, 0);
        else
          _CutDataList10 = new ToolCutDataList10(WTDP, 0);

    }

    public override string GetRevisionEntityFieldName()
    {
      return "ToolsNr";
    }
    public override string GetRevisionEntityName()
    {
      return "AssembledTool";
    }
    public override string GetRevisionEntityDescription()
    {
      return Nr.ToString() + "   " + Descript;
    }

    public override string GetRevisionsTableName()
    { 
      return new ToolRevision().GetTableName(); 
    }

    public override RevisionBase GetRevisionInstance(WTDataProvider wtdp, int nr)
    {
      return new ToolRevision(wtdp, nr);
    }

    /// <summary>
    /// True when at least one part fitted to this tool has no RCParts row at all, since the left
    /// join leaves Revision null only for those parts.
    /// </summary>
    public override bool HasCascaded()
    {
      using (WTDataSet ds = WTDP.OpenDataset(
      "SELECT Parts.ID, RCParts.Revision FROM (Parts INNER JOIN ToolParts ON Parts.ID = ToolParts.PartID) " +
      "LEFT JOIN RCParts ON Parts.ID = RCParts.PartID WHERE ToolParts.ToolNr=" + Nr + 
      " AND RCParts.Revision IS NULL ORDER BY RCParts.Revision;"))
        return !ds.IsEmpty();
    }

    /// <summary>
    /// Lists each part of the tool with its latest RCParts record, or with nulls when it has none,
    /// by joining against a per-part maximum revision subquery; the single ? is bound by position
    /// to the ToolNr parameter, which carries this tool's Nr.
    /// </summary>
    public override OleDbCommand GetCascadedCommand()
    {
      OleDbCommand cmd = 
        new OleDbCommand("SELECT RCParts.ID, "+
          "Parts.MID, Parts.UNr, Parts.Descript, MaxRev.MaxRevision AS Revision, " +
          "RCParts.ChangeToState AS State "+
          "FROM (RCParts RIGHT JOIN Parts ON RCParts.PartID = Parts.ID) INNER JOIN "+
          "(ToolParts LEFT JOIN [SELECT RCParts.PartID, Max(RCParts.Revision) AS MaxRevision " +
          "FROM RCParts GROUP BY RCParts.PartID]. " +
          "AS MaxRev ON ToolParts.PartID = MaxRev.PartID) ON Parts.ID = ToolParts.PartID " +
          "WHERE (((RCParts.Revision)=[MaxRev].[MaxRevision] Or (RCParts.Revision) Is Null) AND ((ToolParts.ToolNr)=?)) " +
          "ORDER BY RCParts.ID;", WTDP.WTConnection);
      OleDbParameter par_tool_nr = new OleDbParameter("ToolNr", OleDbType.Integer, 0, "ToolNr");
      par_tool_nr.Value = Nr;
      cmd.Parameters.Add(par_tool_nr);  
      return cmd;
    }
  }
}
