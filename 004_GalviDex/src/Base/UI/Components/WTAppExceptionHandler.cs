/*
 * Handles exceptions from the UI thread and from other threads by showing a message box, and
 * decides from the user's answer whether the application exits. OnUIThreadException and
 * OnNonUIThreadException match the thread-exception and unhandled-exception event signatures; both
 * call ProcessException. Whether a No button is offered, and whether the application exits, depend
 * on TempSettings' WTIsReady flag.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using GalviDex.Base.UI.Forms;

namespace GalviDex.Base.UI.Components
{
    // see http://msdn.microsoft.com/en-us/library/ms172202.aspx
    // see http://msdn.microsoft.com/en-us/library/system.windows.forms.application.setunhandledexceptionmode.aspx
    [ComVisible(false)]
    public class WTAppExceptionHandler
    {
        private readonly string ErrorMessage;

        public WTAppExceptionHandler(string errorMessage)
        {
            ErrorMessage = errorMessage;
        }

        public void OnUIThreadException(object sender, ThreadExceptionEventArgs t)
        {
            // UI thread
            ProcessException(t.Exception);
        }

        public void OnNonUIThreadException(object sender, UnhandledExceptionEventArgs t)
        {
            // Non-UI thread
            ProcessException(new WTException("Non-UI thread exception occured: {0}",
                                             new object[] { t.ExceptionObject }));
        }

        /// <summary>
        /// result starts as Cancel, so if the dialog itself throws, the fallback error display runs
        /// and Application.Exit is called, and the Cancel check below calls Exit once more.
        /// </summary>
        public void ProcessException(Exception e)
        {
            DialogResult result = DialogResult.Cancel;

            try
            {
                result = ShowThreadExceptionDialog(e);
            }
            catch
            {
                try
                {
                    WTForms.DisplayErrorInfo(e, true, true);
                }
                finally
                {
                    Application.Exit();
                }
            }
            // Yes or OK opens a details box whose Cancel button is labelled "=>Clipboard";
            // pressing it copies the product version and the full exception text.
            if (result == DialogResult.Yes || result == DialogResult.OK)
                if (new CMessageBox {BUT_OK="OK", BUT_CANCEL="=>Clipboard"}.Show(e.ToString(), "Detailed Error:", MessageBoxButtons.OKCancel, MessageBoxIcon.Information)
                    == DialogResult.Cancel)
                {
                    Clipboard.SetText(Application.ProductVersion.ToString()+"\n\n"+e.ToString());
                }

            // Example: when WTIsReady is true and the user picks No, nothing more happens and the
            // application keeps running; when WTIsReady is false, it exits whatever the answer.
            if (result == DialogResult.Cancel || !TempSettings.GetInstance().WTIsReady)
            {
                Application.Exit();
            }
        }

        private DialogResult ShowThreadExceptionDialog(Exception e)
        {
            CMessageBox cmb;
            MessageBoxButtons btn;

            // When WTIsReady is true the user gets three choices, Yes, No and Abort; otherwise
            // only OK, labelled Yes, and Abort are offered.
            if (TempSettings.GetInstance().WTIsReady)
            {
                cmb = new CMessageBox {BUT_YES="Yes", BUT_NO="No", BUT_CANCEL="Abort"};
                btn = MessageBoxButtons.YesNoCancel;
            }
            else
            {
                cmb = new CMessageBox {BUT_OK="Yes", BUT_CANCEL="Abort"};
                btn = MessageBoxButtons.OKCancel;
            }
         
            return cmb.Show((ErrorMessage + "\n\n" + e.Message + "\n\nDo you want to see further Information?"),
                                        WTForms.DefaultMessageHeader, btn, MessageBoxIcon.Stop);
        }
    }
}
