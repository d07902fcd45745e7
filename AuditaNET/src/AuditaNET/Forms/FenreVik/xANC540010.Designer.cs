namespace AuditaNET.Forms.FenreVik
{
    partial class xANC540010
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(xANC540010));
            this.HerramientasribbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.OpcionesribbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.AgregarbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ModificarbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.EliminarbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ExportarbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.ListaGridControl = new DevExpress.XtraGrid.GridControl();
            this.ListaGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.UIDGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.USERVIDORGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.SERVICE_NAMEGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.UDATABASEGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.PUERTOGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.PROTOCOLOGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.UUSUARIOGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.UPASSWORDGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.RepositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.TipoComprobanteGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnTablaCancelaciones = new DevExpress.XtraGrid.Columns.GridColumn();
            this.GridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.GridColumnMultiEmpresa = new DevExpress.XtraGrid.Columns.GridColumn();
            this.RepositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.GridColumnLicenciaM = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClientPanel)).BeginInit();
            this.ClientPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GeneralSmallImageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RepositoryItemProgressBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ListaGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ListaGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RepositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RepositoryItemCheckEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // RibbonControl
            // 
            this.RibbonControl.ExpandCollapseItem.Id = 0;
            this.RibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.AgregarbarButtonItem,
            this.ModificarbarButtonItem,
            this.EliminarbarButtonItem,
            this.ExportarbarButtonItem});
            this.RibbonControl.LargeImages = this.imageCollection1;
            this.RibbonControl.MaxItemId = 13;
            this.RibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.HerramientasribbonPage});
            this.RibbonControl.Size = new System.Drawing.Size(780, 130);
            this.RibbonControl.Toolbar.ShowCustomizeItem = false;
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.ListaGridControl);
            this.ClientPanel.Location = new System.Drawing.Point(0, 130);
            this.ClientPanel.Size = new System.Drawing.Size(780, 418);
            // 
            // GeneralSmallImageCollection
            // 
            this.GeneralSmallImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("GeneralSmallImageCollection.ImageStream")));
            this.GeneralSmallImageCollection.Images.SetKeyName(0, "exit_24_hot.png");
            this.GeneralSmallImageCollection.Images.SetKeyName(1, "user_32.png");
            this.GeneralSmallImageCollection.Images.SetKeyName(2, "win_32_hot.png");
            this.GeneralSmallImageCollection.Images.SetKeyName(3, "Help.png");
            this.GeneralSmallImageCollection.Images.SetKeyName(4, "1412975925_Revert.png");
            // 
            // HerramientasribbonPage
            // 
            this.HerramientasribbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.OpcionesribbonPageGroup});
            this.HerramientasribbonPage.Name = "HerramientasribbonPage";
            this.HerramientasribbonPage.Text = "Herramientas";
            // 
            // OpcionesribbonPageGroup
            // 
            this.OpcionesribbonPageGroup.ItemLinks.Add(this.AgregarbarButtonItem);
            this.OpcionesribbonPageGroup.ItemLinks.Add(this.ModificarbarButtonItem);
            this.OpcionesribbonPageGroup.ItemLinks.Add(this.EliminarbarButtonItem);
            this.OpcionesribbonPageGroup.ItemLinks.Add(this.ExportarbarButtonItem);
            this.OpcionesribbonPageGroup.Name = "OpcionesribbonPageGroup";
            this.OpcionesribbonPageGroup.Text = "Opciones";
            // 
            // AgregarbarButtonItem
            // 
            this.AgregarbarButtonItem.Caption = "Agregar";
            this.AgregarbarButtonItem.Id = 9;
            this.AgregarbarButtonItem.ImageOptions.LargeImageIndex = 0;
            this.AgregarbarButtonItem.Name = "AgregarbarButtonItem";
            this.AgregarbarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.AgregarbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.AgregarbarButtonItem_ItemClick);
            // 
            // ModificarbarButtonItem
            // 
            this.ModificarbarButtonItem.Caption = "Modificar";
            this.ModificarbarButtonItem.Id = 10;
            this.ModificarbarButtonItem.ImageOptions.LargeImageIndex = 2;
            this.ModificarbarButtonItem.Name = "ModificarbarButtonItem";
            this.ModificarbarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.ModificarbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ModificarbarButtonItem_ItemClick);
            // 
            // EliminarbarButtonItem
            // 
            this.EliminarbarButtonItem.Caption = "Eliminar";
            this.EliminarbarButtonItem.Id = 11;
            this.EliminarbarButtonItem.ImageOptions.LargeImageIndex = 1;
            this.EliminarbarButtonItem.Name = "EliminarbarButtonItem";
            this.EliminarbarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.EliminarbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.EliminarbarButtonItem_ItemClick);
            // 
            // ExportarbarButtonItem
            // 
            this.ExportarbarButtonItem.Caption = "Exportar a Oracle";
            this.ExportarbarButtonItem.Id = 12;
            this.ExportarbarButtonItem.ImageOptions.LargeImageIndex = 3;
            this.ExportarbarButtonItem.Name = "ExportarbarButtonItem";
            this.ExportarbarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.ExportarbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ExportarbarButtonItem_ItemClick);
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageSize = new System.Drawing.Size(32, 32);
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(0, "addnewdatasource_32x32.png");
            this.imageCollection1.Images.SetKeyName(1, "deletedatasource2_32x32.png");
            this.imageCollection1.Images.SetKeyName(2, "editdatasource_32x32.png");
            this.imageCollection1.Images.SetKeyName(3, "Oracle_32x32.png");
            this.imageCollection1.Images.SetKeyName(4, "Oracle2_32x32.png");
            // 
            // ListaGridControl
            // 
            this.ListaGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListaGridControl.Location = new System.Drawing.Point(0, 0);
            this.ListaGridControl.MainView = this.ListaGridView;
            this.ListaGridControl.MenuManager = this.RibbonControl;
            this.ListaGridControl.Name = "ListaGridControl";
            this.ListaGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.RepositoryItemTextEdit1,
            this.RepositoryItemCheckEdit1});
            this.ListaGridControl.Size = new System.Drawing.Size(780, 418);
            this.ListaGridControl.TabIndex = 1;
            this.ListaGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ListaGridView});
            // 
            // ListaGridView
            // 
            this.ListaGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.UIDGridColumn,
            this.USERVIDORGridColumn,
            this.SERVICE_NAMEGridColumn,
            this.UDATABASEGridColumn,
            this.PUERTOGridColumn,
            this.PROTOCOLOGridColumn,
            this.UUSUARIOGridColumn,
            this.UPASSWORDGridColumn,
            this.TipoComprobanteGridColumn,
            this.gridColumnTablaCancelaciones,
            this.GridColumn1,
            this.GridColumnMultiEmpresa,
            this.GridColumnLicenciaM});
            this.ListaGridView.GridControl = this.ListaGridControl;
            this.ListaGridView.Name = "ListaGridView";
            this.ListaGridView.OptionsPrint.AutoWidth = false;
            this.ListaGridView.OptionsView.ColumnAutoWidth = false;
            // 
            // UIDGridColumn
            // 
            this.UIDGridColumn.Caption = "ID";
            this.UIDGridColumn.FieldName = "NUM_DOC";
            this.UIDGridColumn.Name = "UIDGridColumn";
            this.UIDGridColumn.OptionsColumn.AllowEdit = false;
            // 
            // USERVIDORGridColumn
            // 
            this.USERVIDORGridColumn.Caption = "Servidor";
            this.USERVIDORGridColumn.FieldName = "Servidor";
            this.USERVIDORGridColumn.Name = "USERVIDORGridColumn";
            this.USERVIDORGridColumn.OptionsColumn.AllowEdit = false;
            this.USERVIDORGridColumn.Visible = true;
            this.USERVIDORGridColumn.VisibleIndex = 0;
            this.USERVIDORGridColumn.Width = 150;
            // 
            // SERVICE_NAMEGridColumn
            // 
            this.SERVICE_NAMEGridColumn.Caption = "Nombre del Servicio";
            this.SERVICE_NAMEGridColumn.FieldName = "Service_Name";
            this.SERVICE_NAMEGridColumn.Name = "SERVICE_NAMEGridColumn";
            this.SERVICE_NAMEGridColumn.OptionsColumn.AllowEdit = false;
            this.SERVICE_NAMEGridColumn.Visible = true;
            this.SERVICE_NAMEGridColumn.VisibleIndex = 1;
            this.SERVICE_NAMEGridColumn.Width = 150;
            // 
            // UDATABASEGridColumn
            // 
            this.UDATABASEGridColumn.Caption = "Base de Datos";
            this.UDATABASEGridColumn.FieldName = "DataBase";
            this.UDATABASEGridColumn.Name = "UDATABASEGridColumn";
            this.UDATABASEGridColumn.OptionsColumn.AllowEdit = false;
            this.UDATABASEGridColumn.Visible = true;
            this.UDATABASEGridColumn.VisibleIndex = 2;
            this.UDATABASEGridColumn.Width = 150;
            // 
            // PUERTOGridColumn
            // 
            this.PUERTOGridColumn.Caption = "Puerto";
            this.PUERTOGridColumn.FieldName = "Puerto";
            this.PUERTOGridColumn.Name = "PUERTOGridColumn";
            this.PUERTOGridColumn.OptionsColumn.AllowEdit = false;
            this.PUERTOGridColumn.Visible = true;
            this.PUERTOGridColumn.VisibleIndex = 3;
            this.PUERTOGridColumn.Width = 80;
            // 
            // PROTOCOLOGridColumn
            // 
            this.PROTOCOLOGridColumn.Caption = "Protocolo";
            this.PROTOCOLOGridColumn.FieldName = "Protocolo";
            this.PROTOCOLOGridColumn.Name = "PROTOCOLOGridColumn";
            this.PROTOCOLOGridColumn.OptionsColumn.AllowEdit = false;
            this.PROTOCOLOGridColumn.Visible = true;
            this.PROTOCOLOGridColumn.VisibleIndex = 4;
            this.PROTOCOLOGridColumn.Width = 80;
            // 
            // UUSUARIOGridColumn
            // 
            this.UUSUARIOGridColumn.Caption = "Usuario";
            this.UUSUARIOGridColumn.FieldName = "USR";
            this.UUSUARIOGridColumn.Name = "UUSUARIOGridColumn";
            this.UUSUARIOGridColumn.OptionsColumn.AllowEdit = false;
            this.UUSUARIOGridColumn.Visible = true;
            this.UUSUARIOGridColumn.VisibleIndex = 5;
            this.UUSUARIOGridColumn.Width = 150;
            // 
            // UPASSWORDGridColumn
            // 
            this.UPASSWORDGridColumn.Caption = "Password";
            this.UPASSWORDGridColumn.ColumnEdit = this.RepositoryItemTextEdit1;
            this.UPASSWORDGridColumn.FieldName = "Password";
            this.UPASSWORDGridColumn.Name = "UPASSWORDGridColumn";
            this.UPASSWORDGridColumn.OptionsColumn.AllowEdit = false;
            this.UPASSWORDGridColumn.Visible = true;
            this.UPASSWORDGridColumn.VisibleIndex = 6;
            this.UPASSWORDGridColumn.Width = 150;
            // 
            // RepositoryItemTextEdit1
            // 
            this.RepositoryItemTextEdit1.AutoHeight = false;
            this.RepositoryItemTextEdit1.Name = "RepositoryItemTextEdit1";
            this.RepositoryItemTextEdit1.PasswordChar = '*';
            // 
            // TipoComprobanteGridColumn
            // 
            this.TipoComprobanteGridColumn.Caption = "Origen";
            this.TipoComprobanteGridColumn.FieldName = "Origen";
            this.TipoComprobanteGridColumn.Name = "TipoComprobanteGridColumn";
            this.TipoComprobanteGridColumn.OptionsColumn.AllowEdit = false;
            this.TipoComprobanteGridColumn.Visible = true;
            this.TipoComprobanteGridColumn.VisibleIndex = 7;
            this.TipoComprobanteGridColumn.Width = 100;
            // 
            // gridColumnTablaCancelaciones
            // 
            this.gridColumnTablaCancelaciones.Caption = "Tabla Cancelaciones";
            this.gridColumnTablaCancelaciones.FieldName = "TablaCancelaciones";
            this.gridColumnTablaCancelaciones.Name = "gridColumnTablaCancelaciones";
            this.gridColumnTablaCancelaciones.OptionsColumn.AllowEdit = false;
            this.gridColumnTablaCancelaciones.Visible = true;
            this.gridColumnTablaCancelaciones.VisibleIndex = 8;
            this.gridColumnTablaCancelaciones.Width = 100;
            // 
            // GridColumn1
            // 
            this.GridColumn1.Caption = "Id Proyecto";
            this.GridColumn1.FieldName = "Id_Proyecto";
            this.GridColumn1.Name = "GridColumn1";
            this.GridColumn1.OptionsColumn.AllowEdit = false;
            this.GridColumn1.Visible = true;
            this.GridColumn1.VisibleIndex = 10;
            // 
            // GridColumnMultiEmpresa
            // 
            this.GridColumnMultiEmpresa.Caption = "MultiEmpresa";
            this.GridColumnMultiEmpresa.ColumnEdit = this.RepositoryItemCheckEdit1;
            this.GridColumnMultiEmpresa.FieldName = "MultiEmpresa";
            this.GridColumnMultiEmpresa.Name = "GridColumnMultiEmpresa";
            this.GridColumnMultiEmpresa.OptionsColumn.AllowEdit = false;
            this.GridColumnMultiEmpresa.Visible = true;
            this.GridColumnMultiEmpresa.VisibleIndex = 9;
            // 
            // RepositoryItemCheckEdit1
            // 
            this.RepositoryItemCheckEdit1.AutoHeight = false;
            this.RepositoryItemCheckEdit1.Name = "RepositoryItemCheckEdit1";
            // 
            // GridColumnLicenciaM
            // 
            this.GridColumnLicenciaM.Caption = "Licencia";
            this.GridColumnLicenciaM.FieldName = "LicenciaM";
            this.GridColumnLicenciaM.Name = "GridColumnLicenciaM";
            this.GridColumnLicenciaM.OptionsColumn.AllowEdit = false;
            this.GridColumnLicenciaM.Visible = true;
            this.GridColumnLicenciaM.VisibleIndex = 11;
            this.GridColumnLicenciaM.Width = 150;
            // 
            // xANC540010
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(780, 579);
            this.Name = "xANC540010";
            this.Text = "Lista de Conexiones de Exportacion a ORACLE FenreVik";
            this.Load += new System.EventHandler(this.xANC540010_Load);
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClientPanel)).EndInit();
            this.ClientPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GeneralSmallImageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RepositoryItemProgressBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ListaGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ListaGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RepositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RepositoryItemCheckEdit1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraBars.BarButtonItem AgregarbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem ModificarbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem EliminarbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem ExportarbarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPage HerramientasribbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup OpcionesribbonPageGroup;
        private DevExpress.Utils.ImageCollection imageCollection1;
        internal DevExpress.XtraGrid.GridControl ListaGridControl;
        internal DevExpress.XtraGrid.Views.Grid.GridView ListaGridView;
        internal DevExpress.XtraGrid.Columns.GridColumn UIDGridColumn;
        internal DevExpress.XtraGrid.Columns.GridColumn USERVIDORGridColumn;
        internal DevExpress.XtraGrid.Columns.GridColumn SERVICE_NAMEGridColumn;
        internal DevExpress.XtraGrid.Columns.GridColumn UDATABASEGridColumn;
        internal DevExpress.XtraGrid.Columns.GridColumn PUERTOGridColumn;
        internal DevExpress.XtraGrid.Columns.GridColumn PROTOCOLOGridColumn;
        internal DevExpress.XtraGrid.Columns.GridColumn UUSUARIOGridColumn;
        internal DevExpress.XtraGrid.Columns.GridColumn UPASSWORDGridColumn;
        internal DevExpress.XtraEditors.Repository.RepositoryItemTextEdit RepositoryItemTextEdit1;
        internal DevExpress.XtraGrid.Columns.GridColumn TipoComprobanteGridColumn;
        internal DevExpress.XtraGrid.Columns.GridColumn GridColumn1;
        internal DevExpress.XtraGrid.Columns.GridColumn GridColumnMultiEmpresa;
        internal DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit RepositoryItemCheckEdit1;
        internal DevExpress.XtraGrid.Columns.GridColumn GridColumnLicenciaM;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnTablaCancelaciones;
    }
}
