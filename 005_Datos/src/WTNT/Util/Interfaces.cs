using System.Data.OleDb;
using System.Windows.Forms;

namespace Datos.WTNT.Util
{
    /// <summary>
    /// DBUpdate and DBDelete return int, while DBInsert returns long.
    /// </summary>
    public interface IWTDataBound
    {
        WTDataProvider WTDP { get; set; }
        void FillData(bool beQuiet);
        int DBUpdate();
        int DBDelete();
        long DBInsert();
    }

    /// <summary>
    /// Lets a type supply a WTDataBound instance in its place.
    /// </summary>
    public interface IWTDataBoundCompatible
    {
        WTDataBound GetWTDataBoundInstance();
    }

    /// <summary>
    /// Interface für Klassen, die <c>IWTDataBound</c>s halten.
    /// </summary>
    public interface IWTDataBoundList : IWTDataBoundCompatible
    {
        void DBAdd(WTDataBound foreignObject);
        void DBRemove(WTDataBound foreignObject);
        void Load();
        int Count { get; }
        void Clear();
        void DefaultSort();
    }

    /// <summary>
    /// Interface für Klassen, die einen Backgroundworker verwenden.
    /// </summary>
    public interface ICaller
    {
        object Parent { get; set; }
        // Methode, die der Backgroundworker das Ergebnis übergibt.
        void Update(object result);
    }

    /// <summary>
    /// Interface für Klassen, die in die Zwischablage kopiert
    /// werden können.
    /// </summary>
    public interface IClipboardable
    {
        string SelfToString();
        string SelfToHtml();
    }
}
