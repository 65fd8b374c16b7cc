/*
 * Declares Win32 imports for posting and sending window messages, registering named messages and
 * checking for WOW64, along with related message constants. The three registered message ids are
 * fetched once, when the class is first initialized.
 */
using System;
using System.Runtime.InteropServices;

namespace Datos.WTNT.Util
{
    public partial class NativeMethods
    {
        //Constants
        public const int WM_USER = 0x400;
        public const int WM_APP_REGISTERED = 0xC000;
        public const int WM_SETREDRAW = 0x000B;



        [DllImport("user32")]
        public static extern int PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

        [DllImport("user32")]
        public static extern int SendMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);


        [DllImport("user32")]
        public static extern int RegisterWindowMessage(string message);

        [DllImport("kernel32")]
        public static extern IntPtr GetCurrentProcess();

        [DllImport("kernel32")]
        public static extern bool IsWow64Process(IntPtr hProcess, out int IsWow64Process);
        
        public static readonly IntPtr HWND_BROADCAST = new IntPtr(-1);

        /// <summary>
        /// RegisterWindowMessage returns the same id for the same string in every process of the
        /// session, so separate programs can exchange these messages.
        /// </summary>
        public static readonly int WM_CLOSEWTFORM = NativeMethods.RegisterWindowMessage("WM_CLOSEWTFORM");
        public static readonly int WM_CLOSEALLWTFORMS = NativeMethods.RegisterWindowMessage("WM_CLOSEALLWTFORMS");
        public static readonly int WM_RELOADCUTDATA = NativeMethods.RegisterWindowMessage("WM_RELOADCUTDATA");        

    }
}
