using System;

namespace Datos.TALLANOR.Util
{
    /// <summary>
    /// A WTDataBoundWithNoAutoKey whose key is a number the code chooses: an entity inserted with
    /// key 0 gets the highest key in the table plus one.
    /// </summary>
    public class WTDataBoundWithNumNoAutoKey : WTDataBoundWithNoAutoKey
    {
        public WTDataBoundWithNumNoAutoKey() { }
        public WTDataBoundWithNumNoAutoKey(WTDataProvider wtdp) : base(wtdp) { }

        public override long DBInsert(out int affected)
        {
            object key = GetKeyValue();
            if (key != null && !(key is string) && Convert.ToInt64(key) == 0)
                SetKeyValue(Convert.ChangeType(GetLastKey(false) + 1, key.GetType()));
            return base.DBInsert(out affected);
        }
    }
}
