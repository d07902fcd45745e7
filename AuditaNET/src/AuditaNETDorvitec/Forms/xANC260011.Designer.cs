namespace AuditaNETDorvitec.Forms
{
    partial class xANC260011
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
            this.ConsultaribbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.OpcionesribbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ConsultarbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.FiltrospanelControl = new DevExpress.XtraEditors.PanelControl();
            this.AniolabelControl = new DevExpress.XtraEditors.LabelControl();
            this.AniospinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.MeslabelControl = new DevExpress.XtraEditors.LabelControl();
            this.MescomboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.OrigenlabelControl = new DevExpress.XtraEditors.LabelControl();
            this.OrigencomboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.CanceladoscheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.PagosgroupControl = new DevExpress.XtraEditors.GroupControl();
            this.PagosgridControl = new DevExpress.XtraGrid.GridControl();
            this.PagosgridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.NCgroupControl = new DevExpress.XtraEditors.GroupControl();
            this.NCgridControl = new DevExpress.XtraGrid.GridControl();
            this.NCgridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.FacturasgroupControl = new DevExpress.XtraEditors.GroupControl();
            this.FacturasgridControl = new DevExpress.XtraGrid.GridControl();
            this.FacturasgridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClientPanel)).BeginInit();
            this.ClientPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FiltrospanelControl)).BeginInit();
            this.FiltrospanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PagosgridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NCgridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FacturasgridControl)).BeginInit();
            this.SuspendLayout();
            // 
            // RibbonControl
            // 
            this.RibbonControl.ExpandCollapseItem.Id = 0;
            this.RibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ConsultarbarButtonItem});
            this.RibbonControl.MaxItemId = 5;
            this.RibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ConsultaribbonPage});
            this.RibbonControl.Size = new System.Drawing.Size(900, 130);
            this.RibbonControl.Toolbar.ShowCustomizeItem = false;
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.FacturasgroupControl);
            this.ClientPanel.Controls.Add(this.NCgroupControl);
            this.ClientPanel.Controls.Add(this.PagosgroupControl);
            this.ClientPanel.Controls.Add(this.FiltrospanelControl);
            this.ClientPanel.Location = new System.Drawing.Point(0, 130);
            this.ClientPanel.Size = new System.Drawing.Size(900, 520);
            // 
            // ConsultaribbonPage
            // 
            this.ConsultaribbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.OpcionesribbonPageGroup});
            this.ConsultaribbonPage.Name = "ConsultaribbonPage";
            this.ConsultaribbonPage.Text = "Consulta";
            // 
            // OpcionesribbonPageGroup
            // 
            this.OpcionesribbonPageGroup.ItemLinks.Add(this.ConsultarbarButtonItem);
            this.OpcionesribbonPageGroup.Name = "OpcionesribbonPageGroup";
            this.OpcionesribbonPageGroup.Text = "Opciones";
            // 
            // ConsultarbarButtonItem
            // 
            this.ConsultarbarButtonItem.Caption = "Consultar";
            this.ConsultarbarButtonItem.Id = 4;
            this.ConsultarbarButtonItem.Name = "ConsultarbarButtonItem";
            this.ConsultarbarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.ConsultarbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ConsultarbarButtonItem_ItemClick);
            // 
            // FiltrospanelControl
            // 
            this.FiltrospanelControl.Controls.Add(this.CanceladoscheckEdit);
            this.FiltrospanelControl.Controls.Add(this.OrigencomboBoxEdit);
            this.FiltrospanelControl.Controls.Add(this.OrigenlabelControl);
            this.FiltrospanelControl.Controls.Add(this.MescomboBoxEdit);
            this.FiltrospanelControl.Controls.Add(this.MeslabelControl);
            this.FiltrospanelControl.Controls.Add(this.AniospinEdit);
            this.FiltrospanelControl.Controls.Add(this.AniolabelControl);
            this.FiltrospanelControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.FiltrospanelControl.Name = "FiltrospanelControl";
            this.FiltrospanelControl.Size = new System.Drawing.Size(900, 44);
            // 
            // AniolabelControl
            // 
            this.AniolabelControl.Location = new System.Drawing.Point(12, 15);
            this.AniolabelControl.Name = "AniolabelControl";
            this.AniolabelControl.Size = new System.Drawing.Size(30, 13);
            this.AniolabelControl.Text = "Año:";
            // 
            // AniospinEdit
            // 
            this.AniospinEdit.Location = new System.Drawing.Point(48, 12);
            this.AniospinEdit.Name = "AniospinEdit";
            this.AniospinEdit.Size = new System.Drawing.Size(80, 20);
            // 
            // MeslabelControl
            // 
            this.MeslabelControl.Location = new System.Drawing.Point(146, 15);
            this.MeslabelControl.Name = "MeslabelControl";
            this.MeslabelControl.Size = new System.Drawing.Size(30, 13);
            this.MeslabelControl.Text = "Mes:";
            // 
            // MescomboBoxEdit
            // 
            this.MescomboBoxEdit.Location = new System.Drawing.Point(182, 12);
            this.MescomboBoxEdit.Name = "MescomboBoxEdit";
            this.MescomboBoxEdit.Properties.Items.AddRange(new object[] {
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
            this.MescomboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.MescomboBoxEdit.Size = new System.Drawing.Size(110, 20);
            // 
            // OrigenlabelControl
            // 
            this.OrigenlabelControl.Location = new System.Drawing.Point(300, 15);
            this.OrigenlabelControl.Name = "OrigenlabelControl";
            this.OrigenlabelControl.Size = new System.Drawing.Size(40, 13);
            this.OrigenlabelControl.Text = "Origen:";
            // 
            // OrigencomboBoxEdit
            // 
            this.OrigencomboBoxEdit.Location = new System.Drawing.Point(346, 12);
            this.OrigencomboBoxEdit.Name = "OrigencomboBoxEdit";
            this.OrigencomboBoxEdit.Properties.Items.AddRange(new object[] {
            "Clientes",
            "Proveedores"});
            this.OrigencomboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.OrigencomboBoxEdit.Size = new System.Drawing.Size(110, 20);
            // 
            // CanceladoscheckEdit
            // 
            this.CanceladoscheckEdit.Location = new System.Drawing.Point(476, 12);
            this.CanceladoscheckEdit.Name = "CanceladoscheckEdit";
            this.CanceladoscheckEdit.Properties.Caption = "Incluir cancelados";
            this.CanceladoscheckEdit.Size = new System.Drawing.Size(140, 20);
            // 
            // PagosgroupControl
            // 
            this.PagosgroupControl.Controls.Add(this.PagosgridControl);
            this.PagosgroupControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.PagosgroupControl.Name = "PagosgroupControl";
            this.PagosgroupControl.Size = new System.Drawing.Size(900, 170);
            this.PagosgroupControl.Text = "Pagos";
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
            // 
            // NCgroupControl
            // 
            this.NCgroupControl.Controls.Add(this.NCgridControl);
            this.NCgroupControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.NCgroupControl.Name = "NCgroupControl";
            this.NCgroupControl.Size = new System.Drawing.Size(900, 130);
            this.NCgroupControl.Text = "Notas de crédito";
            // 
            // NCgridControl
            // 
            this.NCgridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NCgridControl.MainView = this.NCgridView;
            this.NCgridControl.Name = "NCgridControl";
            this.NCgridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.NCgridView});
            // 
            // NCgridView
            // 
            this.NCgridView.GridControl = this.NCgridControl;
            this.NCgridView.Name = "NCgridView";
            // 
            // FacturasgroupControl
            // 
            this.FacturasgroupControl.Controls.Add(this.FacturasgridControl);
            this.FacturasgroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FacturasgroupControl.Name = "FacturasgroupControl";
            this.FacturasgroupControl.Text = "Facturas";
            // 
            // FacturasgridControl
            // 
            this.FacturasgridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FacturasgridControl.MainView = this.FacturasgridView;
            this.FacturasgridControl.Name = "FacturasgridControl";
            this.FacturasgridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.FacturasgridView});
            // 
            // FacturasgridView
            // 
            this.FacturasgridView.GridControl = this.FacturasgridControl;
            this.FacturasgridView.Name = "FacturasgridView";
            // 
            // xANC260011
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 680);
            this.Name = "xANC260011";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Comprobantes Importados con Pagos";
            this.Load += new System.EventHandler(this.xANC260011_Load);
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClientPanel)).EndInit();
            this.ClientPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FiltrospanelControl)).EndInit();
            this.FiltrospanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PagosgridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NCgridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FacturasgridControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraBars.Ribbon.RibbonPage ConsultaribbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup OpcionesribbonPageGroup;
        private DevExpress.XtraBars.BarButtonItem ConsultarbarButtonItem;
        private DevExpress.XtraEditors.PanelControl FiltrospanelControl;
        private DevExpress.XtraEditors.LabelControl AniolabelControl;
        private DevExpress.XtraEditors.SpinEdit AniospinEdit;
        private DevExpress.XtraEditors.LabelControl MeslabelControl;
        private DevExpress.XtraEditors.ComboBoxEdit MescomboBoxEdit;
        private DevExpress.XtraEditors.LabelControl OrigenlabelControl;
        private DevExpress.XtraEditors.ComboBoxEdit OrigencomboBoxEdit;
        private DevExpress.XtraEditors.CheckEdit CanceladoscheckEdit;
        private DevExpress.XtraEditors.GroupControl PagosgroupControl;
        private DevExpress.XtraGrid.GridControl PagosgridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView PagosgridView;
        private DevExpress.XtraEditors.GroupControl NCgroupControl;
        private DevExpress.XtraGrid.GridControl NCgridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView NCgridView;
        private DevExpress.XtraEditors.GroupControl FacturasgroupControl;
        private DevExpress.XtraGrid.GridControl FacturasgridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView FacturasgridView;
    }
}
