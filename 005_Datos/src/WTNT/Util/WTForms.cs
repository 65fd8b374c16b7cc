using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Data;
using Datos.WTNT.Controls;
using Datos.WTNT.Util.Controls;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Threading;

namespace Datos.WTNT.Util
{
	/// <summary>
	/// General-purpose UI utilities class.
	/// </summary>
	public static partial class WTForms
	{
		/// <summary>
		/// Main app form (MDI parent), used to implement suspendDrawing / resumeDrawing using WM_SETREDRAW
		/// </summary>
		public static Form MainAppForm = null;
		#region Binding

		/// <summary>
		/// Binds controls to a suitable data source field (using the WTForms rules: Controls can datasource from 
		/// dataset or object in this order: ctrl.DataMember, ctrl.tag, ctrl.name (_xxx_ form)).
		/// Useful to keep controls and data class in sync, but it can be used as well for frequent uses, such as 
		/// components to edit application settings (thus replacing advanced user settings class). 
		/// You can specifically define a format to be applied on values (each corresponding to a control, hence the array and
		/// list parameters)
		/// </summary>
		/// <param name="bindingSource"></param>
		/// <param name="ctrls"></param>
		/// <param name="formats"></param>
		public static void BindControls(BindingSource bindingSource, IList<Control> ctrls, string[] formats)
		{
			// The formats array is indexed in step with ctrls, so it must hold at least
			// ctrls.Count entries.
			BindingFormatsList bfl = new BindingFormatsList(ctrls.Count);
			for (int i = 0; i < ctrls.Count; i++)
				bfl.Add(new BindingFormat(GetDataSourceName(ctrls[i].Name), ctrls[i], formats[i]));
			bfl.Bind(bindingSource);
		}

		/// <summary>
		/// Binds controls to a suitable data source field (using the WTForms rules: Controls can datasource from 
		/// dataset or object in this order: ctrl.DataMember, ctrl.tag, ctrl.name (_xxx_ form)).
		/// Useful to keep controls and data class in sync, but it can be used as well for frequent uses, such as 
		/// components to edit application settings (thus replacing advanced user settings class). 
		/// </summary>
		/// <param name="bindingSource"></param>
		/// <param name="ctrls"></param>
		public static void BindControls(BindingSource bindingSource, IList<Control> ctrls)
		{
            BindingFormatsList bfl = new BindingFormatsList(ctrls.Count);
            foreach (Control c in ctrls)
                bfl.Add(new BindingFormat(GetDataSourceName(c.Name), c, "G"));
            bfl.Bind(bindingSource);
		}

		/// <summary>
		/// Binds controls to a suitable data source field (using the WTForms rules: Controls can datasource from 
		/// dataset or object in this order: ctrl.DataMember, ctrl.tag, ctrl.name (_xxx_ form)).
		/// Useful to keep controls and data class in sync, but it can be used as well for frequent uses, such as 
		/// components to edit application settings (thus replacing advanced user settings class). 
		/// </summary>
		/// <param name="bindingSource"></param>
		/// <param name="bindingFormats"></param>
		public static void BindControls(object bindingSource, BindingFormat[] bindingFormats)
		{
            BindingFormatsList bfl = new BindingFormatsList(bindingFormats);
            bfl.Bind(bindingSource);
		}

		/// <summary>
		/// Generates data source name out of control name.
		/// Note: this method has no checks so control must be checked for Name != null && Name != string.Empty
		/// </summary>
		/// <param name="ctrlName"></param>
		/// <returns>Data source field name</returns>
        private static string GetDataSourceName(string ctrlName)
        {
            // Takes the text between the first and second underscore: "_Name_" and "txt_Name" both
            // give "Name". A name with no underscore makes index 1 out of range and throws.
            return ctrlName.Split('_')[1];
        }

		/// <summary>
		/// Un-binds previously bound controls. 
		/// Useful to make sure (controls) won't have dependency from the objects they are bound to, which 
		/// may help the garbage collector collect the objects from memory.
		/// Note: this subroutine won't check null references for either controls or objects array.
		/// </summary>
		/// <param name="ctrls">Control array</param>
		public static void UnBindControls(Control[] ctrls)
		{
			foreach (Control ctrl in ctrls)
				ctrl.DataBindings.Clear();
		}

		/// <summary>
		/// Un-binds previously bound controls. 
		/// Useful to make sure (controls) won't have dependency from the objects they are bound to, which 
		/// may help the garbage collector collect the objects from memory.
		/// Note: this subroutine won't check null references for either controls or objects array.
		/// </summary>
		/// <param name="bfs">Binding format array</param>
		public static void UnBindControls(BindingFormat[] bfs)
		{
			foreach (BindingFormat bf in bfs)
				bf.Ctrl.DataBindings.Clear();
		}
		#endregion

		#region Message Boxes
		/// <summary>
		/// Display an error message box
		/// </summary>
		/// <param name="message">Message</param>
		/// <returns>Message box' dialog result</returns>
		public static DialogResult ShowErrorMessageBox(string message, WTLanguage wtlang)
		{
			return ShowErrorMessageBox(message, wtlang.GetMessageHeader());
		}

		public static DialogResult ShowErrorMessageBox(string message, string header)
		{
			// Show result
			return MessageBox.Show
				(message, header, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		/// <summary>
		/// Display an result message box
		/// </summary>
		/// <param name="message">Message</param>
		/// <returns>Message box' dialog result</returns>
		public static DialogResult ShowResultMessageBox(string message, WTLanguage wtlang)
		{
			return ShowResultMessageBox(message, wtlang.GetMessageHeader());
		}

		public static DialogResult ShowResultMessageBox(string message, string header)
		{
			// Show result
			return MessageBox.Show(message, header, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
		}

		/// <summary>
		/// Display an info message box
		/// </summary>
		/// <param name="message">Message</param>
		/// <returns>Message box' dialog result</returns>
		public static DialogResult ShowInfoMessageBox(string message, WTLanguage wtlang)
		{
			return ShowInfoMessageBox(message, wtlang.GetMessageHeader());
		}

		public static DialogResult ShowInfoMessageBox(string message, string header)
		{
			// Show result
			return MessageBox.Show(message, header, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		public static DialogResult ShowInfoOKCancelMessageBox(string message, string header)
		{
			// Show result
			return MessageBox.Show(message, header, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
		}

		public static DialogResult ShowWarningMessageBox(string message, WTLanguage wtlang)
		{
			return MessageBox.Show(message, wtlang.GetMessageHeader(), MessageBoxButtons.OK,
				MessageBoxIcon.Exclamation);
		}

		public static void ErrorMsgBox(string errMsg)
		{
			MessageBox.Show(errMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

        /// <summary>
        /// Displays the exception's message; if it has an inner exception, offers to show more information.
        /// </summary>
        /// <returns></returns>
        public static void DisplayErrorInfo(Exception ex)
        {
            // Falls back to a fixed header when no language object exists yet, so this can run
            // before the application is set up.
            string hdr = (WTApplication.WTLang == null) ? "Application error" : WTApplication.WTLang.GetMessageHeader();
            
            // The extra-info prompt is offered only when there is an inner exception; if OK is
            // chosen the full chain and call stack are shown.
            if (ex.InnerException != null)
            {
                if (WTForms.ShowResultMessageBox
                        ("An error has occured:\n" + ex.Message +
                        "\n\nDo you want to see more information?",
                        hdr) == DialogResult.OK)
                    WTForms.DisplayExtErrorInfo(ex, true, true);
            }
            else
                WTForms.ShowErrorMessageBox("An error has occured:\n" + ex.Message, hdr);
        }

        /// <summary>
        /// If exception has an inner exception, add its message and the inner exception message - recursively.
        /// </summary>
        /// <returns></returns>
        public static void DisplayExtErrorInfo(Exception ex, bool displayInnerExceptionsAsWell, bool displayCallStack)
        {
            string msg;
            string hdr = (WTApplication.WTLang == null) ? "Application error" : WTApplication.WTLang.GetMessageHeader();
            
            if (displayInnerExceptionsAsWell)
                msg = GetInnerExceptionsMessages(ex);
            else
                msg = ex.Message;
            
            if (displayCallStack)
                if (ex.StackTrace != null)
                    msg += "\n\nCall stack:\n" + ex.StackTrace;

            WTForms.ShowErrorMessageBox(msg, hdr);
        }

        private static string GetInnerExceptionsMessages(Exception ex)
        {
            // Messages are joined outermost first, separated by blank lines, following
            // InnerException to the end of the chain.
            string msg = ex.Message;
            if (ex.InnerException != null)
                return msg + "\n\n" + GetInnerExceptionsMessages(ex.InnerException);
            else
                return msg;
        }
		#endregion

		#region Save / load controls and forms position and size to/from the registry
		/// <summary>
		/// Get registry key name to store windows position into.
		/// Basically "$HKCU\Software\Datos\<app>\WindowPos\<mdichildname/childname/formname>
		/// </summary>
		/// <param name="frm"></param>
		/// <returns></returns>
		private static string GetWindowPosRegistryKey(string app, WTForm frm)
		{
			return string.Format("{0}\\{1}\\WindowPos\\{2}",
			   "HKEY_CURRENT_USER\\Software\\Datos", app, frm.StorablePosAndSizeID);
		}

		/// <summary>
		/// Save given form's position in the registry
		/// </summary>
		/// <param name="frm"></param>
		public static void SaveWindowPos(string app, WTForm frm)
		{
			// MDI children store their position under "mdiX"/"mdiY" so a form shown both inside
			// and outside an MDI parent keeps two separate positions; the size and state values
			// have no such prefix.
			string mdi=string.Empty;
			// Note: we're supposing here an MDI child form has MDI parent (which is true)
			if (frm.MdiParent != null)
				mdi = "mdi";
			
			Registry.SetValue(GetWindowPosRegistryKey(app, frm), mdi + "X", frm.Location.X);
			Registry.SetValue(GetWindowPosRegistryKey(app, frm), mdi + "Y", frm.Location.Y);
		}

		/// <summary>
		/// Save given form's size in the registry
		/// </summary>
		/// <param name="frm"></param>
		public static void SaveWindowSize(string app, WTForm frm)
		{
			Registry.SetValue(GetWindowPosRegistryKey(app, frm), "W", frm.Size.Width);
			Registry.SetValue(GetWindowPosRegistryKey(app, frm), "H", frm.Size.Height);
		}

		/// <summary>
		/// Save given form's maximized / minimized value in the registry - formwindowstate
		/// </summary>
		/// <param name="frm"></param>
		public static void SaveMaxWindowState(string app, WTForm frm)
		{
			Registry.SetValue(GetWindowPosRegistryKey(app, frm), "S", (int)frm.WindowState);
		}

		/// <summary>
		/// Get form's saved location (starting point / left-top)
		/// </summary>
		/// <param name="frm"></param>
		/// <returns></returns>
		public static Point GetSavedWindowPos(string app, WTForm frm)
		{
            string regkey = GetWindowPosRegistryKey(app, frm);
            int x = frm.Location.X;
			int y = frm.Location.Y;
            string mdi=string.Empty;
			// Note: we're supposing here an MDI child form has MDI parent (which is true)
			if (frm.MdiParent != null)
				mdi = "mdi";

			try
			{
				// Asks for short.MinValue as the default so an absent value can be told apart from
				// a saved one; any real coordinate is assumed to stay above it. A null return
				// means the key itself is missing, which is treated the same way.
				object o = Registry.GetValue(regkey, mdi + "X", (int)short.MinValue);
				if (o == null)
					x = short.MinValue;
				else
					x = (int)o;

				o = Registry.GetValue(regkey, mdi + "Y", (int)short.MinValue);
				if (o == null)
					y = short.MinValue;
				else
					y = (int)o;				
			}
			catch
			{
			}
			
			// Only X is checked: if X was saved but Y was not, Y keeps short.MinValue and is
			// returned as is. A cast failure in the try leaves the form's current location, so no
			// exception is thrown in that case.
			if (x == short.MinValue)
				throw new WTItemNotFoundException("Location (X,Y) values haven't been ever saved for the form: " + frm.Name);
			
			return new Point(x,y);				
		}

		/// <summary>
		/// Get form's saved size (Width, Heigth)
		/// </summary>
		/// <param name="frm"></param>
		/// <returns></returns>
		public static Size GetSavedWindowSize(string app, WTForm frm)
		{
            string regkey = GetWindowPosRegistryKey(app, frm);
            int w = frm.Size.Width;
			int h = frm.Size.Height;

			try
			{
				// The current size is the default, so a missing value keeps it. A non-int registry
				// value makes the cast throw, and the empty catch then keeps whatever was read
				// before the failure.
				w = (int)Registry.GetValue(regkey, "W", w);
				h = (int)Registry.GetValue(regkey, "H", h);
			}
			catch
			{
			}

			// Clamps to the form's limits. A zero MaximumSize means "no limit", hence the > 0
			// checks; MinimumSize of 0 never raises the value. Example: saved W=200 with
			// MinimumSize.Width=400 gives 400.
			if (w < frm.MinimumSize.Width)
				w = frm.MinimumSize.Width;
			if (h < frm.MinimumSize.Height)
				h = frm.MinimumSize.Height;
			if ((w > frm.MaximumSize.Width) && (frm.MaximumSize.Width > 0))
				w = frm.MaximumSize.Width;
			if ((h > frm.MaximumSize.Height) && (frm.MaximumSize.Height > 0))
				h = frm.MaximumSize.Height;

			return new Size(w, h);
		}

		/// <summary>
		/// Get form's maximized / minimized value from the registry - formwindowstate
		/// </summary>
		/// <param name="frm"></param>
		/// <returns></returns>
		public static FormWindowState GetSavedMaxWindowState(string app, WTForm frm)
		{
            string regkey = GetWindowPosRegistryKey(app, frm);
            FormWindowState state = FormWindowState.Normal;

			try
			{
				// The default is boxed as a FormWindowState, but a stored value comes back as a
				// boxed int, which unboxes to the enum since int is its underlying type.
				state = (FormWindowState)Registry.GetValue(regkey, "S", state);
			}
			catch
			{
			}

			// A saved minimized state is restored as Normal so the window does not reopen out of
			// sight.
			if (state == FormWindowState.Minimized)
				return FormWindowState.Normal;

			return state;
		}
		#endregion

		#region Locking
		public static void SetLocked(Control ctrl, int level)
		{
			SetLocked(ctrl, level, -1);
		}

		/// <summary>
		/// Sets control's and it's subcontrols visibility.
		/// Interprets and works only with L-xx key ( 'Tag' property) values locks
		/// </summary>
		/// <param name="ctrl"></param>
		/// <param name="level"></param>
		public static void SetLocked(Control ctrl, int level, int upLevel)
		{
			// detect control value
			int ctrLockLevel = getLockLevel(ctrl);
			
			// A control without its own L tag inherits its parent's level, so a tag on a panel
			// applies to all its children. The top call passes -1, so untagged roots stay
			// unlocked.
			if(ctrLockLevel == -1)
				ctrLockLevel = upLevel;
			
			// A control counts as locked when its level is above the requested level. Example: tag
			// "L5" with level 3 gives 5-3=2 > 0, so locked; level 5 or more unlocks it.
			bool isLocked = (ctrLockLevel - level) > 0;

			// Children are processed before the control itself, each with this control's resolved
			// level as the inherited one.
			foreach (Control c in ctrl.Controls)
				SetLocked(c, level, ctrLockLevel);

			// Check for locks
			if (ctrLockLevel > 0)
			{
				// Text boxes and WTComboBox are made read-only rather than disabled, so their text
				// stays readable and selectable; other supported types are disabled. Any other
				// control type is left unchanged.
				if (ctrl is TextBox)
					((TextBox)ctrl).ReadOnly = isLocked;
				else if (ctrl is WTComboBox)
					((WTComboBox)ctrl).ReadOnly = isLocked;
				else if (ctrl is ComboBox)
					((ComboBox)ctrl).Enabled = !isLocked;
				else if (ctrl is Button)
					((Button)ctrl).Enabled = !isLocked;
				else if (ctrl is CheckBox)
					((CheckBox)ctrl).Enabled = !isLocked;
			}
		}

		/// <summary>
		/// Retrieves lock value of control's Tag property (-1 if any problems getting the value).
		/// </summary>
		/// <param name="ctrl"></param>
		/// <returns></returns>
		private static int getLockLevel(Control ctrl)
		{
			if (ctrl.Tag == null)
				return -1;

			int locklevel = -1;
			// Tag words are separated by spaces or slashes, e.g. "L3 x/y". The first word starting
			// with L that parses as a 16-bit number wins; words like "Label" fail the parse and
			// are skipped.
			foreach (string s in ctrl.Tag.ToString().Split(new char[] { ' ', '/' }))
				if (s.ToUpper().StartsWith("L"))
				{
					try
					{
						// Trim removes only the literal 'L' characters at both ends, so "L12"
						// gives 12, and "LL4" gives 4.
						locklevel = System.Convert.ToInt16(s.ToUpper().Trim(new char[] { 'L' }));
					}
					catch
					{
						continue;
					}
					return locklevel;
				}

			return -1;
		}
		#endregion

		#region Form positioning
		/// <summary>
		/// Moves form to the center of the screen.
		/// </summary>
		/// <param name="form"></param>
		public static void CenterOnScreen(Form form)
		{
			Screen screen = Screen.PrimaryScreen;
			form.Left = (screen.Bounds.Width - form.Width) / 2;
			form.Top = (screen.Bounds.Height - form.Height) / 2;
		}

		/// <summary>
		/// Moves form to the center of its owner.
		/// If it has no owner, it equals to CenterOnScreen
		/// </summary>
		/// <param name="form"></param>
		public static void CenterByOwner(Form form)
		{
			if (form.Owner == null)
			{
				CenterOnScreen(form);
				return;
			}
			form.Left = form.Owner.Left + form.Owner.Width / 2 - form.Width / 2;
			form.Top = form.Owner.Top + form.Owner.Height / 2 - form.Height / 2;
			FixPosition(form);
		}

		/// <summary>
		/// Moves form to be in a visible screen area
		/// </summary>
		/// <param name="form"></param>
		public static void FixPosition(Form f)
		{
			Rectangle workingArea = Screen.GetWorkingArea(f);
			// Each edge is moved only when more than half the form is outside the working area; a
			// form that is mostly visible is left where it is.
			if (f.Top > workingArea.Bottom - f.Height / 2)
				f.Top = workingArea.Bottom - f.Height;
			if (f.Top < workingArea.Top)
				f.Top = workingArea.Top;
			if (f.Left > workingArea.Right - f.Width / 2)
				f.Left = workingArea.Right - f.Width;
			// Uses Right, so the form is pulled back once more than half its width lies left of
			// the working area.
			if (f.Right < workingArea.Left + f.Width / 2)
				f.Left = workingArea.Left;
		}
		#endregion

        #region Suspend / resume drawing

        public static void SuspendDrawing(Control control)
        {
            // WM_SETREDRAW is always sent to MainAppForm, not to the control argument, so
            // MainAppForm must be set before use; the whole main window stops repainting until
            // ResumeDrawing.
            NativeMethods.SendMessage(MainAppForm.Handle, (int)Msgs.WM_SETREDRAW, new IntPtr(0), IntPtr.Zero);
        }

        public static void ResumeDrawing(Control control)
        {
            NativeMethods.SendMessage(MainAppForm.Handle, (int)Msgs.WM_SETREDRAW, new IntPtr(1), IntPtr.Zero);
            // Redrawing turned back on does not repaint by itself, so the control is refreshed
            // explicitly.
            control.Refresh();
        }

        #endregion

        #region Stuff copied from WinCC version's external tools

		#region File Dialog Boxes
		/// <summary>
		/// Asks user for a file path for UI Report file.
		/// The reference is returned as the parameter.
		/// </summary>
		/// <param name="title">FileSaveDialog Title</param>
		public static string AskUserForSaveFilePath(string initialDir, string title, string filter)
		{
			return AskUserForFilePath(new SaveFileDialog { AddExtension=true }, initialDir, title, filter);
		}

		/// <summary>
		/// Asks user for a file path for UI Report file.
		/// The reference is returned as the parameter.
		/// </summary>
		/// <param name="title">FileSaveDialog Title</param>
		public static string AskUserForSaveFilePath(string initialDir, string initialFileName, string title, string filter)
		{
			return AskUserForFilePath(new SaveFileDialog { AddExtension = true, FileName = initialFileName }, initialDir, title, filter);
		}

		/// <summary>
		/// Asks user for a file path for UI Report file.
		/// The reference is returned as the parameter.
		/// </summary>
		/// <param name="title">FileSaveDialog Title</param>
		public static string AskUserForOpenFilePath(string initialDir, string title, string filter)
		{
            return AskUserForFilePath(new OpenFileDialog { Multiselect = false }, initialDir, title, filter);
		}

        /// <summary>
        /// Asks user for a file path for UI Report file.
        /// The reference is returned as the parameter.
        /// </summary>
        /// <param name="title">FileSaveDialog Title</param>
        public static string AskUserForOpenFilePath(string initialDir, string initialFileName, string title, string filter)
        {
            return AskUserForFilePath(new OpenFileDialog { Multiselect = false, FileName = initialFileName }, 
                                       initialDir, title, filter);
        }

		public static string AskUserForFilePath(FileDialog fd, string initialDir, string title, string filter)
		{
			fd.InitialDirectory = initialDir;
			fd.Filter = filter;
			fd.Title = title;

			// Cancelling is reported with WTUserAbortException instead of an empty string, so
			// callers must catch it.
			if (fd.ShowDialog() == DialogResult.OK)
				return fd.FileName;
			else
				throw new WTUserAbortException("User cancelled file selection dialog");
		}

		/// <summary>
		/// Asks user for a folder path.
		/// </summary>
		/// <param name="rootFolder">Initial root folder</param>
		/// <param name="title">Dialog Description</param>
		/// <returns></returns>
		public static string AskUserForFolderPath(Environment.SpecialFolder rootFolder, string title, string SelectedPath)
		{
			FolderBrowserDialog FolderBrowserDialog = new FolderBrowserDialog();

			FolderBrowserDialog.RootFolder = rootFolder;
			FolderBrowserDialog.Description = title;
			// SelectedPath is set only for a non-empty value, leaving the dialog's own default
			// otherwise.
			if (!string.IsNullOrEmpty(SelectedPath))
				FolderBrowserDialog.SelectedPath = SelectedPath;

			if (FolderBrowserDialog.ShowDialog() == DialogResult.OK)
				return FolderBrowserDialog.SelectedPath;
			else
				throw new WTUserAbortException("User cancelled folder selection dialog");
		}
		#endregion


		#region Platform dependencies
		#region WTRC
		/// <summary>
		/// Checks if WTRC is enabled, and enables / disables controls
		/// specified in parameter accordingly.
		/// </summary>
		/// <param name="wtdbpath"></param>
		/// <param name="tdrcControls"></param>
		/// <returns></returns>
		public static bool EnableTDRCControls(string wtdbpath, Control[] tdrcControls)
		{
			bool wtrc = WTApplication.IsWTRCEnabled;

			foreach (Control c in tdrcControls)
				c.Enabled = wtrc;

			return wtrc;
		}

		/// <summary>
		/// Checks for TDRC enabled, license = Professional, and le restriction on server/project
		/// </summary>
		/// <param name="wtdbpath"></param>
		/// <param name="tdrcControls"></param>
		/// <returns></returns>
		public static bool EnableTDRCControls(string wtdbpath, Control[] tdrcControls, bool trackingEnabled, int? ownerNr)
		{
			WTRCToolIniProtection wtrcprot = new WTRCToolIniProtection(wtdbpath);
			// A null owner number passes; otherwise only owner 0 passes.
			bool licenceOK = ownerNr == null ? true : ownerNr.Value == 0;
			// All four conditions must hold; the controls are then enabled or disabled together,
			// and the same flag is returned.
			bool wtrc = WTRegistryProtection.GetInstance().GetLicense() == WTKeyLicense.Professional && wtrcprot.IsLOk() && trackingEnabled && licenceOK;

			foreach (Control c in tdrcControls)
				c.Enabled = wtrc;

			return wtrc;
		}
		#endregion


		#region Presetting
		/// <summary>
		/// Visible controls that aren't available by default and need the PresettingTool to be accessed
		/// </summary>
		/// <param name="wtdbpath"></param>
		/// <param name="presettingControls"></param>
		/// <returns>"License ok and presetting Tool available" flag</returns>
		public static bool AdjustPresettingControls(string wtdbpath, Control[] presettingControls)
		{
			//Evaluate presetting conditions
			WTPresettingAppLauncher pre = new WTPresettingAppLauncher(0, "");
			PresettingIniProtection preIniProtection = new PresettingIniProtection(wtdbpath);
			bool presettingOK = (pre.AppFileExists &&
								 WTRegistryProtection.GetInstance().GetLicense() == WTKeyLicense.Professional &&
								 preIniProtection.IsLOk());

			//Active/Inactive presetting controls
			foreach (Control c in presettingControls)
				if (c is Label)
					(c as Label).Visible = presettingOK;
				else if (c is Button)
					(c as Button).Enabled = presettingOK;

			return presettingOK;
		}
		#endregion


		#endregion
		#endregion

        #region Bound control utilities
        /// <summary>
        /// Recusively calls an action for all controls (including children) 
        /// </summary>
        /// <param name="control"></param>
        /// <param name="action"></param>
        public static void RecurseControls(Control control, Action<Control> action)
        {
            try
            {
                action(control);
                foreach (Control childControl in control.Controls)
                    RecurseControls(childControl, action);
            }
            catch (Exception ex)
            {
                WTDebug.Exception2Console(ex);
                // Rethrowing with "throw ex" resets the stack trace to this method, and each
                // recursion level logs the same exception again on the way up.
                throw ex;
            }
        }

        /// <summary>
        /// Checks if the given control has a binding / is bound
        /// </summary>
        /// <param name="ctrl"></param>
        /// <returns></returns>
        public static bool IsBound(Control ctrl)
        {
            return ctrl.DataBindings.Count > 0;
        }

        /// <summary>
        /// Re-reads the 'text' property from the database. 
        /// It doesn't do any other action on other properties (obviously), and does it only on the 
        /// first binding.
        /// It's useful when using controls that have formatting and you don't want to validate on every 
        /// keypress.
        /// </summary>
        /// <param name="ctrl"></param>
        public static void RefreshBoundValue(Control ctrl)
        {
            // Only the first binding is re-read; other bindings on the control are left as they
            // are.
            if (IsBound(ctrl))
                ctrl.DataBindings[0].ReadValue();
        }
        #endregion
    }

	/// <summary>
	/// Class representing a binding between a binding source field and a UI control
	/// </summary>
    public class BindingFormat
    {
        public string FieldName;
        public Control Ctrl;
        public string DGVColumnName;
        public string Format;
        public object Default;
        /// <summary>
        /// Int16.MaxValue marks "no explicit maximum"; Bind leaves the TextBox MaxLength unchanged
        /// for it.
        /// </summary>
        public int MaxLength=Int16.MaxValue;

        public BindingFormat(string fieldName, Control ctrl)
        {
            this.FieldName = fieldName;
            this.Ctrl = ctrl;
            // The grid column name defaults to the field name so GetFormatByColumnName finds the
            // entry without extra setup.
            this.DGVColumnName = FieldName;
            this.Format = "G";
            this.Default = null;
        }

        public BindingFormat(string fieldName, Control ctrl, object defaultValue)
        {
            this.FieldName = fieldName;
            this.Ctrl = ctrl;
            this.DGVColumnName = FieldName;
            this.Format = "G";
            this.Default = defaultValue;
        }

        public BindingFormat(string fieldName, Control ctrl, int maxLength)
        {
            this.FieldName = fieldName;
            this.Ctrl = ctrl;
            this.DGVColumnName = FieldName;
            this.Format = "G";
            this.MaxLength = maxLength;
        }

        public BindingFormat(string fieldName, Control ctrl, string fmt)
        {
            this.FieldName = fieldName;
            this.Ctrl = ctrl;
            this.DGVColumnName = FieldName;
            this.Format = fmt;
            this.Default = null;
        }

        public BindingFormat(string fieldName, Control ctrl, string fmt, object defaultValue)
        {
            this.FieldName = fieldName;
            this.Ctrl = ctrl;
            this.DGVColumnName = FieldName;
            this.Format = fmt;
            this.Default = defaultValue;
        }

        public BindingFormat(string fieldName, Control ctrl, string dgvColumnName, string fmt)
        {
            this.FieldName = fieldName;
            this.Ctrl = ctrl;
            this.DGVColumnName = dgvColumnName;
            this.Format = fmt;
            this.Default = null;
        }

        public BindingFormat(string fieldName, Control ctrl, string dgvColumnName, string fmt, object defaultValue)
        {
            this.FieldName = fieldName;
            this.Ctrl = ctrl;
            this.DGVColumnName = dgvColumnName;
            this.Format = fmt;
            this.Default = defaultValue;
        }

        /// <summary>
        /// Gets a format by source dataset's Column.
        /// Used to get it based on a Datagridview cell's column name
        /// </summary>
        /// <param name="bindingFormats"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public static string GetFormatByColumnName(BindingFormat[] bindingFormats, string columnName)
        {
            foreach (BindingFormat bf in bindingFormats)
                if (bf.DGVColumnName == columnName)
                    return bf.Format;

            // "G" is returned when no entry matches, the same general format the constructors use
            // by default.
            return "G";
        }
    }

	/// <summary>
	/// Collection class allowing binding controls using the same rules as 'binded tables'.
	/// It must be instantiated anyway since it is a collection.
	/// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class BindingFormatsList : System.Collections.Generic.List<BindingFormat>
    {
        public bool Changed;

        public BindingFormatsList()
        {
        }

        public BindingFormatsList(IEnumerable<BindingFormat> collection) : base(collection)
        {
        }

        public BindingFormatsList(int capacity) : base(capacity)
        {
        }

        public void AnyControlChanged(object sender, EventArgs e)
        {
            Changed = true;
        }

		public void Bind(object bindingSource)
		{
			// Each control is bound on its own; an ArgumentException (for instance a field name
			// the source lacks) is logged and skipped so the remaining controls are still bound.
			// Other exception types propagate.
			foreach (BindingFormat bf in this)
				try
				{
                    // The bound property depends on the control type. The checks run in order, so
                    // the TextBox test must stay after the more specific types, and any unlisted
                    // control falls through to a plain Text binding.
                    if (bf.Ctrl is CheckBox)
                        bf.Ctrl.DataBindings.Add(
                            "Checked", bindingSource, bf.FieldName, true);
                    else if (bf.Ctrl is IntEnumRadioButton || (bf.Ctrl is ShortEnumRadioButton))
                        bf.Ctrl.DataBindings.Add(
                            "CheckedValue", bindingSource, bf.FieldName, false);
					else if ((bf.Ctrl is ComboBox) || (bf.Ctrl is WTComboBox) || (bf.Ctrl is MultiColumnComboBox))
                        bf.Ctrl.DataBindings.Add(
                            "SelectedValue", bindingSource, bf.FieldName, true);
                    else if (bf.Ctrl is PictureBox)
                        bf.Ctrl.DataBindings.Add(
                            "Image", bindingSource, bf.FieldName,false);
                    else if (bf.Ctrl is AxWTComp)
                        bf.Ctrl.DataBindings.Add(
                            "Value", bindingSource, bf.FieldName, false);
                    else if (bf.Ctrl is TextBox)
                    {
                        Binding b = new Binding("Text", bindingSource, bf.FieldName, true,
                             DataSourceUpdateMode.OnPropertyChanged, bf.Default, bf.Format);
                        bf.Ctrl.DataBindings.Add(b);
                        // Int16.MaxValue is the field's initial value and means "not set", so
                        // MaxLength is applied only when a constructor gave one.
                        if(bf.MaxLength != Int16.MaxValue)
                            (bf.Ctrl as TextBox).MaxLength = bf.MaxLength;
                    }
                    else
                    {
                        Binding b = new Binding("Text", bindingSource, bf.FieldName, true,
                                 DataSourceUpdateMode.OnPropertyChanged, bf.Default, bf.Format);
                        bf.Ctrl.DataBindings.Add(b);
                    }

                    // set "untouched" controls such as MultiColumnComboBox a not null string value so the binding engine knows where to bind
                    if (bf.Ctrl is IBoundControl)
                        (bf.Ctrl as IBoundControl).DataMember = bf.FieldName;
                    
                    // Only the first binding is changed, which is the one just added when the
                    // control had no earlier bindings.
                    if (bf.Default != null) // set a proper DB value so the DB won't be updated with an invalid value
                        bf.Ctrl.DataBindings[0].DataSourceNullValue = bf.Default;                        
				}
				catch (ArgumentException ex)
				{
					WTDebug.Exception2Console(ex);
				}
		}

		/// <summary>
		/// Un-binds previously bound controls. 
		/// Useful to make sure (controls) won't have dependency from the objects they are bound to, which 
		/// may help the garbage collector collect the objects from memory.
		/// </summary>
		public void UnBind()
		{
			foreach (BindingFormat bf in this)
				bf.Ctrl.DataBindings.Clear();
		}
    }

    #region Class for Using Cursor Options
    public class WaitingCursor: IDisposable
    {
        Cursor cursor; Control Ctrl;
        public WaitingCursor(Control ctrl=null) { 
			Ctrl = ctrl;
			if (ctrl == null)
			{
				// With no control, the cursor is changed globally and restored from the value
				// saved here; with a control, only that control's cursor is changed.
				cursor = Cursor.Current;
				Cursor.Current=Cursors.WaitCursor;
			}
			else
			{
				cursor = Ctrl.Cursor;
				ctrl.Cursor = Cursors.WaitCursor;
				ctrl.UseWaitCursor=true;
			}
            // DoEvents pumps pending messages so the cursor change shows at once, before the
            // caller's long work starts.
            Application.DoEvents();
        }

        public void Dispose() {
            if (Ctrl == null)
                Cursor.Current = cursor;
            else
			{
                Ctrl.Cursor = cursor;
				Ctrl.UseWaitCursor=false;
			}
            Application.DoEvents();
        }
    }
    #endregion

    public class WMEventArgs : EventArgs
    {
        public int msg;
        public int wParam;
        public int lParam;

        public WMEventArgs(int _msg, int _wParam, int _lParam)
        {
            msg = _msg;
            // The order of assignment does not matter; each field takes the argument of the same
            // name.
            lParam = _lParam;
            wParam = _wParam;
        }
    }

    public static class ControlExtensions
    {
        public static Color ErrorColor = Color.Pink;
 
        public static int BlinkDuration = 500; //  ms

        public static void Blink( this Control tb ) {

          Color BackColor = tb.BackColor;
          tb.BackColor = ErrorColor;
          tb.Refresh();
          // Sleeps on the calling thread, normally the UI thread, so the form stops responding for
          // BlinkDuration (500 ms by default). The Refresh calls are needed because no paint
          // message is handled while it sleeps.
          Thread.Sleep(BlinkDuration);
          tb.BackColor = BackColor;
          tb.Refresh();
         }
    }
}
