// Stand-in for the suite programs that the launchers of 004 start and that are not in this repository
// (DBManager\DBManager.exe, the experts WTE<n>.exe, export and shape experts, customer exit tools).
// Copied under the program's name, it appends its command line as one line to "<its file name>.args"
// beside itself and exits with 0. The real programs do their work on the database; no job reads it.
using System;
using System.IO;
using System.Reflection;

static class Program
{
    static int Main(string[] args)
    {
        string self = Assembly.GetEntryAssembly().Location;
        File.AppendAllText(self + ".args", string.Join(" ", args) + Environment.NewLine);
        return 0;
    }
}
