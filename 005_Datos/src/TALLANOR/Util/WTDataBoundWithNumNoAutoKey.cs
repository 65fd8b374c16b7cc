namespace Datos.TALLANOR.Util
{
    /// <summary>
    /// A WTDataBoundWithNoAutoKey whose numeric key is chosen by the code (not by the database).
    /// </summary>
    public class WTDataBoundWithNumNoAutoKey : WTDataBoundWithNoAutoKey
    {
        public WTDataBoundWithNumNoAutoKey() { }
        public WTDataBoundWithNumNoAutoKey(WTDataProvider wtdp) : base(wtdp) { }
    }
}
