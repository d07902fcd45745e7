// Stand-in for the DevExpress WinForms controls used by AuditaNET (see Utils.cs): the layout control,
// which places each item's control (and its text) at the item's designer position.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutVisibility { Always, OnlyInCustomization }
}

namespace DevExpress.XtraLayout
{
    public enum SizeConstraintsType { Default, Custom }

    public abstract class BaseLayoutItem : Component, ISupportInitialize
    {
        public string Name { get; set; } = "";
        public string Text { get; set; } = "";
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public Size TextSize { get; set; }
        public bool TextVisible { get; set; } = true;
        public LayoutVisibility Visibility { get; set; }
        public bool AllowHotTrack { get; set; } = true;
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        internal bool FixedWidth => SizeConstraintsType == SizeConstraintsType.Custom && MaxSize.Width > 0 && MaxSize.Width == MinSize.Width;
        internal bool FixedHeight => SizeConstraintsType == SizeConstraintsType.Custom && MaxSize.Height > 0 && MaxSize.Height == MinSize.Height;
    }

    public class LayoutControlItem : BaseLayoutItem
    {
        public Control Control { get; set; }
    }

    public class EmptySpaceItem : BaseLayoutItem { }

    public class LayoutControlGroup : BaseLayoutItem
    {
        public OwnedCollection<BaseLayoutItem> Items { get; } = new OwnedCollection<BaseLayoutItem>();
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public bool GroupBordersVisible { get; set; } = true;
    }

    public class OptionsCustomizationForm
    {
        public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
    }

    /// <summary>
    /// Places the controls of the root group's items at their designer rectangles (10 px indent,
    /// 2 px padding, text on the left in TextSize.Width). Items touching the right or bottom edge
    /// of the root grow with the control unless their size is fixed (MinSize = MaxSize).
    /// </summary>
    public class LayoutControl : Control, ISupportInitialize, IStyleController
    {
        const int Indent = 10, ItemPadding = 2;
        readonly Dictionary<LayoutControlItem, Label> labels = new Dictionary<LayoutControlItem, Label>();

        public LayoutControlGroup Root { get; set; }
        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() => Arrange();

        SizeF scale = new SizeF(1, 1);

        protected override void OnLayout(LayoutEventArgs e) { base.OnLayout(e); Arrange(); }

        /// <summary>The form's automatic scaling also scales the designer rectangles of the items.</summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            scale = new SizeF(scale.Width * factor.Width, scale.Height * factor.Height);
            base.ScaleControl(factor, specified);
        }

        int X(int value) => (int)Math.Round(value * scale.Width);
        int Y(int value) => (int)Math.Round(value * scale.Height);

        void Arrange()
        {
            if (Root == null || Root.Size.IsEmpty) return;
            int designWidth = Root.Size.Width - 2 * Indent, designHeight = Root.Size.Height - 2 * Indent;
            int dx = ClientSize.Width - 2 * Indent - X(designWidth), dy = ClientSize.Height - 2 * Indent - Y(designHeight);
            foreach (var item in Root.Items)
            {
                if (!(item is LayoutControlItem layoutItem) || layoutItem.Control == null) continue;
                var bounds = new Rectangle(X(item.Location.X) + Indent, Y(item.Location.Y) + Indent, X(item.Size.Width), Y(item.Size.Height));
                if (!item.FixedWidth && item.Location.X + item.Size.Width >= designWidth) bounds.Width = Math.Max(0, bounds.Width + dx);
                if (!item.FixedHeight && item.Location.Y + item.Size.Height >= designHeight) bounds.Height = Math.Max(0, bounds.Height + dy);
                bounds.Inflate(-ItemPadding, -ItemPadding);
                var control = layoutItem.Control;
                if (control.Parent != this) Controls.Add(control);
                if (item.Visibility != LayoutVisibility.Always) { control.Visible = false; continue; }
                int textWidth = item.TextVisible && item.Text.Length > 0 ? Math.Max(X(item.TextSize.Width), TextRenderer.MeasureText(item.Text, Font).Width) + 5 : 0;
                if (textWidth > 0)
                {
                    if (!labels.TryGetValue(layoutItem, out var label))
                    {
                        labels[layoutItem] = label = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft };
                        Controls.Add(label);
                    }
                    label.Text = item.Text;
                    label.Bounds = new Rectangle(bounds.X, bounds.Y, textWidth, bounds.Height);
                }
                control.Bounds = new Rectangle(bounds.X + textWidth, bounds.Y, Math.Max(0, bounds.Width - textWidth), bounds.Height);
            }
        }
    }
}
