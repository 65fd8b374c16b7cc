/*
 * Criteria that turn a stored value or shared application settings into SQL WHERE fragments. Most
 * keep a FilterString that still contains a literal "{0}" placeholder, which SQLFilterString later
 * replaces with the criterion's Name, so one template serves whatever column the criterion is
 * bound to. WTSettingCriterion and MatchCodeCriterion ignore the value passed to Set and read the
 * TempSettings and Variables singletons instead. MatchCodeCriterion builds Access-style SQL (CStr,
 * IIF, true/false literals) matching a tool's coupling codes and sizes against the
 * MatchM1/MatchC1..3 columns.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing.Design;
using System.Globalization;
using Datos.WTNT.Controls;
using Datos.WTNT.Util;
using Datos.ZendaVia.WTEntities;

namespace Datos.ZendaVia.Controls
{
  /// <summary>
  /// Filters by one exact revision state unless enabled. For example:
  ///   new RCStateExactCriterion("RCStateName", RevisionStates.Release)
  /// </summary>
  public class RCStateExactCriterion : BoolValueCriterion
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="RCStateExactCriterion"/> class.
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="_RCStateID">RevState ID.</param>
    public RCStateExactCriterion(string name, RevisionStates _RCStateID = RevisionStates.Release)
      : base(name)
    {
      // The enum is kept rather than its number so the filter can be rebuilt each time Set
      // disables the criterion.
      RCStateID = _RCStateID;
    }

    private RevisionStates RCStateID { get; set; }    

    public override void Set(object valueExpression)
    {
      bool enabled = (bool)valueExpression;
      if (enabled)
      {
        Reset();
      }
      else
      {
        // The first argument is the literal text "{0}", so the placeholder survives this format
        // and is filled with Name only in SQLFilterString; if the state converts to 3, this gives
        // "{0}=3" and later "RCStateName=3".
        FilterString = String.Format("{0}={1}", "{0}", (int)RCStateID);
      }
    }

    public override string SQLFilterString
    {
      get
      {
        return String.Format(FilterString, Name);
      }
    }
  }

  public class WTSettingCriterion : NullableIntValueCriterion
  {
      /// <summary>
      /// One settings object shared by every instance and subclass, read again on each filter
      /// request.
      /// </summary>
      protected static TempSettings TS = TempSettings.GetInstance();

      public WTSettingCriterion(string name)
          : base(name)
      {
      }

      /// <summary>
      /// Subclasses return their setting here; the base returns null, which Set turns into 0.
      /// </summary>
      public virtual Nullable<int> WTSettingValue { get { return null; } }


      /// <summary>
      /// The argument is ignored: the value always comes from WTSettingValue, with null mapped to 0
      /// before the base class stores it.
      /// </summary>
      public override void Set(object valueExpression)
      {
          base.Set(WTSettingValue ?? 0);
      }

      public override string SQLFilterString
      {
          get
          {
              // Calling Set on every read reloads the current setting, so a change made after the
              // criterion was built still reaches the next query.
              Set(null);
              return base.SQLFilterString;
          }
      }


  }

  public class ActiveToolNrCriterion : WTSettingCriterion
  {
      public ActiveToolNrCriterion(string name)
          : base(name)
      {
      }

      public override Nullable<int> WTSettingValue
      {
          get
          {
              // Read from the shared TempSettings at each SQLFilterString request, not cached.
              return TS.ActiveToolNr;
          }
      }
  }

  public class ActivePartIDCriterion : WTSettingCriterion
  {
      public ActivePartIDCriterion(string name)
          : base(name)
      {
      }

      public override Nullable<int> WTSettingValue
      {
          get
          {
              return TS.ActivePartID;
          }
      }
  }

  /// <summary>
  /// Provides filtering parts by revision state.
  /// </summary>
  public class RCStateCriterion : IntValueCriterion
  {
    /// <summary>
    /// Alias over the base Value, so whatever Set stores here is also the criterion's integer
    /// value.
    /// </summary>
    public int RCStateID
    {
      get { return this.Value; }
      set { this.Value = value; }
    }

    private bool _AllStates;
    public bool AllStates
    {
      get { return _AllStates; }
      // OnFilterChanged fires only on a real change, so setting the same value twice raises no
      // extra notification.
      set
      {
        if (value != _AllStates)
        {
          _AllStates = value;
          OnFilterChanged();
        }
      }
    }

    public RCStateCriterion(string name)
      : base(name)
    {
    }

    public override void Set(object valueExpression)
    {
      // Convert.ToInt32 maps a null argument to 0, so null and 0 both reset the criterion.
      RCStateID = Convert.ToInt32(valueExpression);
      if (RCStateID == 0)
      {
        Reset();
      }
      else
      {
        // The Edit state also accepts rows with no state at all: for Edit the template is "({0}=n
        // OR {0} IS NULL)", for any other state n it is "({0}=n)".
        FilterString = String.Format("({0}={1}{2})", 
          "{0}", 
          RCStateID, 
          RCStateID == (int)RevisionStates.Edit ? " OR {0} IS NULL" : "");  
      }
    }

    public override string SQLFilterString
    {
      get
      {
        // AllStates wins over any stored state: the criterion then contributes an empty fragment
        // without clearing FilterString.
        if (AllStates)
          return "";
        else
          return String.Format(FilterString, Name);
      }
    }
  }

  public class RCStateLimitedCriterion : BoolValueCriterion
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="RCStateLimitedCriterion"/> class.
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="_RCStateIDLimit">RevState ID limit.</param>
    public RCStateLimitedCriterion(string name, RevisionStates _RCStateIDLimit = RevisionStates.Release)
      : base(name)
    {
      RCStateIDLimit = _RCStateIDLimit;
    }

    private RevisionStates RCStateIDLimit { get; set; }   

    public override void Set(object valueExpression)
    {
      bool enabled = (bool)valueExpression;
      if (enabled)
      {
        Reset();
      }
      else
      {
        // Rows at or below the limit and rows with a null state pass; with a limit that converts
        // to 3 and Name "RCState" this becomes "(RCState<=3 OR RCState IS NULL)".
        FilterString = String.Format("({0}<={1} OR {0} IS NULL)", "{0}", (int)RCStateIDLimit);
      }
    }

    public override string SQLFilterString
    {
      get { return String.Format(FilterString, Name); }
    }
  }

  public class PartAvailabilityCriterion: LimitedIntCriterion
  {
    /// <summary>
    /// Alias over the base Value holding the account number.
    /// </summary>
    public int AccountNr
    {
      get { return this.Value;}
      set { this.Value = value;}
    }

    public PartAvailabilityCriterion(string name)
      : base(name)
    {
    }

    public override void Set(object valueExpression)
    {
      AccountNr = Convert.ToInt32(valueExpression);
      if (AccountNr == 0)
      {
        Reset();
      }
      else
      {
        // Unlike the other criteria here, this template starts with "=" and has no "{0}"
        // placeholder; AccountNr 5 gives "=5 AND DSum>=1 AND State=2".
        FilterString = String.Format("={0} AND DSum>=1 AND State={1}", AccountNr, 2);
      }
    }
  }

  public class MatchCodeCriterion : Criterion
  {
    public MatchCodeCriterion(string name)
      : base(name)
    {
    }

    /// <summary>
    /// The argument is ignored; the filter is built entirely from the Variables singleton. In C
    /// direction the part's MatchM1 must equal one of the tool's set C codes; otherwise any of the
    /// part's MatchC1..3 must equal the tool's M1. With nothing to match, "(0 = 1)" keeps every row
    /// out. Unless ToolMatchNone is set, an adapter clause and a size clause are then ANDed on.
    /// </summary>
    public override void Set(object valueExpression)
    {
      Variables goWT = Variables.GetInstance();

      if (goWT.ToolDirectionC)
      {
        if (goWT.ToolMatchC1.HasValue || goWT.ToolMatchC2.HasValue || goWT.ToolMatchC3.HasValue)
        {
          var parts = new List<string>();

          // All three C codes are compared with the same MatchM1 column; unset codes add no
          // alternative.
          if (goWT.ToolMatchC1.HasValue) parts.Add("(MatchM1 = " + goWT.ToolMatchC1.Value.ToString() + ")");
          if (goWT.ToolMatchC2.HasValue) parts.Add("(MatchM1 = " + goWT.ToolMatchC2.Value.ToString() + ")");
          if (goWT.ToolMatchC3.HasValue) parts.Add("(MatchM1 = " + goWT.ToolMatchC3.Value.ToString() + ")");

          FilterString = "(" + string.Join(" OR ", parts.ToArray()) + ")";
        }
        else
        {
          FilterString = "(0 = 1)";
        }
      }
      else
      {
        if (goWT.ToolMatchM1.HasValue)
        {
          var parts = new List<string>();

          // The single M1 code may sit in any of the part's three C slots, so all three columns
          // are tried.
          parts.Add("(MatchC1 = " + goWT.ToolMatchM1.Value.ToString() + ")");
          parts.Add("(MatchC2 = " + goWT.ToolMatchM1.Value.ToString() + ")");
          parts.Add("(MatchC3 = " + goWT.ToolMatchM1.Value.ToString() + ")");

          FilterString = "(" + string.Join(" OR ", parts.ToArray()) + ")";
        }
        else
        {
          FilterString = "(0 = 1)";
        }
      }

      if (!goWT.ToolMatchNone)
      {
        var mainParts = new List<string>();

        if (goWT.ToolMachineMatch.HasValue)
          FilterString = FilterString + " AND (Adapter = false OR (Adapter = true AND MatchM1 = " + goWT.ToolMachineMatch.Value + "))";

        // Add-ons and measure points skip the size check: they are ORed with the detailed size
        // filter, and the whole group is parenthesized before being ANDed onto FilterString.
        mainParts.Add("(AddOn = true) OR (MeasurePoint = true)");

        if (goWT.ToolDirectionC)
        {
          mainParts.Add(MatchCodesCFilter(
            goWT.ToolMatchC1, goWT.ToolMatchCMode1, goWT.ToolMatchCMin1, goWT.ToolMatchCMax1,
            goWT.ToolMatchC2, goWT.ToolMatchCMode2, goWT.ToolMatchCMin2, goWT.ToolMatchCMax2,
            goWT.ToolMatchC3, goWT.ToolMatchCMode3, goWT.ToolMatchCMin3, goWT.ToolMatchCMax3
            ));
        }
        else
        {
          mainParts.Add(MatchCodesMFilter(goWT.ToolMatchM1, goWT.ToolMatchMMode1, goWT.ToolMatchSize1));
        }

        FilterString = FilterString + " AND (" + string.Join(" OR ", mainParts.ToArray()) + ")";
      }
    }

    /// <summary>
    /// Per set code: mode 1 accepts any size, mode 2 an exact MatchSize1 equal to CMin, mode 3 a
    /// size between CMin and CMax inclusive. Any other mode matches nothing.
    /// </summary>
    private string MatchCodesCFilter(
      Int32? C1, Int16 CMode1, Single CMin1, Single CMax1,
      Int32? C2, Int16 CMode2, Single CMin2, Single CMax2,
      Int32? C3, Int16 CMode3, Single CMin3, Single CMax3)
    {
      var componentParts = new List<string>();

      // No set code at all yields a clause that matches nothing.
      if (!C1.HasValue && !C2.HasValue && !C3.HasValue) return "(false)";

      if (C1.HasValue)
      {
        string part = "(MatchM1 = " + C1.Value + ") AND ";
        switch (CMode1)
        {
          case 1:
            part += "(true)";
            break;
          case 2:
            // InvariantCulture keeps a decimal point in the SQL whatever the current culture, so
            // 2.5 is written "2.5", never "2,5".
            part += "(" + CMin1.ToString(CultureInfo.InvariantCulture) + " = MatchSize1)";
            break;
          case 3:
            // Both bounds are inclusive: CMin 10 and CMax 20 give "((20>=MatchSize1) AND
            // (10<=MatchSize1))", so sizes 10 and 20 both pass.
            part += "((" + CMax1.ToString(CultureInfo.InvariantCulture) + ">=MatchSize1) AND (" + CMin1.ToString(CultureInfo.InvariantCulture) + "<=MatchSize1))";
            break;
          default:
            part += "(false)";
            break;
        }
        componentParts.Add("(" + part + ")");
      }

      if (C2.HasValue)
      {
        string part = "(MatchM1 = " + C2.Value + ") AND ";
        switch (CMode2)
        {
          case 1:
            part += "(true)";
            break;
          case 2:
            part += "(" + CMin2.ToString(CultureInfo.InvariantCulture) + " = MatchSize1)";
            break;
          case 3:
            part += "((" + CMax2.ToString(CultureInfo.InvariantCulture) + ">=MatchSize1) AND (" + CMin2.ToString(CultureInfo.InvariantCulture) + "<=MatchSize1))";
            break;
          default:
            part += "(false)";
            break;
        }
        componentParts.Add("(" + part + ")");
      }

      if (C3.HasValue)
      {
        string part = "(MatchM1 = " + C3.Value + ") AND ";
        switch (CMode3)
        {
          case 1:
            part += "(true)";
            break;
          case 2:
            part += "(" + CMin3.ToString(CultureInfo.InvariantCulture) + " = MatchSize1)";
            break;
          case 3:
            part += "((" + CMax3.ToString(CultureInfo.InvariantCulture) + ">=MatchSize1) AND (" + CMin3.ToString(CultureInfo.InvariantCulture) + "<=MatchSize1))";
            break;
          default:
            part += "(false)";
            break;
        }
        componentParts.Add("(" + part + ")");
      }

      string innerPart = string.Join(" OR ", componentParts.ToArray());

      // Rows whose MatchM1 is null are excluded before any code comparison; CStr/IIF turn the null
      // into the text 'NULL' so a plain inequality can test it.
      return "(CStr(IIF(MatchM1 IS NULL, 'NULL', MatchM1)) <> 'NULL') AND (" + innerPart + ")";
    }


    /// <summary>
    /// Mirror of MatchCodesCFilter with roles swapped: here the part row holds the modes and limits
    /// (MatchCMode1..3, MatchCMin1..3, MatchCMax1..3) and the tool gives only its code and size.
    /// </summary>
    private string MatchCodesMFilter(
      Int32? M1, Int16 MMode1, Single Size1)
    {
      var componentParts = new List<string>();

      if (!M1.HasValue) return "(false)";

      // "{0}" stands for the slot number 1 to 3, so one template checks each slot: the code must
      // be set and equal M1, then that slot's own mode decides whether Size1 is ignored, must
      // equal MatchCMin, or must lie between MatchCMin and MatchCMax inclusive.
      string part = "((CStr(IIF(MatchC{0} IS NULL, 'NULL', MatchC{0})) <> 'NULL') AND (MatchC{0} = " + M1.Value + ") AND " +
                    "(((MatchCMode{0} = 1) AND (true)) OR ((MatchCMode{0} = 2) AND (MatchCMin{0} = " + Size1.ToString(CultureInfo.InvariantCulture) +
                    ")) OR ((MatchCMode{0} = 3) AND ((" + Size1.ToString(CultureInfo.InvariantCulture) + "<=MatchCMax{0}) " +
                    "AND (" + Size1.ToString(CultureInfo.InvariantCulture) + ">=MatchCMin{0})))))";

      // The three per-slot alternatives are joined with OR, so a match in any one slot is enough.
      for (int i = 1; i <= 3; ++i)
        componentParts.Add(String.Format(part, i));

      return string.Join(" OR ", componentParts.ToArray());
    }

  }
}
