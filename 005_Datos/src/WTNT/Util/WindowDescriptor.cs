/*
 * Records a form's handle, type and title, and keeps these records in a dictionary keyed by
 * handle, with lookups by handle, exact title or exact type. Lookups never return an empty result:
 * a missing handle or no match throws WTItemNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;



namespace Datos.WTNT.Util
{
    public class WindowDescriptor
    {
        public IntPtr hwnd = IntPtr.Zero;
        public Type WindowClassType; 
        public string WindowTitle;

        public WindowDescriptor(IntPtr _hwnd, Type windowClassType, string windowTitle)
        {
            this.hwnd = _hwnd;
            this.WindowClassType = windowClassType;
            this.WindowTitle = windowTitle;
        }
        /// <summary>
        /// Reading form.Handle creates the window handle if it does not exist yet. The title is
        /// copied now, so later changes to form.Text are not seen by title lookups.
        /// </summary>
        public static WindowDescriptor GetWindowDescriptor(Form form)
        {
            // The handle is the form's own window handle, so each form is registered under its
            // own hwnd.
            return new WindowDescriptor(form.Handle, form.GetType(), form.Text);
        }
    }

    public class WindowManager : Dictionary<IntPtr,WindowDescriptor>
    {
        public void Register(WindowDescriptor wd)
        {
            // Registering a handle again replaces the earlier descriptor, while Unregister with an
            // unknown handle does nothing.
            this[wd.hwnd] = wd;
        }
        public void Unregister(WindowDescriptor wd)
        {
            this.Remove(wd.hwnd);
        }
        public WindowDescriptor GetByHWND(IntPtr _hwnd)
        {
            if (this.ContainsKey(_hwnd))
                return this[_hwnd];
            else
                throw new WTItemNotFoundException(String.Format("WindowDescriptor is not found for hwnd={0}",_hwnd));
        }
        public List<WindowDescriptor> GetByWindowTitle(string windowTitle)
        {
            List<WindowDescriptor> wdl = new List<WindowDescriptor>();
            foreach (WindowDescriptor wd in this.Values)
            {
                // Titles are compared with ordinal, case-sensitive equality.
                if (wd.WindowTitle == windowTitle)
                {
                    wdl.Add(wd);
                }
            }
            if (wdl.Count == 0) throw new WTItemNotFoundException(String.Format("WindowDescriptor is not found for WindowTitle='{0}'", windowTitle));
            return wdl;
        }
        public List<WindowDescriptor> GetByWindowClassType(Type type)
        {
            List<WindowDescriptor> wdl = new List<WindowDescriptor>();
            foreach (WindowDescriptor wd in this.Values)
            {
                // Only the exact type matches; instances of derived form classes are not returned
                // for a base type.
                if (wd.WindowClassType == type)
                {
                    wdl.Add(wd);
                }
            }
            if (wdl.Count == 0) 
                throw new WTItemNotFoundException(String.Format("WindowDescriptor is not found for WindowClassType='{0}'", type));
            return wdl;
        }        
    }

}
