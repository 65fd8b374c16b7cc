// Stand-in for the WTComp drawing component (a COM server with its interop assembly WTCOMPLib and
// ActiveX wrapper AxWTCOMPLib, not available here), compiled as source into Datos. It keeps the
// drawing bytes; a picture System.Drawing can read is re-encoded to the size asked for, anything
// else (the component's own drawing format) gives a blank picture. The DXF export writes the
// outline of the view's metafile geometry.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;

namespace WTCOMPLib
{
    // The members of the component's interop types that Datos calls, managed.

    public enum tagWTCompActionType
    {
        wtaGeneralConfig = 7
    }

    public enum tagWTCompConfig_DisplayFlags
    {
        wtcActiveXDisplay_Stretched = 2
    }

    /// <summary>
    /// An action for the drawing control: its kind and named settings.
    /// </summary>
    public interface WTComp_Action
    {
        void type(object actionType);
        void @set(string attributeName, object value);
        object @get(string attributeName);
    }

    public class WTComp_ActionClass : WTComp_Action
    {
        private object actionType;
        private readonly System.Collections.Generic.Dictionary<string, object> values = new System.Collections.Generic.Dictionary<string, object>();

        public void type(object actionType) { this.actionType = actionType; }

        public object getType() { return actionType; }

        public void @set(string attributeName, object value) { values[attributeName] = value; }

        public object @get(string attributeName)
        {
            object v;
            return values.TryGetValue(attributeName, out v) ? v : null;
        }
    }
}

namespace AxWTCOMPLib
{
    /// <summary>
    /// Stand-in for the drawing control: shows the drawing bytes when they are a picture
    /// System.Drawing can read, else a blank area.
    /// </summary>
    public class AxWTComp : System.Windows.Forms.Control, System.ComponentModel.ISupportInitialize
    {
        private object _value;
        private bool dirty;

        public object value
        {
            get { return _value; }
            set { _value = value; Invalidate(); }
        }

        public System.Windows.Forms.AxHost.State OcxState { get; set; }

        public bool isDirty() { return dirty; }

        public void markAsChanged(bool changed) { dirty = changed; }

        /// <summary>
        /// Display and interaction settings; nothing to apply to a plain picture.
        /// </summary>
        public void run(object action) { }

        public void showMainWindow() { }

        public void BeginInit() { }

        public void EndInit() { }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            byte[] bytes = _value as byte[];
            if (bytes == null || bytes.Length == 0)
                return;
            try
            {
                using (var img = Image.FromStream(new MemoryStream(bytes)))
                    e.Graphics.DrawImage(img, ClientRectangle);
            }
            catch (ArgumentException)
            {
                // not a picture: the component's own format, not drawable here
            }
        }
    }
}

namespace Datos.WTNT.Util
{
    public class WTComp
    {
        private byte[] data;
        private IMetafileGeometry geometry;

        public void set_bin_data(byte[] bytes)
        {
            data = bytes;
        }

        public void setConfigForBitmaps() { }

        public void set_config_by_view(WTCompViewType view, IMetafileGeometry geometry)
        {
            this.geometry = geometry;
        }

        public byte[] get_jpeg(int width, int height, int quality)
        {
            return Render(width, height, ImageFormat.Jpeg);
        }

        public byte[] get_png(int width, int height, int quality)
        {
            return Render(width, height, ImageFormat.Png);
        }

        private byte[] Render(int width, int height, ImageFormat format)
        {
            Image source = null;
            try
            {
                if (data != null && data.Length > 0)
                    source = Image.FromStream(new MemoryStream(data));
            }
            catch (ArgumentException)
            {
                source = null;
            }
            if (width <= 0) width = source != null ? source.Width : 91;
            if (height <= 0) height = source != null ? source.Height : 69;
            using (var bmp = new Bitmap(width, height))
            using (var g = Graphics.FromImage(bmp))
            using (var ms = new MemoryStream())
            {
                g.Clear(Color.White);
                if (source != null)
                    g.DrawImage(source, 0, 0, width, height);
                bmp.Save(ms, format);
                return ms.ToArray();
            }
        }

        public void write_dxf(string dxfFile, string configFile, IMetafileGeometry geometry)
        {
            IMetafileGeometry g = geometry ?? this.geometry;
            if (g == null)
                throw new WTCOMInteropException("No view geometry for the DXF export");
            float x0 = g.OriginX, y0 = g.OriginY, x1 = x0 + g.Width, y1 = y0 + g.Height;
            var sb = new StringBuilder("0\nSECTION\n2\nENTITIES\n");
            Line(sb, x0, y0, x1, y0);
            Line(sb, x1, y0, x1, y1);
            Line(sb, x1, y1, x0, y1);
            Line(sb, x0, y1, x0, y0);
            sb.Append("0\nENDSEC\n0\nEOF\n");
            File.WriteAllText(dxfFile, sb.ToString());
        }

        private static void Line(StringBuilder sb, float xa, float ya, float xb, float yb)
        {
            sb.AppendFormat(CultureInfo.InvariantCulture, "0\nLINE\n8\n0\n10\n{0}\n20\n{1}\n11\n{2}\n21\n{3}\n", xa, ya, xb, yb);
        }
    }
}
