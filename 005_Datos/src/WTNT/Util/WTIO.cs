/*
 * Counts lines in a text file and finds copies of a named file by checking the immediate
 * subdirectories of a few base folders. FindWTFiles collects hits from the parent of the given
 * path and, when asked, from a default installation folder and the drive root. It then passes the
 * list to RemoveDuplicateWTFiles.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Datos.WTNT.Util
{
    public static class IOExtensions
    {
        public static int LinesInTextFile(string filePath)
        {
            int retVal = 0;
            using(StreamReader rdr = new StreamReader(filePath))
          {
              while (rdr.ReadLine()!=null)
                  retVal++;
              return retVal;
          }
        }
    }
    public static partial class WTIO
    {
        public static List<string> FindWTInstallations(string filename, string initialPath)
        {
            return FindWTFiles(filename, initialPath, true);
        }


        /// <summary>
        /// For example, initialPath C:\A\B searches C:\A\*\filename, which covers C:\A\B itself and
        /// its sibling folders; an initialPath that does not exist skips this step.
        /// </summary>
        public static List<string> FindWTFiles(string filename, string initialPath, bool searchInDefaults)
        {
            //search for Win-Test in the installation path (given path+parent dir)
            string parentDir = "";
            List<string> foundPaths = new List<string>();

            if (Directory.Exists(initialPath))
            {
                parentDir = Directory.GetParent(initialPath).ToString();
                FindWTFilesInSubdirs(filename, parentDir, foundPaths);
            }
            //then in default installation dirs
            if (searchInDefaults)
            {
                if (parentDir != @"C:\Program Files\DATOS" && Directory.Exists(@"C:\Program Files\DATOS"))
                    FindWTFilesInSubdirs(filename, (@"C:\Program Files\DATOS"), foundPaths);
                FindWTFilesInSubdirs(filename, @"C:\", foundPaths);
            }

            //remove duplicates
            return RemoveDuplicateWTFiles(foundPaths);
        }
        /// <summary>
        /// Keys are the paths with their first character upper-cased, so c:\x\f and C:\x\f collapse
        /// into the single entry C:\x\f. Empty strings are dropped, and the returned strings are
        /// these normalized keys.
        /// </summary>
        public static List<string> RemoveDuplicateWTFiles(List<string> strings)
            {
                //remove duplicates
                Dictionary<string, bool> dict = new Dictionary<string, bool>();
                foreach (string s in strings)
                {
                    if (s.Length > 0)
                    {
                        dict[Char.ToUpper(s[0]) + s.Substring(1)] = false; //first letter upper-cased, so drive letters compare case-insensitively
                    }
                }
                return new List<string>(dict.Keys);
            }
        /// <summary>
        /// Only one level below parentDir is checked. An exception from Directory.GetDirectories,
        /// such as for a folder without access, reaches the caller.
        /// </summary>
        static void FindWTFilesInSubdirs(string filename, string parentDir,
                List<string> foundPaths)
        {
            //for each subdir in parentDir, check if it contains filename
            foreach (string dirPath in Directory.GetDirectories(parentDir))
            {
                string dirFile = Path.Combine(dirPath, filename);
                if (File.Exists(dirFile))
                {
                    foundPaths.Add(dirFile);
                }
            }
        }
        public static string CurrentDir
        {
            get
            {
                // This is the folder of the executing assembly's file, which need not match the
                // process's working directory.
                return Path.GetDirectoryName( System.Reflection.Assembly.GetExecutingAssembly().Location); 
            }
        }
   }
}
