using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace ToolExport.Tests
{
    /// <summary>
    /// Clicks a button of another program's window on the X display (Mono gives each control an X window
    /// named after its text): the way a test presses OK in the export program the add-in starts.
    /// </summary>
    static class X11
    {
        [DllImport("libX11")] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11")] static extern int XCloseDisplay(IntPtr display);
        [DllImport("libX11")] static extern IntPtr XDefaultRootWindow(IntPtr display);
        [DllImport("libX11")] static extern int XQueryTree(IntPtr display, IntPtr w, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);
        [DllImport("libX11")] static extern int XFetchName(IntPtr display, IntPtr w, out IntPtr name);
        [DllImport("libX11")] static extern int XGetWindowAttributes(IntPtr display, IntPtr w, IntPtr attributes);
        [DllImport("libX11")] static extern int XSendEvent(IntPtr display, IntPtr w, bool propagate, IntPtr mask, ref XButtonEvent e);
        [DllImport("libX11")] static extern int XFlush(IntPtr display);

        [StructLayout(LayoutKind.Sequential)]
        struct XButtonEvent
        {
            public int type; public IntPtr serial; public bool send_event; public IntPtr display, window, root, subwindow, time;
            public int x, y, x_root, y_root; public uint state, button; public bool same_screen;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)] public IntPtr[] pad;
        }

        /// <summary>Waits up to the timeout for a shown button with the text and clicks it; false when none appeared.</summary>
        public static bool Click(string text, int timeoutMs = 60000)
        {
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            try
            {
                for (int waited = 0; waited < timeoutMs; waited += 200)
                {
                    Thread.Sleep(200);
                    IntPtr w = Find(display, XDefaultRootWindow(display), text);
                    if (w == IntPtr.Zero)
                        continue;
                    Thread.Sleep(500);
                    XQueryTree(display, w, out _, out _, out IntPtr children, out int count);
                    IntPtr target = count > 0 ? Marshal.ReadIntPtr(children) : w;  // the client window takes the mouse
                    foreach (int type in new[] { 4, 5 })  // ButtonPress, ButtonRelease
                    {
                        var e = new XButtonEvent { type = type, display = display, window = target, root = XDefaultRootWindow(display),
                            x = 5, y = 5, button = 1, same_screen = true, pad = new IntPtr[24] };
                        XSendEvent(display, target, true, (IntPtr)(type == 4 ? 4 : 8), ref e);
                    }
                    XFlush(display);
                    return true;
                }
                return false;
            }
            finally
            {
                XCloseDisplay(display);
            }
        }

        /// <summary>Whether the shown button with the text is gone within the timeout.</summary>
        public static bool Gone(string text, int timeoutMs = 10000)
        {
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            try
            {
                for (int waited = 0; waited < timeoutMs; waited += 200)
                {
                    if (Find(display, XDefaultRootWindow(display), text) == IntPtr.Zero)
                        return true;
                    Thread.Sleep(200);
                }
                return false;
            }
            finally
            {
                XCloseDisplay(display);
            }
        }

        static IntPtr Find(IntPtr display, IntPtr w, string text)
        {
            if (XFetchName(display, w, out IntPtr name) != 0 && name != IntPtr.Zero && Marshal.PtrToStringAnsi(name) == text && Viewable(display, w))
                return w;
            XQueryTree(display, w, out _, out _, out IntPtr children, out int count);
            for (int i = count - 1; i >= 0; i--)  // top-most first: the newest program's window
            {
                IntPtr found = Find(display, Marshal.ReadIntPtr(children, i * IntPtr.Size), text);
                if (found != IntPtr.Zero)
                    return found;
            }
            return IntPtr.Zero;
        }

        // XWindowAttributes.map_state (offset 92 on 64-bit) is IsViewable (2): the window and its parents are shown
        static bool Viewable(IntPtr display, IntPtr w)
        {
            IntPtr attributes = Marshal.AllocHGlobal(256);
            try
            {
                return XGetWindowAttributes(display, w, attributes) != 0 && Marshal.ReadInt32(attributes, 92) == 2;
            }
            finally
            {
                Marshal.FreeHGlobal(attributes);
            }
        }
    }
}
