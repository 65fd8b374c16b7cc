/*
 * Finds, launches and loads the picture for a numbered helper program whose files are named WTE
 * plus the number under the application root directory. FindFile sets FullFilePath, which Run
 * depends on, and FindPicture fills Bitmap independently.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

using GalviDex.Base;

namespace GalviDex.ZendaVia
{
    public class Expert
    {
        public int Nr;
        public string FullFilePath;
        public byte[] Bitmap;
        public string ToolOrPartEntityName;

        Expert()
        { 

        }
        public Expert(int activeNr, string entity)
        {
            Nr = activeNr;
            ToolOrPartEntityName = entity;
        }
        public void Run()
        {
            if (FullFilePath != "")
            {
                // The entity name is handed to the launched program as a single /entity: argument.
                new WTExpertAppLauncher(FullFilePath).LaunchWTApp(string.Format("/entity:{0}", ToolOrPartEntityName), "", "");
            }
        }
        public bool FindFile()
        {
            // Extensions are tried in order and the first existing file wins; for Nr 3 it checks
            // WTE3.exe, then WTE3.mde, then WTE3.mdb.
            string[] Formats = { ".exe", ".mde", ".mdb" };
            foreach (string Format in Formats)
            {
                string FullPath = Path.Combine(WTIO.WTApplicationRootDirectory, $"WTE{Nr}{Format}");
                if (File.Exists(FullPath))
                {
                    FullFilePath = FullPath;
                    return true;
                }
            }
            // An empty path marks that nothing was found, so Run skips launching.
            FullFilePath = "";
            return false;
        }
        public void FindPicture()
        {
            // Number 0 uses a built-in resource image saved as BMP bytes rather than a file.
            if (Nr == 0)
            {
                using (var ms = new MemoryStream())
                {
                    resdata.img.WTE0.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
                    Bitmap = ms.ToArray();
                }
            }
            else
            {
                // If none of these files exists, Bitmap keeps its previous value.
                string[] Formats = { ".bmp", ".png", ".jpg" };
                foreach (string Format in Formats)
                {
                    string FullPath = Path.Combine(WTIO.WTApplicationRootDirectory, $"WTE{Nr}{Format}");
                    if (File.Exists(FullPath))
                    {
                        Bitmap = File.ReadAllBytes(FullPath);
                        break;
                    }
                }
            }
        }

    }
}
