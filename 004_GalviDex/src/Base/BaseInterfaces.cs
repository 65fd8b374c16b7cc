/*
 * Declares the contracts that let forms, controls and data objects call one another without
 * concrete types: control translation, expression evaluation, settings storage, BLOB display
 * checks, data binding to a WTDataProvider and main-form control. Evaluation runs from
 * IEvaluatorFabric, which returns an IEvaluator for an expression, to GetExpressionResult, which
 * takes an IEvaluatableEntity for property values and an ICounter for a counter.
 */
using System.Data;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GalviDex.Base
{
    [ComVisible(false)]
    public delegate void ErrorReporter(string message);

    [ComVisible(false)]
    public interface IClipboardable
    {
        string SelfToString();
        string SelfToHtml();
    }

    [ComVisible(false)]
    public interface ICounter
    {
        int Counter { get; set; }
    }

    [ComVisible(false)]
    public interface IEvaluatableEntity
    {
        string GetPropertyValueForEvaluation(string propertyName);
    }

    [ComVisible(false)]
    public interface IEvaluator
    {
        /// <summary>
        /// Every parameter is optional and defaults to null, so callers name only the ones they
        /// supply, for example GetExpressionResult(entityDataProvider: e).
        /// </summary>
        object GetExpressionResult(string _expression = null, IEvaluatableEntity entityDataProvider = null, object context = null, ICounter counterProvider = null, string value = null);
    }

    [ComVisible(false)]
    public interface IEvaluatorFabric
    {
        IEvaluator GetEvaluator(string expression, IEvaluatableEntity entityDataProvider = null);
    }

    [ComVisible(false)]
    public interface ITranslator
    {
        void Translate();
        void Translate(Control ctrl);
        void Translate(Control ctrl, bool translateChildren);
    }

    [ComVisible(false)]
    public interface IFormTranslator : ITranslator
    {
        ContainerControl _containerControl { get; set; }
    }

    [ComVisible(false)]
    public interface IHasBLOBMember
    {
        string BLOBDescriptionName1 { get; }
        string BLOBDescriptionName2 { get; }
        bool IsBLOBSizeAcceptable(string BLOBName, string filter);
        bool DisplayingOfAllBLOBEntriesRequested();
        bool DisplayOneBLOBEntry(DataRow drow);
    }

    [ComVisible(false)]
    public interface IMetafileGeometry
    {
        float OriginX { get; set; }
        float OriginY { get; set; }
        float Width { get; set; }
        float Height { get; set; }
    }

    [ComVisible(false)]
    public interface INewDataApplicable
    {
        void ApplyNewData(string newID);
    }

    [ComVisible(false)]
    public interface IPropertyLabelProvider
    {
        string GetPropertyLabel(string propertyName);
    }

    [ComVisible(false)]
    public interface IQueryProvider
    {
        string GetQueryByPropertyName(string propName);
    }

    [ComVisible(false)]
    public interface ISettingsContainer
    {
        void SetSetting(string settingName, object value);
        /// <summary>
        /// defaultValue defaults to default(T), so a call that omits it supplies null for reference
        /// types and 0 or false for value types.
        /// </summary>
        T GetSetting<T>(string settingName, T defaultValue = default(T));
        bool SettingExists(string settingName);
    }

    [ComVisible(false)]
    public interface IWTDataBound
    {
        WTDataProvider WTDP { get; set; }
        void FillData(bool beQuiet);
        int DBUpdate();
        int DBDelete();
        int DBInsert();
    }

    [ComVisible(false)]
    public interface IWTDataBoundCompatible
    {
        WTDataBound GetWTDataBoundInstance();
    }

    /// <summary>
    /// Extends IWTDataBoundCompatible, so every list can also hand out a WTDataBound through
    /// GetWTDataBoundInstance; DBAdd and DBRemove take WTDataBound items.
    /// </summary>
    [ComVisible(false)]
    public interface IWTDataBoundList : IWTDataBoundCompatible
    {
        void DBAdd(WTDataBound foreignObject);
        void DBRemove(WTDataBound foreignObject);
        void Load();
        void Clear();
        void DefaultSort();
        int Count { get; }
    }

    [ComVisible(false)]
    public interface IWTMainForm
    {
        void CloseAllSubforms(Form except);
        bool MenuLocked { get; set; }
    }
}
