namespace Datos.WTNT.Util
{
    /// <summary>
    /// A user's logon: the data the login dialog hands back.
    /// </summary>
    public class UserLoginData
    {
        public virtual string UserId { get; set; } = "";
        public virtual string Password { get; set; } = "";
    }

    /// <summary>
    /// A logon to one data source.
    /// </summary>
    public class ConnectionData : UserLoginData
    {
        public virtual string Datasource { get; set; } = "";
    }
}
