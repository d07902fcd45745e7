namespace AuditaNET.Forms.FenreVik
{
    partial class xANC530010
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(xANC530010));
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.FacturasgridControl = new DevExpress.XtraGrid.GridControl();
            this.FacturasgridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.UUIDSATgridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.TipoComprobanteSATgridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.OrigenSATgridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.FolioSATgridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.SerieSATgridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.RFCEmisorSATgridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.RazonSocialEmisorSATgridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.RFCReceptorSATgridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.RazonSocialReceptorSATgridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.IvaSATgridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.SubtotalSATgridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.TotalSATgridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.FechaCancelacionSATgridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ExportadogridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.RFCEmpresagridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.FHAFINdateEdit = new DevExpress.XtraEditors.DateEdit();
            this.FHAINIdateEdit = new DevExpress.XtraEditors.DateEdit();
            this.VerificarcheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.ribbonPageHerramientas = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.Opciones = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.IniciarbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.CancelarbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemVerificar = new DevExpress.XtraBars.BarButtonItem();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(global::AuditaNETDorvitec.WaitForm1), true, true);
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClientPanel)).BeginInit();
            this.ClientPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GeneralSmallImageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RepositoryItemProgressBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FacturasgridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FacturasgridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FHAFINdateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FHAFINdateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FHAINIdateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FHAINIdateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.VerificarcheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            this.SuspendLayout();
            // 
            // RibbonControl
            // 
            this.RibbonControl.ExpandCollapseItem.Id = 0;
            this.RibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.IniciarbarButtonItem,
            this.CancelarbarButtonItem,
            this.barButtonItemVerificar});
            this.RibbonControl.LargeImages = this.imageCollection1;
            this.RibbonControl.MaxItemId = 12;
            this.RibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPageHerramientas});
            this.RibbonControl.Size = new System.Drawing.Size(807, 130);
            this.RibbonControl.Toolbar.ShowCustomizeItem = false;
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.layoutControl1);
            this.ClientPanel.Location = new System.Drawing.Point(0, 130);
            this.ClientPanel.Size = new System.Drawing.Size(807, 272);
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
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.FacturasgridControl);
            this.layoutControl1.Controls.Add(this.FHAFINdateEdit);
            this.layoutControl1.Controls.Add(this.FHAINIdateEdit);
            this.layoutControl1.Controls.Add(this.VerificarcheckEdit);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(518, 406, 650, 400);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(807, 272);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // FacturasgridControl
            // 
            this.FacturasgridControl.Location = new System.Drawing.Point(12, 69);
            this.FacturasgridControl.MainView = this.FacturasgridView;
            this.FacturasgridControl.MenuManager = this.RibbonControl;
            this.FacturasgridControl.Name = "FacturasgridControl";
            this.FacturasgridControl.Size = new System.Drawing.Size(783, 191);
            this.FacturasgridControl.TabIndex = 7;
            this.FacturasgridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.FacturasgridView});
            // 
            // FacturasgridView
            // 
            this.FacturasgridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.UUIDSATgridColumn,
            this.TipoComprobanteSATgridColumn,
            this.OrigenSATgridColumn,
            this.FolioSATgridColumn,
            this.SerieSATgridColumn,
            this.RFCEmisorSATgridColumn,
            this.RazonSocialEmisorSATgridColumn,
            this.RFCReceptorSATgridColumn,
            this.RazonSocialReceptorSATgridColumn,
            this.IvaSATgridColumn,
            this.SubtotalSATgridColumn,
            this.TotalSATgridColumn,
            this.FechaCancelacionSATgridColumn,
            this.ExportadogridColumn,
            this.RFCEmpresagridColumn});
            this.FacturasgridView.GridControl = this.FacturasgridControl;
            this.FacturasgridView.GroupCount = 2;
            this.FacturasgridView.Name = "FacturasgridView";
            this.FacturasgridView.OptionsView.ColumnAutoWidth = false;
            this.FacturasgridView.OptionsView.ShowFooter = true;
            this.FacturasgridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.RFCEmpresagridColumn, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.OrigenSATgridColumn, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.FacturasgridView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.FacturasgridView_RowCellStyle);
            this.FacturasgridView.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.FacturasgridView_RowStyle);
            // 
            // UUIDSATgridColumn
            // 
            this.UUIDSATgridColumn.Caption = "UUIDSAT";
            this.UUIDSATgridColumn.FieldName = "UUIDSAT";
            this.UUIDSATgridColumn.Name = "UUIDSATgridColumn";
            this.UUIDSATgridColumn.OptionsColumn.AllowEdit = false;
            this.UUIDSATgridColumn.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Count, "UUIDSAT", "{0}")});
            this.UUIDSATgridColumn.Visible = true;
            this.UUIDSATgridColumn.VisibleIndex = 0;
            this.UUIDSATgridColumn.Width = 250;
            // 
            // TipoComprobanteSATgridColumn
            // 
            this.TipoComprobanteSATgridColumn.Caption = "TipoComprobanteSAT";
            this.TipoComprobanteSATgridColumn.FieldName = "TipoComprobanteSAT";
            this.TipoComprobanteSATgridColumn.Name = "TipoComprobanteSATgridColumn";
            this.TipoComprobanteSATgridColumn.OptionsColumn.AllowEdit = false;
            this.TipoComprobanteSATgridColumn.Visible = true;
            this.TipoComprobanteSATgridColumn.VisibleIndex = 1;
            this.TipoComprobanteSATgridColumn.Width = 100;
            // 
            // OrigenSATgridColumn
            // 
            this.OrigenSATgridColumn.Caption = "OrigenSAT";
            this.OrigenSATgridColumn.FieldName = "OrigenSAT";
            this.OrigenSATgridColumn.Name = "OrigenSATgridColumn";
            this.OrigenSATgridColumn.OptionsColumn.AllowEdit = false;
            this.OrigenSATgridColumn.Visible = true;
            this.OrigenSATgridColumn.VisibleIndex = 2;
            this.OrigenSATgridColumn.Width = 150;
            // 
            // FolioSATgridColumn
            // 
            this.FolioSATgridColumn.Caption = "FolioSAT";
            this.FolioSATgridColumn.FieldName = "FolioSAT";
            this.FolioSATgridColumn.Name = "FolioSATgridColumn";
            this.FolioSATgridColumn.OptionsColumn.AllowEdit = false;
            this.FolioSATgridColumn.Visible = true;
            this.FolioSATgridColumn.VisibleIndex = 2;
            this.FolioSATgridColumn.Width = 100;
            // 
            // SerieSATgridColumn
            // 
            this.SerieSATgridColumn.Caption = "SerieSAT";
            this.SerieSATgridColumn.FieldName = "SerieSAT";
            this.SerieSATgridColumn.Name = "SerieSATgridColumn";
            this.SerieSATgridColumn.OptionsColumn.AllowEdit = false;
            this.SerieSATgridColumn.Visible = true;
            this.SerieSATgridColumn.VisibleIndex = 3;
            this.SerieSATgridColumn.Width = 100;
            // 
            // RFCEmisorSATgridColumn
            // 
            this.RFCEmisorSATgridColumn.Caption = "RFCEmisorSAT";
            this.RFCEmisorSATgridColumn.FieldName = "RFCEmisorSAT";
            this.RFCEmisorSATgridColumn.Name = "RFCEmisorSATgridColumn";
            this.RFCEmisorSATgridColumn.OptionsColumn.AllowEdit = false;
            this.RFCEmisorSATgridColumn.Visible = true;
            this.RFCEmisorSATgridColumn.VisibleIndex = 4;
            this.RFCEmisorSATgridColumn.Width = 49;
            // 
            // RazonSocialEmisorSATgridColumn
            // 
            this.RazonSocialEmisorSATgridColumn.Caption = "RazonSocialEmisorSAT";
            this.RazonSocialEmisorSATgridColumn.FieldName = "RazonSocialEmisorSAT";
            this.RazonSocialEmisorSATgridColumn.Name = "RazonSocialEmisorSATgridColumn";
            this.RazonSocialEmisorSATgridColumn.OptionsColumn.AllowEdit = false;
            this.RazonSocialEmisorSATgridColumn.Visible = true;
            this.RazonSocialEmisorSATgridColumn.VisibleIndex = 5;
            this.RazonSocialEmisorSATgridColumn.Width = 49;
            // 
            // RFCReceptorSATgridColumn
            // 
            this.RFCReceptorSATgridColumn.Caption = "RFCReceptorSAT";
            this.RFCReceptorSATgridColumn.FieldName = "RFCReceptorSAT";
            this.RFCReceptorSATgridColumn.Name = "RFCReceptorSATgridColumn";
            this.RFCReceptorSATgridColumn.OptionsColumn.AllowEdit = false;
            this.RFCReceptorSATgridColumn.Visible = true;
            this.RFCReceptorSATgridColumn.VisibleIndex = 6;
            this.RFCReceptorSATgridColumn.Width = 49;
            // 
            // RazonSocialReceptorSATgridColumn
            // 
            this.RazonSocialReceptorSATgridColumn.Caption = "RazonSocialReceptorSAT";
            this.RazonSocialReceptorSATgridColumn.FieldName = "RazonSocialReceptorSAT";
            this.RazonSocialReceptorSATgridColumn.Name = "RazonSocialReceptorSATgridColumn";
            this.RazonSocialReceptorSATgridColumn.OptionsColumn.AllowEdit = false;
            this.RazonSocialReceptorSATgridColumn.Visible = true;
            this.RazonSocialReceptorSATgridColumn.VisibleIndex = 7;
            this.RazonSocialReceptorSATgridColumn.Width = 49;
            // 
            // IvaSATgridColumn
            // 
            this.IvaSATgridColumn.Caption = "IvaSAT";
            this.IvaSATgridColumn.DisplayFormat.FormatString = "c2";
            this.IvaSATgridColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.IvaSATgridColumn.FieldName = "IvaSAT";
            this.IvaSATgridColumn.Name = "IvaSATgridColumn";
            this.IvaSATgridColumn.OptionsColumn.AllowEdit = false;
            this.IvaSATgridColumn.Visible = true;
            this.IvaSATgridColumn.VisibleIndex = 8;
            this.IvaSATgridColumn.Width = 49;
            // 
            // SubtotalSATgridColumn
            // 
            this.SubtotalSATgridColumn.Caption = "SubtotalSAT";
            this.SubtotalSATgridColumn.DisplayFormat.FormatString = "c2";
            this.SubtotalSATgridColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.SubtotalSATgridColumn.FieldName = "SubtotalSAT";
            this.SubtotalSATgridColumn.Name = "SubtotalSATgridColumn";
            this.SubtotalSATgridColumn.OptionsColumn.AllowEdit = false;
            this.SubtotalSATgridColumn.Visible = true;
            this.SubtotalSATgridColumn.VisibleIndex = 9;
            this.SubtotalSATgridColumn.Width = 49;
            // 
            // TotalSATgridColumn
            // 
            this.TotalSATgridColumn.Caption = "TotalSAT";
            this.TotalSATgridColumn.DisplayFormat.FormatString = "c2";
            this.TotalSATgridColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.TotalSATgridColumn.FieldName = "TotalSAT";
            this.TotalSATgridColumn.Name = "TotalSATgridColumn";
            this.TotalSATgridColumn.OptionsColumn.AllowEdit = false;
            this.TotalSATgridColumn.Visible = true;
            this.TotalSATgridColumn.VisibleIndex = 10;
            this.TotalSATgridColumn.Width = 74;
            // 
            // FechaCancelacionSATgridColumn
            // 
            this.FechaCancelacionSATgridColumn.Caption = "FechaCancelacionSAT";
            this.FechaCancelacionSATgridColumn.DisplayFormat.FormatString = "yyyy-MM-dd";
            this.FechaCancelacionSATgridColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.FechaCancelacionSATgridColumn.FieldName = "FechaCancelacionSAT";
            this.FechaCancelacionSATgridColumn.Name = "FechaCancelacionSATgridColumn";
            this.FechaCancelacionSATgridColumn.OptionsColumn.AllowEdit = false;
            this.FechaCancelacionSATgridColumn.Visible = true;
            this.FechaCancelacionSATgridColumn.VisibleIndex = 11;
            // 
            // ExportadogridColumn
            // 
            this.ExportadogridColumn.Caption = "Mensaje";
            this.ExportadogridColumn.FieldName = "Exportado";
            this.ExportadogridColumn.Name = "ExportadogridColumn";
            this.ExportadogridColumn.OptionsColumn.AllowEdit = false;
            this.ExportadogridColumn.Visible = true;
            this.ExportadogridColumn.VisibleIndex = 12;
            this.ExportadogridColumn.Width = 150;
            // 
            // RFCEmpresagridColumn
            // 
            this.RFCEmpresagridColumn.Caption = "RFC Empresa";
            this.RFCEmpresagridColumn.FieldName = "RFCEmpresa";
            this.RFCEmpresagridColumn.Name = "RFCEmpresagridColumn";
            this.RFCEmpresagridColumn.OptionsColumn.AllowEdit = false;
            this.RFCEmpresagridColumn.Visible = true;
            this.RFCEmpresagridColumn.VisibleIndex = 14;
            // 
            // FHAFINdateEdit
            // 
            this.FHAFINdateEdit.EditValue = null;
            this.FHAFINdateEdit.Location = new System.Drawing.Point(369, 45);
            this.FHAFINdateEdit.MenuManager = this.RibbonControl;
            this.FHAFINdateEdit.Name = "FHAFINdateEdit";
            this.FHAFINdateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.FHAFINdateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.FHAFINdateEdit.Properties.DisplayFormat.FormatString = "yyyy-MM-dd";
            this.FHAFINdateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.FHAFINdateEdit.Properties.Mask.EditMask = "yyyy-MM-dd";
            this.FHAFINdateEdit.Size = new System.Drawing.Size(221, 20);
            this.FHAFINdateEdit.StyleController = this.layoutControl1;
            this.FHAFINdateEdit.TabIndex = 6;
            // 
            // FHAINIdateEdit
            // 
            this.FHAINIdateEdit.EditValue = null;
            this.FHAINIdateEdit.Location = new System.Drawing.Point(78, 45);
            this.FHAINIdateEdit.MenuManager = this.RibbonControl;
            this.FHAINIdateEdit.Name = "FHAINIdateEdit";
            this.FHAINIdateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.FHAINIdateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.FHAINIdateEdit.Properties.DisplayFormat.FormatString = "yyyy-MM-dd";
            this.FHAINIdateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.FHAINIdateEdit.Properties.EditFormat.FormatString = "yyyy-MM-dd";
            this.FHAINIdateEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.FHAINIdateEdit.Properties.Mask.EditMask = "yyyy-MM-dd";
            this.FHAINIdateEdit.Size = new System.Drawing.Size(221, 20);
            this.FHAINIdateEdit.StyleController = this.layoutControl1;
            this.FHAINIdateEdit.TabIndex = 5;
            // 
            // VerificarcheckEdit
            // 
            this.VerificarcheckEdit.Location = new System.Drawing.Point(12, 12);
            this.VerificarcheckEdit.MenuManager = this.RibbonControl;
            this.VerificarcheckEdit.Name = "VerificarcheckEdit";
            this.VerificarcheckEdit.Properties.Caption = "Verificar Cancelados";
            this.VerificarcheckEdit.Size = new System.Drawing.Size(131, 19);
            this.VerificarcheckEdit.StyleController = this.layoutControl1;
            this.VerificarcheckEdit.TabIndex = 4;
            this.VerificarcheckEdit.Visible = false;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.emptySpaceItem2,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.emptySpaceItem3,
            this.layoutControlItem4,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(807, 272);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.VerificarcheckEdit;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.MaxSize = new System.Drawing.Size(135, 23);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(135, 23);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(135, 23);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            this.layoutControlItem1.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(135, 0);
            this.emptySpaceItem2.MaxSize = new System.Drawing.Size(0, 23);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(10, 23);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(652, 23);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.FHAINIdateEdit;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 33);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(291, 24);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(291, 24);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(291, 24);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.Text = "Fecha Inicial:";
            this.layoutControlItem2.TextSize = new System.Drawing.Size(63, 13);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.FHAFINdateEdit;
            this.layoutControlItem3.Location = new System.Drawing.Point(291, 33);
            this.layoutControlItem3.MaxSize = new System.Drawing.Size(291, 24);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(291, 24);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(291, 24);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.Text = "Fecha Final:";
            this.layoutControlItem3.TextSize = new System.Drawing.Size(63, 13);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(582, 33);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(205, 24);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.FacturasgridControl;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 57);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(787, 195);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 23);
            this.emptySpaceItem1.MaxSize = new System.Drawing.Size(0, 10);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(10, 10);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(787, 10);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // ribbonPageHerramientas
            // 
            this.ribbonPageHerramientas.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.Opciones});
            this.ribbonPageHerramientas.Name = "ribbonPageHerramientas";
            this.ribbonPageHerramientas.Text = "Herramientas";
            // 
            // Opciones
            // 
            this.Opciones.ItemLinks.Add(this.IniciarbarButtonItem);
            this.Opciones.ItemLinks.Add(this.CancelarbarButtonItem);
            this.Opciones.ItemLinks.Add(this.barButtonItemVerificar);
            this.Opciones.Name = "Opciones";
            this.Opciones.Text = "Opciones";
            // 
            // IniciarbarButtonItem
            // 
            this.IniciarbarButtonItem.Caption = "Iniciar";
            this.IniciarbarButtonItem.Id = 9;
            this.IniciarbarButtonItem.ImageOptions.LargeImageIndex = 0;
            this.IniciarbarButtonItem.Name = "IniciarbarButtonItem";
            this.IniciarbarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.IniciarbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.IniciarbarButtonItem_ItemClick);
            // 
            // CancelarbarButtonItem
            // 
            this.CancelarbarButtonItem.Caption = "Cancelar";
            this.CancelarbarButtonItem.Id = 10;
            this.CancelarbarButtonItem.ImageOptions.LargeImageIndex = 1;
            this.CancelarbarButtonItem.Name = "CancelarbarButtonItem";
            this.CancelarbarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.CancelarbarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
            // 
            // barButtonItemVerificar
            // 
            this.barButtonItemVerificar.Caption = "Verificar Cancelados";
            this.barButtonItemVerificar.Id = 11;
            this.barButtonItemVerificar.ImageOptions.LargeImageIndex = 2;
            this.barButtonItemVerificar.Name = "barButtonItemVerificar";
            this.barButtonItemVerificar.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItemVerificar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemVerificar_ItemClick);
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageSize = new System.Drawing.Size(32, 32);
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(0, "apply_32x32.png");
            this.imageCollection1.Images.SetKeyName(1, "cancel_32x32.png");
            this.imageCollection1.Images.SetKeyName(2, "Cancelled.png");
            // 
            // splashScreenManager1
            // 
            this.splashScreenManager1.ClosingDelay = 500;
            // 
            // xANC530010
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(807, 433);
            this.Name = "xANC530010";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Exportar Comprobantes Cancelados a Oracle";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.xANC530010_Load);
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClientPanel)).EndInit();
            this.ClientPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GeneralSmallImageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RepositoryItemProgressBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FacturasgridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FacturasgridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FHAFINdateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FHAFINdateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FHAINIdateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FHAINIdateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.VerificarcheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.CheckEdit VerificarcheckEdit;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraBars.BarButtonItem IniciarbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem CancelarbarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPageHerramientas;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup Opciones;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
        private DevExpress.XtraEditors.DateEdit FHAFINdateEdit;
        private DevExpress.XtraEditors.DateEdit FHAINIdateEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraGrid.GridControl FacturasgridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView FacturasgridView;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraGrid.Columns.GridColumn UUIDSATgridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn TipoComprobanteSATgridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn OrigenSATgridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn FolioSATgridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn SerieSATgridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn RFCEmisorSATgridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn RazonSocialEmisorSATgridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn RFCReceptorSATgridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn RazonSocialReceptorSATgridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn IvaSATgridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn SubtotalSATgridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn TotalSATgridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn FechaCancelacionSATgridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn ExportadogridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn RFCEmpresagridColumn;
        private DevExpress.XtraBars.BarButtonItem barButtonItemVerificar;
    }
}
