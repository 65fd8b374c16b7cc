/*
 * Builds the expert selection screen and launches a chosen expert program. Items come from the
 * expert-select query, and each gets a picture from the built-in WTE0 resource or from an image
 * file named WTE plus its number in the application root. Empty placeholder slots then pad the
 * list. FindFile resolves an item's program or database file and stores the path on the item,
 * which Run then launches, so FindFile must be called before Run.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using GalviDex.Base;
using GalviDex.Business.Interfaces;
using GalviDex.Models;
using GalviDex.resdata;

namespace GalviDex.Platform.Business.BusinessFacade
{
    [ComVisible(false)]
    public class ExpertFacade : BaseBusinessFacade, IExpertService
    {
        /// <summary>
        /// Only ExpertSelectModel is served, and list[0] must be the entity name string. Any other
        /// model type throws NotImplementedException.
        /// </summary>
        public T GetModel<T>(params object[] list) where T : BaseModel
        {
            if (typeof (T) == typeof(ExpertSelectModel))
                return (T) (object) GetExpertSelectModel((string)list[0]);
            throw new NotImplementedException();
        }

        private BaseModel GetExpertSelectModel(string toolOrPartEntityName)
        {
            ExpertSelectModel model = new ExpertSelectModel();
            WTDataProvider da = WTDataProvider.GetDefaultInstance();
            using (WTDataSet ds = da.OpenDataset(da.GetQuery.S_ExpertSelectForm()))
            {
                foreach (System.Data.DataRow row in ds.GetRows())
                {
                    var item = new ExpertItemModel(WTDataProvider.GetFieldValue<int>(row, "Nr"), toolOrPartEntityName);
                    item.Bitmap = FindPicture(item);
                    item.IsVisible = true;
                    model.ExpertItems.Add(item);
                }
            }
            // Pads with placeholders up to index 8, and only the slot at index loadedCount + 1 is
            // visible. With 3 loaded, slots 3 to 8 are added and slot 4 shows; with 8 loaded, the
            // single added slot stays hidden; with 9 or more, nothing is added.
            int loadedCount = model.ExpertItems.Count;
            for (int i = loadedCount; i <= 8; i++)
            {
                var item = new ExpertItemModel(0, "");
                if (loadedCount + 1 == i)
                {
                    item.IsVisible = true;
                }
                else
                {
                    item.IsVisible = false;
                }
                model.ExpertItems.Add(item);
            }
            return model;
        }

        public T Refresh<T>(T model) where T : BaseModel
        {
            throw new NotImplementedException();
        }

        public bool FindFile(ExpertItemModel model)
        {
            // Tries .exe, then .mde, then .mdb, and the first existing file wins. An empty path
            // marks "not found", which Run treats as nothing to launch.
            var suffixList = new[] {".exe", ".mde", ".mdb"};

            foreach (var suffix in suffixList)
            {
                var filePath = Path.Combine(WTIO.WTApplicationRootDirectory, @"WTE" + model.Nr + suffix);
                if (File.Exists(filePath))
                {
                    model.FullFilePath = filePath;
                    return true;
                }
            }
            model.FullFilePath = "";
            return false;
        }

        public void Run(ExpertItemModel model)
        {
            var filePath = model.FullFilePath;
            if (filePath != "")
            {
                new WTExpertAppLauncher(filePath, "WTExperts.NET")
                    .LaunchWTApp(String.Format(@"/entity:{0}", model.ToolOrPartEntityName), "", "");
            }
        }

        private Bitmap FindPicture(ExpertItemModel model)
        {
            // Number 0 uses the embedded WTE0 image, passed through a BMP stream. The
            // stream-backed bitmap is copied into a new Bitmap before disposal, because a Bitmap
            // read from a stream needs that stream to stay open.
            if (model.Nr == 0)
            {
                using (var ms = new MemoryStream())
                {
                    try
                    {
                        img.WTE0.Save(ms, ImageFormat.Bmp);
                        using (var streamBitmap = new Bitmap(ms))
                            return new Bitmap(streamBitmap);
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }
            }
            // Other numbers try .bmp, .png and .jpg in order. A file that fails to load is skipped
            // so the next extension gets a chance, and null means no picture.
            var suffixList = new[] {".bmp", ".png", ".jpg"};
            foreach (var suffix in suffixList)
            {
                var filePath = Path.Combine(WTIO.WTApplicationRootDirectory, @"WTE" + model.Nr + suffix);
                if (File.Exists(filePath))
                {
                    try
                    {
                        return new Bitmap(new MemoryStream(File.ReadAllBytes(filePath)));
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                }
            }
            return null;
        }
    }
}
