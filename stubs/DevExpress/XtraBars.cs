// Stand-in for the DevExpress WinForms controls used by AuditaNET (see Utils.cs): ribbon, bar items
// and navigation pane, built on ToolStrip and Panel.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public class BarItemImageOptions
    {
        internal Action Changed;
        Image largeImage; int largeImageIndex = -1;
        public Image LargeImage { get => largeImage; set { largeImage = value; Changed?.Invoke(); } }
        public int LargeImageIndex { get => largeImageIndex; set { largeImageIndex = value; Changed?.Invoke(); } }
    }

    /// <summary>
    /// A command shown as one ToolStripItem per place it is linked (ribbon group, status bar).
    /// Each ToolStripItem has the BarItem in its Tag.
    /// </summary>
    public abstract class BarItem : Component
    {
        string caption = "";
        bool enabled = true;
        BarItemVisibility visibility;
        SuperToolTip superTip;
        internal readonly List<ToolStripItem> Views = new List<ToolStripItem>();
        internal RibbonControl Ribbon;

        protected BarItem() { ImageOptions.Changed = UpdateViews; }

        public int Id { get; set; }
        public string Name { get; set; } = "";
        public RibbonItemStyles RibbonStyle { get; set; }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public string Caption { get => caption; set { caption = value ?? ""; UpdateViews(); } }
        public bool Enabled { get => enabled; set { enabled = value; UpdateViews(); } }
        public BarItemVisibility Visibility { get => visibility; set { visibility = value; UpdateViews(); } }
        public SuperToolTip SuperTip { get => superTip; set { superTip = value; UpdateViews(); } }

        public event ItemClickEventHandler ItemClick;

        /// <summary>Raises ItemClick, as a click does; nothing happens while the item is disabled.</summary>
        protected void OnClick()
        {
            if (Enabled) ItemClick?.Invoke((object)Ribbon ?? this, new ItemClickEventArgs(this));
        }

        protected abstract ToolStripItem CreateToolStripItem();

        internal ToolStripItem CreateView()
        {
            var view = CreateToolStripItem();
            view.Tag = this;
            Views.Add(view);
            UpdateView(view);
            return view;
        }

        internal static void ClearViews(ToolStrip strip)
        {
            foreach (ToolStripItem view in strip.Items) (view.Tag as BarItem)?.Views.Remove(view);
            strip.Items.Clear();
        }

        void UpdateViews() { foreach (var view in Views) UpdateView(view); }

        protected virtual void UpdateView(ToolStripItem view)
        {
            view.Text = Caption;
            view.Enabled = Enabled;
            view.Available = Visibility == BarItemVisibility.Always;
            view.ToolTipText = SuperTip?.ToPlainText() ?? "";
            var image = ImageOptions.LargeImage;
            if (image == null && ImageOptions.LargeImageIndex >= 0)
                image = (Ribbon?.LargeImages as ImageCollection)?.Images[ImageOptions.LargeImageIndex];
            view.Image = image;
        }
    }

    public class BarButtonItem : BarItem
    {
        public void PerformClick() => OnClick();

        protected override ToolStripItem CreateToolStripItem()
        {
            var button = new ToolStripButton { ImageScaling = ToolStripItemImageScaling.None };
            if (RibbonStyle == RibbonItemStyles.Large) button.TextImageRelation = TextImageRelation.ImageAboveText;
            button.Click += (s, e) => OnClick();
            return button;
        }
    }

    public class BarStaticItem : BarItem
    {
        protected override ToolStripItem CreateToolStripItem() => new ToolStripStatusLabel();
    }

    /// <summary>An editor on a bar: a progress bar for RepositoryItemProgressBar, else a label.</summary>
    public class BarEditItem : BarItem
    {
        object editValue;
        public RepositoryItem Edit { get; set; }
        public object EditValue { get => editValue; set { editValue = value; foreach (var v in Views) UpdateView(v); } }

        protected override ToolStripItem CreateToolStripItem() =>
            Edit is RepositoryItemProgressBar ? new ToolStripProgressBar() : (ToolStripItem)new ToolStripLabel();

        protected override void UpdateView(ToolStripItem view)
        {
            base.UpdateView(view);
            if (view is ToolStripProgressBar bar)
            {
                int value = 0;
                try { value = Convert.ToInt32(editValue); } catch { }
                bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, value));
            }
            else if (editValue != null) view.Text = editValue.ToString();
        }
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    [Flags] public enum RibbonItemStyles { Default = 0, Large = 1 }

    public class RibbonQuickAccessToolbar
    {
        public bool ShowCustomizeItem { get; set; } = true;
    }

    public class RibbonPageGroup : Component
    {
        internal RibbonPage Page;
        public RibbonPageGroup() { ItemLinks.Changed = () => Page?.Ribbon?.Rebuild(); }
        public string Name { get; set; } = "";
        public string Text { get; set; } = "";
        public OwnedCollection<BarItem> ItemLinks { get; } = new OwnedCollection<BarItem>();
    }

    public class RibbonPage : Component
    {
        string text = "";
        internal RibbonControl Ribbon;
        public RibbonPage()
        {
            Groups.Added = g => g.Page = this;
            Groups.Changed = () => Ribbon?.Rebuild();
        }
        public string Name { get; set; } = "";
        public string Text { get => text; set { text = value ?? ""; Ribbon?.Rebuild(); } }
        public OwnedCollection<RibbonPageGroup> Groups { get; } = new OwnedCollection<RibbonPageGroup>();
    }

    /// <summary>
    /// The ribbon: a strip of page tabs over a ToolStrip that holds the items of the selected
    /// page, one button per item link, the groups separated by separators.
    /// </summary>
    public class RibbonControl : Control, ISupportInitialize, Utils.Menu.IDXMenuManager
    {
        readonly ToolStrip pageStrip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
        readonly ToolStrip itemStrip = new ToolStrip
        {
            Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, ImageScalingSize = new Size(32, 32),
            AutoSize = false, Height = 64
        };
        RibbonPage selectedPage;
        object largeImages;

        public RibbonControl()
        {
            Dock = DockStyle.Top;
            Height = 130;
            Controls.Add(itemStrip);
            Controls.Add(pageStrip);
            Items.Added = item => item.Ribbon = this;
            Pages.Added = page => page.Ribbon = this;
            Pages.Changed = Rebuild;
        }

        public BarItem ExpandCollapseItem { get; } = new BarButtonItem();
        public OwnedCollection<BarItem> Items { get; } = new OwnedCollection<BarItem>();
        public OwnedCollection<RibbonPage> Pages { get; } = new OwnedCollection<RibbonPage>();
        public RibbonQuickAccessToolbar Toolbar { get; } = new RibbonQuickAccessToolbar();
        public int MaxItemId { get; set; }
        public object LargeImages { get => largeImages; set { largeImages = value; Rebuild(); } }

        public RibbonPage SelectedPage
        {
            get => selectedPage ?? (Pages.Count > 0 ? Pages[0] : null);
            set { selectedPage = value; Rebuild(); }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() => Rebuild();

        internal void Rebuild()
        {
            pageStrip.Items.Clear();
            foreach (var page in Pages)
            {
                var tab = new ToolStripButton(page.Text) { Checked = page == SelectedPage, Tag = page };
                tab.Click += (s, e) => SelectedPage = (RibbonPage)((ToolStripItem)s).Tag;
                pageStrip.Items.Add(tab);
            }
            BarItem.ClearViews(itemStrip);
            var current = SelectedPage;
            if (current == null) return;
            foreach (var group in current.Groups)
            {
                if (itemStrip.Items.Count > 0) itemStrip.Items.Add(new ToolStripSeparator());
                foreach (var item in group.ItemLinks)
                {
                    if (item.Ribbon == null) item.Ribbon = this;
                    var view = item.CreateView();
                    if (string.IsNullOrEmpty(view.ToolTipText)) view.ToolTipText = group.Text;
                    itemStrip.Items.Add(view);
                }
            }
        }
    }

    /// <summary>Status bar under the client area; each linked item becomes a status strip item.</summary>
    public class RibbonStatusBar : StatusStrip
    {
        public RibbonStatusBar()
        {
            Dock = DockStyle.Bottom;
            AutoSize = false;
            Height = 31;
            SizingGrip = false;
            ItemLinks.Added = item => Items.Add(item.CreateView());
        }
        public RibbonControl Ribbon { get; set; }
        public OwnedCollection<BarItem> ItemLinks { get; } = new OwnedCollection<BarItem>();
    }
}

namespace DevExpress.XtraBars.Navigation
{
    public class NavigationPageBase : Panel
    {
        string caption = "";
        internal Action CaptionChanged;
        public string Caption { get => caption; set { caption = value ?? ""; CaptionChanged?.Invoke(); } }
        public SuperToolTip SuperTip { get; set; }
    }

    public class NavigationPage : NavigationPageBase { }

    /// <summary>Pages with a column of page buttons on the left; only the selected page shows.</summary>
    public class NavigationPane : Control, ISupportInitialize
    {
        readonly ToolStrip buttons = new ToolStrip
        {
            Dock = DockStyle.Left, AutoSize = false, Width = 64, GripStyle = ToolStripGripStyle.Hidden,
            LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow
        };
        NavigationPageBase selectedPage;

        public NavigationPane()
        {
            Controls.Add(buttons);
            Pages.Added = page =>
            {
                page.Dock = DockStyle.Fill;
                if (page.Parent != this) Controls.Add(page);
                page.BringToFront();
                page.CaptionChanged = UpdatePages;
            };
            Pages.Changed = UpdatePages;
        }

        public OwnedCollection<NavigationPageBase> Pages { get; } = new OwnedCollection<NavigationPageBase>();
        public Size RegularSize { get; set; }

        public NavigationPageBase SelectedPage
        {
            get => selectedPage ?? (Pages.Count > 0 ? Pages[0] : null);
            set { selectedPage = value; UpdatePages(); }
        }

        void UpdatePages()
        {
            buttons.Items.Clear();
            foreach (var page in Pages)
            {
                var button = new ToolStripButton(page.Caption)
                {
                    Checked = page == SelectedPage, Tag = page, AutoSize = false, Size = new Size(62, 40),
                    ToolTipText = page.SuperTip?.ToPlainText() ?? page.Caption
                };
                button.Click += (s, e) => SelectedPage = (NavigationPageBase)((ToolStripItem)s).Tag;
                buttons.Items.Add(button);
                page.Visible = page == SelectedPage;
            }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() => UpdatePages();
    }
}
