namespace Datos.WTNT.Util
{
    /// <summary>
    /// This class extends the <see cref="Caller"/>-class and is used for communication between
    /// the WTT-Login-Form and any object which uses it. For big convenience it provides a private 
    /// strongly typed property which references the parent object. 
    /// Use this class to ensure security of datatypes in the method <see cref="Update"/>
    /// </summary>
    public class LoginFormCaller : Caller
    {
        /// <summary>
        /// Parent must be a UserLoginData, otherwise this cast throws InvalidCastException.
        /// </summary>
        public UserLoginData userLoginData { get { return (UserLoginData)Parent; } }

        public LoginFormCaller(object parentObject): base(parentObject) {}

        /// <summary>
        /// Copies the values into the existing parent object instead of replacing it, so callers
        /// holding that reference see the entered credentials.
        /// </summary>
        public override void Update(object result)
        {
            UserLoginData tmpuserLoginData = (UserLoginData)result;
            userLoginData.UserId = tmpuserLoginData.UserId;
            userLoginData.Password = tmpuserLoginData.Password;
        }
    } //class
} //namespace
