using System.Drawing;

// The images of the title bar and of the master-data header. The image files are not in the
// repository: each is a plain glyph drawn in code, under the name the code uses.
namespace GalviDex.Base.Properties
{
    internal static class Resources
    {
        internal static Bitmap lbl_Maximize => Glyph.Draw(16, g => g.DrawRectangle(Glyph.Pen, 3, 3, 9, 9));
        internal static Bitmap lbl_Minimize => Glyph.Draw(16, g => g.DrawLine(Glyph.Pen, 3, 12, 12, 12));
        internal static Bitmap lbl_Close => Glyph.Draw(16, g => { g.DrawLine(Glyph.Pen, 3, 3, 12, 12); g.DrawLine(Glyph.Pen, 12, 3, 3, 12); });
    }
}

namespace GalviDex.Base
{
    internal static class Glyph
    {
        internal static readonly Pen Pen = new Pen(Color.DimGray, 2);

        internal static Bitmap Draw(int size, System.Action<Graphics> draw)
        {
            var bmp = new Bitmap(size, size);
            using (Graphics g = Graphics.FromImage(bmp))
                draw(g);
            return bmp;
        }

        internal static Bitmap Text(int size, string text)
        {
            return Draw(size, g =>
            {
                using (var font = new Font(FontFamily.GenericSansSerif, size / 2f, FontStyle.Bold, GraphicsUnit.Pixel))
                    g.DrawString(text, font, Brushes.DimGray, 1, size / 4f);
            });
        }
    }

    internal static class cmono
    {
        internal static Bitmap QuestionButton_16x16 => Glyph.Text(16, "?");
        internal static Bitmap ButtonArrowAUp_24x24 => Glyph.Draw(24, g => g.FillPolygon(Brushes.DimGray, new[] { new Point(12, 4), new Point(20, 18), new Point(4, 18) }));
        internal static Bitmap ButtonArrowADown_24x24 => Glyph.Draw(24, g => g.FillPolygon(Brushes.DimGray, new[] { new Point(4, 6), new Point(20, 6), new Point(12, 20) }));
        internal static Bitmap BackToSearch_24x24 => Glyph.Text(24, "<");
        internal static Bitmap Diskette_24x24 => Glyph.Draw(24, g => g.DrawRectangle(Glyph.Pen, 4, 4, 16, 16));
        internal static Bitmap Trashcan_24x24 => Glyph.Text(24, "X");
        internal static Bitmap Printer_24x24 => Glyph.Text(24, "P");
        internal static Bitmap DocumentEmpty_24x24 => Glyph.Draw(24, g => g.DrawRectangle(Glyph.Pen, 6, 3, 12, 18));
        internal static Bitmap TwoDocuments_24x24 => Glyph.Draw(24, g => { g.DrawRectangle(Glyph.Pen, 3, 3, 11, 15); g.DrawRectangle(Glyph.Pen, 9, 7, 11, 15); });
        internal static Bitmap Lock_24x24 => Glyph.Text(24, "L");
    }
}
