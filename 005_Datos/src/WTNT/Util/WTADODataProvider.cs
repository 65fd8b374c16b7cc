/*
 * Keeps an ADO connection wrapper in step with the connection settings of the base provider. Each
 * override of Datasource, UserId and Password writes the new value to the wrapper first and then
 * to the base. SysDBPath reaches the wrapper only when the wrapper is an
 * MSJetADOConnectionWrapper. The wrapper field is initialised before the base constructor runs, so
 * the settings given to any constructor already reach the wrapper, and replacing it through
 * ADOConnWrapper does not copy values set earlier.
 */
#region

using Datos.WTNT.Util;

#endregion

namespace Datos.WTNT.Util {
    /// <summary>
    /// WTDataProvider making uses of ADO
    /// </summary>
    public class WTADODataProvider : WTDataProvider {
        private WTADOConnectionWrapper _ADOConnWrapper = new MSJetADOConnectionWrapper("","");
        public virtual WTADOConnectionWrapper ADOConnWrapper {
            get{ return _ADOConnWrapper;}
            set { _ADOConnWrapper = value;}
        }

        public WTADODataProvider(string serverPath,
                                 string sysDBPath) : this(serverPath, sysDBPath, "", "") {}

        public WTADODataProvider(string serverPath,
                                 string sysDBPath,
                                 string wtUser) : this(serverPath, sysDBPath, wtUser, "") {}

        public WTADODataProvider(string serverPath,
                                 string sysDBPath,
                                 string wtUser,
                                 string password) : base(serverPath, sysDBPath, wtUser, password) {}

        /// <summary>
        /// Copies the four settings of another provider; its connection is not shared, and a new
        /// one is built from those values.
        /// </summary>
        public WTADODataProvider(WTDataProvider wtdp) : this (wtdp.ServerPath, wtdp.SysDBPath, wtdp.WTUser, wtdp.Password){}

        public override string Datasource {
            get { return base.Datasource; }
            set {
                ADOConnWrapper.Datasource = value;
                base.Datasource = value;
            }
        }

        public override string SysDBPath {
            get { return base.SysDBPath; }
            set {
                if(ADOConnWrapper is MSJetADOConnectionWrapper) {
                    (ADOConnWrapper as MSJetADOConnectionWrapper).SystemDB = value;
                }
                base.SysDBPath = value;
            }
        }

        public override string UserId {
            get { return base.UserId; }
            set {
                ADOConnWrapper.UserId = value;
                base.UserId = value;
            }
        }

        public override string Password {
            get { return base.Password; }
            set {
                ADOConnWrapper.Password = value;
                base.Password = value;
            }
        }
    }
}
