/*
 * Watches one integer registry value through a WMI RegistryValueChangeEvent query and raises
 * RegistryValueChanged with the value read back from the registry. Subclasses supply the hive, key
 * path and value name. StartWatching first reports the current value and starts the watcher only
 * when that value exists; each event arrival then reads the value again and raises it.
 * WindowReqWatcher runs a callback for a nonzero value and writes 0 back.
 */
using System;
using System.Management;
using Microsoft.Win32;
using MethodBase = System.Reflection.MethodBase;

namespace Datos.WTNT.Util
{

    /// <summary>
    /// Runs a .NET event query loop waiting for change of registry value
    /// which Window title is to be changed
    /// </summary>
    /// 
    public abstract class WTRegistryValueWatcher
    {
        protected static readonly Logger log =
           LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected ManagementEventWatcher Watcher;
        protected string WatchedValueName; //set in constructor

        private EventHandler<ValueEventArgs<Int32>> registryValueChanged;
        protected abstract string RegistryRoot {get;}
        protected abstract string KeyPath {get;}

       
        public WTRegistryValueWatcher(){}

        /// <summary>
        /// EventArrived is raised on a background thread, so RegistryValueChanged handlers run off
        /// the UI thread; nothing is raised if the value is gone by then.
        /// </summary>
        protected void WatchedValueChanged(object sender,
          EventArrivedEventArgs e)
        {
            if (WatchedRegValue != null)
            {
                OnRegistryValueChanged(new ValueEventArgs<Int32>(WatchedRegValue.Value));
            }

        }
        protected virtual string WatcherQueryString
        {
            get
            {
                // Backslashes and single quotes are escaped because WQL string literals use the
                // backslash as an escape character, so a key path A\B is sent as A\\B. The hive is
                // inserted unescaped.
                return
                    string.Format("SELECT * FROM " +
                                   "RegistryValueChangeEvent WHERE " +
                                   "Hive='{0}' AND " +
                                   "KeyPath='{1}' AND " +
                                   "ValueName = '{2}'", RegistryRoot, KeyPath.Replace("\\", "\\\\").Replace("'", "\\'"),
                                   (WatchedValueName ?? "").Replace("\\", "\\\\").Replace("'", "\\'"));
            }
        }


        /// <summary>
        /// Provides Event Hook that will be signaled periodinally by the waiting thread when any of registry values changes
        /// </summary>
        public event EventHandler<ValueEventArgs<Int32>> RegistryValueChanged
        {
            add { registryValueChanged += value; }
            remove { registryValueChanged -= value; }
            
        }
       
        protected void OnRegistryValueChanged(ValueEventArgs<Int32> e)
        {
            // Copying the delegate first keeps a handler that is removed on another thread,
            // between the check and the call, from causing a null call.
            EventHandler<ValueEventArgs<Int32>> temp = registryValueChanged;
            if (temp != null)
                temp(this, e);
        }
        private Int32? WatchedRegValue
        {
            get
            {
                // Registry.GetValue yields null when the value or key is missing; a value that is
                // not a DWORD makes the cast throw.
                return (Int32?)Registry.GetValue(RegistryRoot + "\\" + KeyPath, WatchedValueName, null);

            }
        }
        public void ResetWatchedValue()
        {
            if (Watcher != null)
            {
                Watcher.Stop();
            }
            // The 0 is written even when no watcher has been started; Stop and Start are called
            // only around an existing one.
            Registry.SetValue(RegistryRoot + "\\" + KeyPath, WatchedValueName, 0);

            if (Watcher != null)
            {
                Watcher.Start();
            }


        }


        public void StartWatching()
        {
            // Handlers receive the current value at once. If it is absent, the method logs and
            // returns before any watcher exists, and StopWatching and ResetWatchedValue then find
            // Watcher null.
            if (WatchedRegValue != null)
            {
                OnRegistryValueChanged(new ValueEventArgs<Int32>((Int32)WatchedRegValue));
            }

            else
            {

                log.Info("Registry value '" + RegistryRoot + "\\" + KeyPath + "\\" + WatchedValueName +  "' not found. Aborting start of watcher.");
                return;
            }



            WqlEventQuery q = new WqlEventQuery(WatcherQueryString);
            {
                ManagementScope scope = new ManagementScope("ROOT\\DEFAULT");


                Watcher = new ManagementEventWatcher(scope, q);

                {
                    Watcher.EventArrived +=
                        new EventArrivedEventHandler(WatchedValueChanged);
                    Watcher.Start();
                }
            }
        }
        public void StopWatching()
        {
            if (Watcher != null)
                Watcher.Stop();
        }

    }

    /// <summary>
    /// Injects WindowReq registry watcher as a concrete implementation of  WTRegistryValueWatcher
    /// Event on Value Change:  RegistryValueChanged (value=windowNo, 0 if sent by someone else)
    /// </summary>
    public class WindowReqWatcher: WTRegistryValueWatcher
    {
        //stores callback for NotifyIconDblClick (Real MainForm of WT is HIDDEN/NOT available otherwise)
        public delegate void ShowAndLoadActiveEntityDelegate();
        public ShowAndLoadActiveEntityDelegate ShowAndLoadActiveEntity;


        public WindowReqWatcher(string WindowReqValueName, ShowAndLoadActiveEntityDelegate FormLoadDelagate=null)
            : base()
        {
            this.WatchedValueName = WindowReqValueName;
            this.ShowAndLoadActiveEntity = FormLoadDelagate;
        }

        // overriden superclass properties to be WindowReq-specific
        protected override string RegistryRoot
        {
            // The registry event provider does not accept HKEY_CURRENT_USER as a hive, so the
            // current user's keys are reached through HKEY_USERS and the user's SID.
            get { return "HKEY_USERS"; }
        }
        protected override string KeyPath
        {
            get
            {
                System.Security.Principal.WindowsIdentity wi = System.Security.Principal.WindowsIdentity.GetCurrent();
                // wi.User formats as the SID string, so the key path starts with the current
                // user's SID.
                return wi.User+"\\SOFTWARE\\DATOS\\LanriNor\\WindowReq";
            }
        }

        /// <summary>
        /// A value of 0 is ignored, so the 0 written by ResetWatchedValue does not start another
        /// reload. Any other value runs the callback, logs any exception it throws and always
        /// resets the value.
        /// </summary>
        public void ReloadForm(int id)
        {
            if (id!=0) //Do nothing if sent by WTWatch (0), else execute ShowAndLoadActiveEntity()
            {
                try
                {
                    if (this.ShowAndLoadActiveEntity != null)
                        this.ShowAndLoadActiveEntity();
                }
                catch (Exception ex)
                {
                    WTRegistryValueWatcher.log.Error("Error while loading " + this.WatchedValueName, ex);
                }
                finally
                {
                    ResetWatchedValue();
                }

            }
            
        }

        /// <summary>
        /// The signature matches FormClosingEventHandler so this method can be attached to a form's
        /// FormClosing event.
        /// </summary>
        public void StopWatcher(object o, System.Windows.Forms.FormClosingEventArgs e)
        {
            this.StopWatching();
        }

       

    }
}
