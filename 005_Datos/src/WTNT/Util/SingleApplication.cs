using System.Diagnostics;

namespace Datos.WTNT.Util
{
    /// <summary>
    /// Column sizes of query parameters: System lets the provider take the size of the type.
    /// </summary>
    public static class ColumnSize
    {
        public const int System = 0;
    }

    /// <summary>
    /// Helpers for a program that keeps one window of a kind across its running instances.
    /// </summary>
    public static class SingleApplication
    {
        /// <summary>
        /// Asks the main window with this title of every other running instance of this program
        /// to close.
        /// </summary>
        public static void CloseOtherInstanceWindow(string title)
        {
            Process current = Process.GetCurrentProcess();
            foreach (Process p in Process.GetProcessesByName(current.ProcessName))
            {
                using (p)
                {
                    if (p.Id != current.Id && p.MainWindowTitle == title)
                        p.CloseMainWindow();
                }
            }
        }
    }
}
