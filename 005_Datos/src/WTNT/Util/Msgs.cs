namespace Datos.WTNT.Util
{
    /// <summary>
    /// Window messages sent by WTForms.
    /// </summary>
    public enum Msgs
    {
        WM_SETREDRAW = NativeMethods.WM_SETREDRAW
    }
}
