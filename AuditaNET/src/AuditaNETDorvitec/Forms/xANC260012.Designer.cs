namespace AuditaNETDorvitec.Forms
{
    partial class xANC260012
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.PagosribbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.CargaribbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ExportarribbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.CarpetabarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ArchivosbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.GuardarbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.CSVbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.NoEmitidosbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.PagosgridControl = new DevExpress.XtraGrid.GridControl();
            this.PagosgridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClientPanel)).BeginInit();
            this.ClientPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PagosgridControl)).BeginInit();
            this.SuspendLayout();
            // 
            // RibbonControl
            // 
            this.RibbonControl.ExpandCollapseItem.Id = 0;
            this.RibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.CarpetabarButtonItem,
            this.ArchivosbarButtonItem,
            this.GuardarbarButtonItem,
            this.CSVbarButtonItem,
            this.NoEmitidosbarButtonItem});
            this.RibbonControl.MaxItemId = 9;
            this.RibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.PagosribbonPage});
            this.RibbonControl.Size = new System.Drawing.Size(900, 130);
            this.RibbonControl.Toolbar.ShowCustomizeItem = false;
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.PagosgridControl);
            this.ClientPanel.Location = new System.Drawing.Point(0, 130);
            this.ClientPanel.Size = new System.Drawing.Size(900, 520);
            // 
            // PagosribbonPage
            // 
            this.PagosribbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.CargaribbonPageGroup,
            this.ExportarribbonPageGroup});
            this.PagosribbonPage.Name = "PagosribbonPage";
            this.PagosribbonPage.Text = "Pagos ERP";
            // 
            // CargaribbonPageGroup
            // 
            this.CargaribbonPageGroup.ItemLinks.Add(this.CarpetabarButtonItem);
            this.CargaribbonPageGroup.ItemLinks.Add(this.ArchivosbarButtonItem);
            this.CargaribbonPageGroup.ItemLinks.Add(this.GuardarbarButtonItem);
            this.CargaribbonPageGroup.Name = "CargaribbonPageGroup";
            this.CargaribbonPageGroup.Text = "Carga";
            // 
            // ExportarribbonPageGroup
            // 
            this.ExportarribbonPageGroup.ItemLinks.Add(this.CSVbarButtonItem);
            this.ExportarribbonPageGroup.ItemLinks.Add(this.NoEmitidosbarButtonItem);
            this.ExportarribbonPageGroup.Name = "ExportarribbonPageGroup";
            this.ExportarribbonPageGroup.Text = "Exportar";
            // 
            // CarpetabarButtonItem
            // 
            this.CarpetabarButtonItem.Caption = "Cargar carpeta";
            this.CarpetabarButtonItem.Id = 4;
            this.CarpetabarButtonItem.Name = "CarpetabarButtonItem";
            this.CarpetabarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.CarpetabarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CarpetabarButtonItem_ItemClick);
            // 
            // ArchivosbarButtonItem
            // 
            this.ArchivosbarButtonItem.Caption = "Cargar archivos";
            this.ArchivosbarButtonItem.Id = 5;
            this.ArchivosbarButtonItem.Name = "ArchivosbarButtonItem";
            this.ArchivosbarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.ArchivosbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ArchivosbarButtonItem_ItemClick);
            // 
            // GuardarbarButtonItem
            // 
            this.GuardarbarButtonItem.Caption = "Guardar";
            this.GuardarbarButtonItem.Id = 6;
            this.GuardarbarButtonItem.Name = "GuardarbarButtonItem";
            this.GuardarbarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.GuardarbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.GuardarbarButtonItem_ItemClick);
            // 
            // CSVbarButtonItem
            // 
            this.CSVbarButtonItem.Caption = "Conciliación CSV";
            this.CSVbarButtonItem.Id = 7;
            this.CSVbarButtonItem.Name = "CSVbarButtonItem";
            this.CSVbarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.CSVbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CSVbarButtonItem_ItemClick);
            // 
            // NoEmitidosbarButtonItem
            // 
            this.NoEmitidosbarButtonItem.Caption = "TXT no emitidos";
            this.NoEmitidosbarButtonItem.Id = 8;
            this.NoEmitidosbarButtonItem.Name = "NoEmitidosbarButtonItem";
            this.NoEmitidosbarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.NoEmitidosbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.NoEmitidosbarButtonItem_ItemClick);
            // 
            // PagosgridControl
            // 
            this.PagosgridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PagosgridControl.MainView = this.PagosgridView;
            this.PagosgridControl.Name = "PagosgridControl";
            this.PagosgridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.PagosgridView});
            // 
            // PagosgridView
            // 
            this.PagosgridView.GridControl = this.PagosgridControl;
            this.PagosgridView.Name = "PagosgridView";
            this.PagosgridView.OptionsView.ColumnAutoWidth = false;
            // 
            // xANC260012
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 680);
            this.Name = "xANC260012";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Importación de Pagos ERP";
            this.Load += new System.EventHandler(this.xANC260012_Load);
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClientPanel)).EndInit();
            this.ClientPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PagosgridControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraBars.Ribbon.RibbonPage PagosribbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup CargaribbonPageGroup;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ExportarribbonPageGroup;
        private DevExpress.XtraBars.BarButtonItem CarpetabarButtonItem;
        private DevExpress.XtraBars.BarButtonItem ArchivosbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem GuardarbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem CSVbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem NoEmitidosbarButtonItem;
        private DevExpress.XtraGrid.GridControl PagosgridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView PagosgridView;
    }
}
