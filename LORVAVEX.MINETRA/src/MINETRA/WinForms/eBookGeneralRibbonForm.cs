using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace LORVAVEX.MINETRA.WinForms
{
    /// <summary>
    /// Base of the ribbon screens. It builds, before the screen's own InitializeComponent runs, the
    /// ribbon docked at the top, the status bar at the bottom (form name, program message and a
    /// hidden progress bar) and ClientPanel filling the rest, where each screen puts its controls. The
    /// screen's designer adds its pages and items to RibbonControl and its controls to ClientPanel.
    /// </summary>
    public class eBookGeneralRibbonForm : Form
    {
        private IContainer components;

        public RibbonControl RibbonControl;
        public RibbonStatusBar RibbonStatusBar;
        public PanelControl ClientPanel;
        public ImageCollection GeneralSmallImageCollection;
        public RepositoryItemProgressBar RepositoryItemProgressBar1;
        public BarStaticItem FormNameBarStaticItem;
        public BarStaticItem ProgramMessageBarStaticItem;
        public BarEditItem ProgressBarEditItem;

        /// <summary>
        /// False until the screen has loaded; the screens also clear it while a process runs so a
        /// second click does nothing, and set it again when the process ends.
        /// </summary>
        protected bool bEnableEvents = false;

        public eBookGeneralRibbonForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.RibbonControl = new RibbonControl();
            this.RibbonStatusBar = new RibbonStatusBar();
            this.ClientPanel = new PanelControl();
            this.GeneralSmallImageCollection = new ImageCollection(this.components);
            this.RepositoryItemProgressBar1 = new RepositoryItemProgressBar();
            this.FormNameBarStaticItem = new BarStaticItem();
            this.ProgramMessageBarStaticItem = new BarStaticItem();
            this.ProgressBarEditItem = new BarEditItem();
            this.SuspendLayout();
            // 
            // RibbonControl
            // 
            this.RibbonControl.Name = "RibbonControl";
            this.RibbonControl.Dock = DockStyle.Top;
            this.RibbonControl.Items.AddRange(new BarItem[] {
            this.FormNameBarStaticItem,
            this.ProgramMessageBarStaticItem,
            this.ProgressBarEditItem});
            // 
            // FormNameBarStaticItem
            // 
            this.FormNameBarStaticItem.Id = 1;
            this.FormNameBarStaticItem.Name = "FormNameBarStaticItem";
            // 
            // ProgramMessageBarStaticItem
            // 
            this.ProgramMessageBarStaticItem.Id = 2;
            this.ProgramMessageBarStaticItem.Name = "ProgramMessageBarStaticItem";
            // 
            // ProgressBarEditItem
            // 
            this.ProgressBarEditItem.Id = 3;
            this.ProgressBarEditItem.Name = "ProgressBarEditItem";
            this.ProgressBarEditItem.Edit = this.RepositoryItemProgressBar1;
            this.ProgressBarEditItem.Visibility = BarItemVisibility.Never;
            // 
            // RepositoryItemProgressBar1
            // 
            this.RepositoryItemProgressBar1.Name = "RepositoryItemProgressBar1";
            // 
            // RibbonStatusBar
            // 
            this.RibbonStatusBar.Name = "RibbonStatusBar";
            this.RibbonStatusBar.Ribbon = this.RibbonControl;
            this.RibbonStatusBar.ItemLinks.Add(this.FormNameBarStaticItem);
            this.RibbonStatusBar.ItemLinks.Add(this.ProgramMessageBarStaticItem);
            this.RibbonStatusBar.ItemLinks.Add(this.ProgressBarEditItem);
            // 
            // ClientPanel
            // 
            this.ClientPanel.Name = "ClientPanel";
            this.ClientPanel.BorderStyle = BorderStyles.NoBorder;
            this.ClientPanel.Dock = DockStyle.Fill;
            // 
            // eBookGeneralRibbonForm
            // 
            this.Controls.Add(this.ClientPanel);
            this.Controls.Add(this.RibbonStatusBar);
            this.Controls.Add(this.RibbonControl);
            this.Name = "eBookGeneralRibbonForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>Shows a message in the status bar and repaints it at once.</summary>
        public void SetProgramMessage(string message)
        {
            ProgramMessageBarStaticItem.Caption = message ?? string.Empty;
            RibbonStatusBar.Refresh();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            bEnableEvents = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
