namespace AuditaNET.Forms.ContabilidadElectronica
{
    partial class xANC270010
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ContabilidadribbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.OpcionesribbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.BuscarbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.DescargarbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.FiltrospanelControl = new DevExpress.XtraEditors.PanelControl();
            this.EmpresalabelControl = new DevExpress.XtraEditors.LabelControl();
            this.TipoBusquedalabelControl = new DevExpress.XtraEditors.LabelControl();
            this.TipoBusquedacomboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.FoliolabelControl = new DevExpress.XtraEditors.LabelControl();
            this.FoliotextEdit = new DevExpress.XtraEditors.TextEdit();
            this.AniolabelControl = new DevExpress.XtraEditors.LabelControl();
            this.AniospinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.MesIniciallabelControl = new DevExpress.XtraEditors.LabelControl();
            this.MesInicialcomboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.MesFinallabelControl = new DevExpress.XtraEditors.LabelControl();
            this.MesFinalcomboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.MotivolabelControl = new DevExpress.XtraEditors.LabelControl();
            this.MotivocomboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.EstatuslabelControl = new DevExpress.XtraEditors.LabelControl();
            this.EstatuscomboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.TipoEnviolabelControl = new DevExpress.XtraEditors.LabelControl();
            this.TipoEnviocomboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.TipoArchivolabelControl = new DevExpress.XtraEditors.LabelControl();
            this.TipoArchivocheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.ResultadosgroupControl = new DevExpress.XtraEditors.GroupControl();
            this.ResultadosgridControl = new DevExpress.XtraGrid.GridControl();
            this.ResultadosgridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClientPanel)).BeginInit();
            this.ClientPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FiltrospanelControl)).BeginInit();
            this.FiltrospanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ResultadosgridControl)).BeginInit();
            this.SuspendLayout();
            // 
            // RibbonControl
            // 
            this.RibbonControl.ExpandCollapseItem.Id = 0;
            this.RibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.BuscarbarButtonItem,
            this.DescargarbarButtonItem});
            this.RibbonControl.MaxItemId = 6;
            this.RibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ContabilidadribbonPage});
            this.RibbonControl.Size = new System.Drawing.Size(900, 130);
            this.RibbonControl.Toolbar.ShowCustomizeItem = false;
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.ResultadosgroupControl);
            this.ClientPanel.Controls.Add(this.FiltrospanelControl);
            this.ClientPanel.Location = new System.Drawing.Point(0, 130);
            this.ClientPanel.Size = new System.Drawing.Size(900, 520);
            // 
            // ContabilidadribbonPage
            // 
            this.ContabilidadribbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.OpcionesribbonPageGroup});
            this.ContabilidadribbonPage.Name = "ContabilidadribbonPage";
            this.ContabilidadribbonPage.Text = "Contabilidad Electrónica";
            // 
            // OpcionesribbonPageGroup
            // 
            this.OpcionesribbonPageGroup.ItemLinks.Add(this.BuscarbarButtonItem);
            this.OpcionesribbonPageGroup.ItemLinks.Add(this.DescargarbarButtonItem);
            this.OpcionesribbonPageGroup.Name = "OpcionesribbonPageGroup";
            this.OpcionesribbonPageGroup.Text = "Opciones";
            // 
            // BuscarbarButtonItem
            // 
            this.BuscarbarButtonItem.Caption = "Buscar";
            this.BuscarbarButtonItem.Enabled = false;
            this.BuscarbarButtonItem.Id = 4;
            this.BuscarbarButtonItem.Name = "BuscarbarButtonItem";
            this.BuscarbarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.BuscarbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BuscarbarButtonItem_ItemClick);
            // 
            // DescargarbarButtonItem
            // 
            this.DescargarbarButtonItem.Caption = "Descargar e importar";
            this.DescargarbarButtonItem.Id = 5;
            this.DescargarbarButtonItem.Name = "DescargarbarButtonItem";
            this.DescargarbarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.DescargarbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.DescargarbarButtonItem_ItemClick);
            // 
            // FiltrospanelControl
            // 
            this.FiltrospanelControl.Controls.Add(this.EmpresalabelControl);
            this.FiltrospanelControl.Controls.Add(this.TipoBusquedalabelControl);
            this.FiltrospanelControl.Controls.Add(this.TipoBusquedacomboBoxEdit);
            this.FiltrospanelControl.Controls.Add(this.FoliolabelControl);
            this.FiltrospanelControl.Controls.Add(this.FoliotextEdit);
            this.FiltrospanelControl.Controls.Add(this.AniolabelControl);
            this.FiltrospanelControl.Controls.Add(this.AniospinEdit);
            this.FiltrospanelControl.Controls.Add(this.MesIniciallabelControl);
            this.FiltrospanelControl.Controls.Add(this.MesInicialcomboBoxEdit);
            this.FiltrospanelControl.Controls.Add(this.MesFinallabelControl);
            this.FiltrospanelControl.Controls.Add(this.MesFinalcomboBoxEdit);
            this.FiltrospanelControl.Controls.Add(this.MotivolabelControl);
            this.FiltrospanelControl.Controls.Add(this.MotivocomboBoxEdit);
            this.FiltrospanelControl.Controls.Add(this.EstatuslabelControl);
            this.FiltrospanelControl.Controls.Add(this.EstatuscomboBoxEdit);
            this.FiltrospanelControl.Controls.Add(this.TipoEnviolabelControl);
            this.FiltrospanelControl.Controls.Add(this.TipoEnviocomboBoxEdit);
            this.FiltrospanelControl.Controls.Add(this.TipoArchivolabelControl);
            this.FiltrospanelControl.Controls.Add(this.TipoArchivocheckedListBox);
            this.FiltrospanelControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.FiltrospanelControl.Name = "FiltrospanelControl";
            this.FiltrospanelControl.Size = new System.Drawing.Size(900, 124);
            // 
            // EmpresalabelControl
            // 
            this.EmpresalabelControl.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.EmpresalabelControl.Appearance.Options.UseFont = true;
            this.EmpresalabelControl.Location = new System.Drawing.Point(12, 10);
            this.EmpresalabelControl.Name = "EmpresalabelControl";
            this.EmpresalabelControl.Size = new System.Drawing.Size(600, 16);
            this.EmpresalabelControl.Text = "Datos de la Empresa:   {0} - {1}";
            // 
            // TipoBusquedalabelControl
            // 
            this.TipoBusquedalabelControl.Location = new System.Drawing.Point(12, 39);
            this.TipoBusquedalabelControl.Name = "TipoBusquedalabelControl";
            this.TipoBusquedalabelControl.Text = "Búsqueda:";
            // 
            // TipoBusquedacomboBoxEdit
            // 
            this.TipoBusquedacomboBoxEdit.Location = new System.Drawing.Point(80, 36);
            this.TipoBusquedacomboBoxEdit.Name = "TipoBusquedacomboBoxEdit";
            this.TipoBusquedacomboBoxEdit.Size = new System.Drawing.Size(120, 20);
            this.TipoBusquedacomboBoxEdit.Properties.Items.AddRange(new object[] {
            "Por No. de Folio",
            "Por criterios"});
            this.TipoBusquedacomboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // FoliolabelControl
            // 
            this.FoliolabelControl.Location = new System.Drawing.Point(210, 39);
            this.FoliolabelControl.Name = "FoliolabelControl";
            this.FoliolabelControl.Text = "No. de Folio:";
            // 
            // FoliotextEdit
            // 
            this.FoliotextEdit.Location = new System.Drawing.Point(285, 36);
            this.FoliotextEdit.Name = "FoliotextEdit";
            this.FoliotextEdit.Size = new System.Drawing.Size(150, 20);
            // 
            // AniolabelControl
            // 
            this.AniolabelControl.Location = new System.Drawing.Point(12, 67);
            this.AniolabelControl.Name = "AniolabelControl";
            this.AniolabelControl.Text = "Año:";
            // 
            // AniospinEdit
            // 
            this.AniospinEdit.Location = new System.Drawing.Point(80, 64);
            this.AniospinEdit.Name = "AniospinEdit";
            this.AniospinEdit.Size = new System.Drawing.Size(85, 20);
            // 
            // MesIniciallabelControl
            // 
            this.MesIniciallabelControl.Location = new System.Drawing.Point(175, 67);
            this.MesIniciallabelControl.Name = "MesIniciallabelControl";
            this.MesIniciallabelControl.Text = "Mes inicial:";
            // 
            // MesInicialcomboBoxEdit
            // 
            this.MesInicialcomboBoxEdit.Location = new System.Drawing.Point(245, 64);
            this.MesInicialcomboBoxEdit.Name = "MesInicialcomboBoxEdit";
            this.MesInicialcomboBoxEdit.Size = new System.Drawing.Size(100, 20);
            this.MesInicialcomboBoxEdit.Properties.Items.AddRange(new object[] {
            "Enero",
            "Febrero",
            "Marzo",
            "Abril",
            "Mayo",
            "Junio",
            "Julio",
            "Agosto",
            "Septiembre",
            "Octubre",
            "Noviembre",
            "Diciembre"});
            this.MesInicialcomboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // MesFinallabelControl
            // 
            this.MesFinallabelControl.Location = new System.Drawing.Point(355, 67);
            this.MesFinallabelControl.Name = "MesFinallabelControl";
            this.MesFinallabelControl.Text = "Mes final:";
            // 
            // MesFinalcomboBoxEdit
            // 
            this.MesFinalcomboBoxEdit.Location = new System.Drawing.Point(415, 64);
            this.MesFinalcomboBoxEdit.Name = "MesFinalcomboBoxEdit";
            this.MesFinalcomboBoxEdit.Size = new System.Drawing.Size(100, 20);
            this.MesFinalcomboBoxEdit.Properties.Items.AddRange(new object[] {
            "Enero",
            "Febrero",
            "Marzo",
            "Abril",
            "Mayo",
            "Junio",
            "Julio",
            "Agosto",
            "Septiembre",
            "Octubre",
            "Noviembre",
            "Diciembre"});
            this.MesFinalcomboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // MotivolabelControl
            // 
            this.MotivolabelControl.Location = new System.Drawing.Point(12, 95);
            this.MotivolabelControl.Name = "MotivolabelControl";
            this.MotivolabelControl.Text = "Motivo:";
            // 
            // MotivocomboBoxEdit
            // 
            this.MotivocomboBoxEdit.Location = new System.Drawing.Point(80, 92);
            this.MotivocomboBoxEdit.Name = "MotivocomboBoxEdit";
            this.MotivocomboBoxEdit.Size = new System.Drawing.Size(190, 20);
            this.MotivocomboBoxEdit.Properties.Items.AddRange(new object[] {
            "Todos",
            "AF - Acto de Fiscalización",
            "FC - Fiscalización Compulsa",
            "DE - Devolución",
            "CO - Compensación"});
            this.MotivocomboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // EstatuslabelControl
            // 
            this.EstatuslabelControl.Location = new System.Drawing.Point(280, 95);
            this.EstatuslabelControl.Name = "EstatuslabelControl";
            this.EstatuslabelControl.Text = "Estatus:";
            // 
            // EstatuscomboBoxEdit
            // 
            this.EstatuscomboBoxEdit.Location = new System.Drawing.Point(330, 92);
            this.EstatuscomboBoxEdit.Name = "EstatuscomboBoxEdit";
            this.EstatuscomboBoxEdit.Size = new System.Drawing.Size(100, 20);
            this.EstatuscomboBoxEdit.Properties.Items.AddRange(new object[] {
            "Todos",
            "Aceptado",
            "Rechazado"});
            this.EstatuscomboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // TipoEnviolabelControl
            // 
            this.TipoEnviolabelControl.Location = new System.Drawing.Point(440, 95);
            this.TipoEnviolabelControl.Name = "TipoEnviolabelControl";
            this.TipoEnviolabelControl.Text = "Tipo de envío:";
            // 
            // TipoEnviocomboBoxEdit
            // 
            this.TipoEnviocomboBoxEdit.Location = new System.Drawing.Point(520, 92);
            this.TipoEnviocomboBoxEdit.Name = "TipoEnviocomboBoxEdit";
            this.TipoEnviocomboBoxEdit.Size = new System.Drawing.Size(110, 20);
            this.TipoEnviocomboBoxEdit.Properties.Items.AddRange(new object[] {
            "Todos",
            "Normal",
            "Complementaria"});
            this.TipoEnviocomboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // TipoArchivolabelControl
            // 
            this.TipoArchivolabelControl.Location = new System.Drawing.Point(645, 10);
            this.TipoArchivolabelControl.Name = "TipoArchivolabelControl";
            this.TipoArchivolabelControl.Text = "Tipos de archivo:";
            // 
            // TipoArchivocheckedListBox
            // 
            this.TipoArchivocheckedListBox.CheckOnClick = true;
            this.TipoArchivocheckedListBox.Location = new System.Drawing.Point(645, 28);
            this.TipoArchivocheckedListBox.Name = "TipoArchivocheckedListBox";
            this.TipoArchivocheckedListBox.Size = new System.Drawing.Size(240, 90);
            // 
            // ResultadosgroupControl
            // 
            this.ResultadosgroupControl.Controls.Add(this.ResultadosgridControl);
            this.ResultadosgroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ResultadosgroupControl.Name = "ResultadosgroupControl";
            this.ResultadosgroupControl.Text = "Archivos enviados";
            // 
            // ResultadosgridControl
            // 
            this.ResultadosgridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ResultadosgridControl.MainView = this.ResultadosgridView;
            this.ResultadosgridControl.Name = "ResultadosgridControl";
            this.ResultadosgridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ResultadosgridView});
            // 
            // ResultadosgridView
            // 
            this.ResultadosgridView.GridControl = this.ResultadosgridControl;
            this.ResultadosgridView.Name = "ResultadosgridView";
            // 
            // xANC270010
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 680);
            this.Name = "xANC270010";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Contabilidad Electrónica";
            this.Load += new System.EventHandler(this.xANC270010_Load);
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClientPanel)).EndInit();
            this.ClientPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FiltrospanelControl)).EndInit();
            this.FiltrospanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ResultadosgridControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraBars.Ribbon.RibbonPage ContabilidadribbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup OpcionesribbonPageGroup;
        private DevExpress.XtraBars.BarButtonItem BuscarbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem DescargarbarButtonItem;
        private DevExpress.XtraEditors.PanelControl FiltrospanelControl;
        private DevExpress.XtraEditors.LabelControl EmpresalabelControl;
        private DevExpress.XtraEditors.LabelControl TipoBusquedalabelControl;
        private DevExpress.XtraEditors.ComboBoxEdit TipoBusquedacomboBoxEdit;
        private DevExpress.XtraEditors.LabelControl FoliolabelControl;
        private DevExpress.XtraEditors.TextEdit FoliotextEdit;
        private DevExpress.XtraEditors.LabelControl AniolabelControl;
        private DevExpress.XtraEditors.SpinEdit AniospinEdit;
        private DevExpress.XtraEditors.LabelControl MesIniciallabelControl;
        private DevExpress.XtraEditors.ComboBoxEdit MesInicialcomboBoxEdit;
        private DevExpress.XtraEditors.LabelControl MesFinallabelControl;
        private DevExpress.XtraEditors.ComboBoxEdit MesFinalcomboBoxEdit;
        private DevExpress.XtraEditors.LabelControl MotivolabelControl;
        private DevExpress.XtraEditors.ComboBoxEdit MotivocomboBoxEdit;
        private DevExpress.XtraEditors.LabelControl EstatuslabelControl;
        private DevExpress.XtraEditors.ComboBoxEdit EstatuscomboBoxEdit;
        private DevExpress.XtraEditors.LabelControl TipoEnviolabelControl;
        private DevExpress.XtraEditors.ComboBoxEdit TipoEnviocomboBoxEdit;
        private DevExpress.XtraEditors.LabelControl TipoArchivolabelControl;
        private System.Windows.Forms.CheckedListBox TipoArchivocheckedListBox;
        private DevExpress.XtraEditors.GroupControl ResultadosgroupControl;
        private DevExpress.XtraGrid.GridControl ResultadosgridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView ResultadosgridView;
    }
}
