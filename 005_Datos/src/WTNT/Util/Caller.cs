namespace Datos.WTNT.Util
{
    /// <summary>
    /// Hands a result from a called form back to the object that opened it.
    /// </summary>
    public class Caller : ICaller
    {
        public Caller() { }
        public Caller(object parent) { Parent = parent; }

        public object Parent { get; set; }

        public virtual void Update(object result) { }
    }

    /// <summary>
    /// A caller that takes no result.
    /// </summary>
    public class DummyCaller : Caller
    {
    }
}
