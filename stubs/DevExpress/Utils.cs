// Stand-in for the DevExpress WinForms controls used by AuditaNET, built on System.Windows.Forms;
// only the members the project uses.
//
// Files: Utils.cs (appearance, formats, images, tooltips, enums), XtraBars.cs (ribbon, bar items,
// navigation pane), XtraEditors.cs (editors, panels, repository items), XtraGrid.cs (grid on a
// DataGridView), XtraLayout.cs (layout control), XtraSplashScreen.cs (wait form manager).
// Members that only change the look keep their value; the behaviour the code relies on is real.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
    public enum SummaryItemType { Count }
    public enum UnboundColumnType { Bound, Boolean }
}

namespace DevExpress.Utils.Menu
{
    /// <summary>Marker for the object that editors use for their context menus (the ribbon).</summary>
    public interface IDXMenuManager { }
}

// Namespaces that first-commit files import without using any of their types.
namespace DevExpress.XtraLayout.Customization { internal static class NamespaceMarker { } }
namespace DevExpress.XtraPivotGrid.Data { internal static class NamespaceMarker { } }

namespace DevExpress.XtraPrinting.HtmlExport.Native
{
    public static class DXHttpUtility
    {
        public static string UrlDecode(string s) => System.Net.WebUtility.UrlDecode(s);
    }
}

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True }
    public enum HorzAlignment { Default, Far }
    public enum FormatType { None, Numeric, DateTime }

    /// <summary>Format used to show a value: FormatString is a .NET format ("c2", "yyyy-MM-dd").</summary>
    public class FormatInfo
    {
        public string FormatString { get; set; } = "";
        public FormatType FormatType { get; set; }

        internal string Format(object value)
        {
            if (value == null || value is DBNull) return "";
            if (FormatType != FormatType.None && FormatString.Length > 0 && value is IFormattable f)
                return f.ToString(FormatString, null);
            return value.ToString();
        }
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }

    /// <summary>Colours and font of a control, a row or a cell. Changed lets the owner repaint.</summary>
    public class AppearanceObject
    {
        Font font; Color foreColor, backColor;
        internal event EventHandler Changed;
        public Font Font { get => font; set { font = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public Color ForeColor { get => foreColor; set { foreColor = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public Color BackColor { get => backColor; set { backColor = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
    }

    /// <summary>Serialized image list kept in a form's .resx. A missing stream (null) gives no images.</summary>
    [Serializable]
    public class ImageCollectionStreamer
    {
        readonly List<Image> images;
        public ImageCollectionStreamer(params Image[] images) { this.images = new List<Image>(images ?? new Image[0]); }
        internal IList<Image> Images => images;
    }

    /// <summary>Images of an ImageCollection, by index or key. Keys can be named before images exist.</summary>
    public class ImageCollectionImages
    {
        readonly List<Image> images = new List<Image>();
        readonly Dictionary<int, string> keys = new Dictionary<int, string>();
        public int Count => images.Count;
        public Image this[int index] => index >= 0 && index < images.Count ? images[index] : null;
        public void Add(Image image) => images.Add(image);
        public void SetKeyName(int index, string name) => keys[index] = name;
        internal void Clear() => images.Clear();
    }

    public class ImageCollection : Component, ISupportInitialize
    {
        ImageCollectionStreamer stream;
        public ImageCollection() { }
        public ImageCollection(IContainer container) { container?.Add(this); }
        public Size ImageSize { get; set; } = new Size(16, 16);
        public ImageCollectionImages Images { get; } = new ImageCollectionImages();
        public ImageCollectionStreamer ImageStream
        {
            get => stream;
            set
            {
                stream = value;
                Images.Clear();
                if (value != null) foreach (var image in value.Images) Images.Add(image);
            }
        }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public abstract class BaseToolTipItem
    {
        public int LeftIndent { get; set; }
        internal virtual string PlainText => "";
    }
    public class ToolTipItem : BaseToolTipItem
    {
        public string Text { get; set; } = "";
        internal override string PlainText => Text;
    }
    public class ToolTipTitleItem : ToolTipItem { }
    public class ToolTipSeparatorItem : BaseToolTipItem
    {
        internal override string PlainText => "—";
    }

    /// <summary>Rich tooltip; shown as plain text (one line per item) on ribbon buttons and editors.</summary>
    public class SuperToolTip
    {
        public List<BaseToolTipItem> Items { get; } = new List<BaseToolTipItem>();
        internal string ToPlainText()
        {
            var lines = new List<string>();
            foreach (var item in Items) lines.Add(item.PlainText);
            return string.Join(Environment.NewLine, lines);
        }
    }
}

namespace DevExpress.Utils
{
    /// <summary>Collection with AddRange that tells its owner about each added element.</summary>
    public class OwnedCollection<T> : System.Collections.ObjectModel.Collection<T>
    {
        internal Action<T> Added;
        internal Action Changed;
        public void AddRange(T[] items) { foreach (var item in items) Add(item); }
        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Added?.Invoke(item);
            Changed?.Invoke();
        }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(); }
        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(); }
    }
}
