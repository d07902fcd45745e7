namespace AuditaNET.Forms.SATProcess
{
    partial class xANC240010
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
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem1 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem2 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem5 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem3 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem6 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem7 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem4 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem8 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem9 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem5 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem10 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem11 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem6 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem6 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem12 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip7 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem13 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem7 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem7 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem14 = new DevExpress.Utils.ToolTipTitleItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(xANC240010));
            DevExpress.Utils.SuperToolTip superToolTip8 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem15 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem8 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem8 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem16 = new DevExpress.Utils.ToolTipTitleItem();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.panelControl7 = new DevExpress.XtraEditors.PanelControl();
            this.ParamsNavigationPane = new DevExpress.XtraBars.Navigation.NavigationPane();
            this.BasicNavigationPage = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.CancelledCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.ComplementsComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.ReceivedCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.InvoicesCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.FinalDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.InitialDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.panelControl6 = new DevExpress.XtraEditors.PanelControl();
            this.CompanyLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.GeneralRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ProcessPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.StartBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
            this.ProgressPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.ResultTimer = new System.Windows.Forms.Timer();
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClientPanel)).BeginInit();
            this.ClientPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GeneralSmallImageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RepositoryItemProgressBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl7)).BeginInit();
            this.panelControl7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ParamsNavigationPane)).BeginInit();
            this.ParamsNavigationPane.SuspendLayout();
            this.BasicNavigationPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CancelledCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ComplementsComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReceivedCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InvoicesCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FinalDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FinalDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InitialDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InitialDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl6)).BeginInit();
            this.panelControl6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProgressPanelControl)).BeginInit();
            this.SuspendLayout();
            // 
            // RibbonControl
            // 
            this.RibbonControl.ExpandCollapseItem.Id = 0;
            this.RibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.StartBarButtonItem});
            this.RibbonControl.MaxItemId = 10;
            this.RibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.GeneralRibbonPage});
            this.RibbonControl.Size = new System.Drawing.Size(790, 130);
            this.RibbonControl.Toolbar.ShowCustomizeItem = false;
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.ProgressPanelControl);
            this.ClientPanel.Controls.Add(this.panelControl4);
            this.ClientPanel.Controls.Add(this.panelControl3);
            this.ClientPanel.Controls.Add(this.panelControl1);
            this.ClientPanel.Location = new System.Drawing.Point(0, 130);
            this.ClientPanel.Size = new System.Drawing.Size(790, 438);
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
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.panelControl7);
            this.panelControl1.Controls.Add(this.panelControl6);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(790, 214);
            this.panelControl1.TabIndex = 0;
            // 
            // panelControl7
            // 
            this.panelControl7.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl7.Controls.Add(this.ParamsNavigationPane);
            this.panelControl7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl7.Location = new System.Drawing.Point(0, 24);
            this.panelControl7.Name = "panelControl7";
            this.panelControl7.Size = new System.Drawing.Size(790, 190);
            this.panelControl7.TabIndex = 1;
            // 
            // ParamsNavigationPane
            // 
            this.ParamsNavigationPane.Controls.Add(this.BasicNavigationPage);
            this.ParamsNavigationPane.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ParamsNavigationPane.Location = new System.Drawing.Point(0, 0);
            this.ParamsNavigationPane.Name = "ParamsNavigationPane";
            this.ParamsNavigationPane.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.BasicNavigationPage});
            this.ParamsNavigationPane.RegularSize = new System.Drawing.Size(790, 190);
            this.ParamsNavigationPane.SelectedPage = this.BasicNavigationPage;
            this.ParamsNavigationPane.Size = new System.Drawing.Size(790, 190);
            this.ParamsNavigationPane.TabIndex = 2;
            this.ParamsNavigationPane.Text = "navigationPane1";
            // 
            // BasicNavigationPage
            // 
            this.BasicNavigationPage.Caption = "Básico";
            this.BasicNavigationPage.Controls.Add(this.groupControl1);
            this.BasicNavigationPage.Controls.Add(this.groupControl2);
            this.BasicNavigationPage.Name = "BasicNavigationPage";
            this.BasicNavigationPage.Size = new System.Drawing.Size(726, 130);
            toolTipTitleItem1.Text = "Básico";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Parámetros para la búsqueda de comprobantes.";
            toolTipTitleItem2.LeftIndent = 6;
            toolTipTitleItem2.Text = "RalleNia";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            superToolTip1.Items.Add(toolTipSeparatorItem1);
            superToolTip1.Items.Add(toolTipTitleItem2);
            this.BasicNavigationPage.SuperTip = superToolTip1;
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.CancelledCheckEdit);
            this.groupControl1.Controls.Add(this.labelControl4);
            this.groupControl1.Controls.Add(this.ComplementsComboBoxEdit);
            this.groupControl1.Controls.Add(this.ReceivedCheckEdit);
            this.groupControl1.Controls.Add(this.InvoicesCheckEdit);
            this.groupControl1.Location = new System.Drawing.Point(3, 3);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(328, 103);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "Tipo de Comprobante";
            // 
            // CancelledCheckEdit
            // 
            this.CancelledCheckEdit.EditValue = true;
            this.CancelledCheckEdit.Location = new System.Drawing.Point(208, 25);
            this.CancelledCheckEdit.MenuManager = this.RibbonControl;
            this.CancelledCheckEdit.Name = "CancelledCheckEdit";
            this.CancelledCheckEdit.Properties.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.CancelledCheckEdit.Properties.Appearance.Options.UseForeColor = true;
            this.CancelledCheckEdit.Properties.Caption = "Buscar cancelados";
            this.CancelledCheckEdit.Properties.ReadOnly = true;
            this.CancelledCheckEdit.Size = new System.Drawing.Size(115, 19);
            toolTipTitleItem3.Text = "Buscar cancelados";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "Seleccione esta opción para buscar solamente los comprobantes cancelados.";
            toolTipTitleItem4.LeftIndent = 6;
            toolTipTitleItem4.Text = "RalleNia";
            superToolTip2.Items.Add(toolTipTitleItem3);
            superToolTip2.Items.Add(toolTipItem2);
            superToolTip2.Items.Add(toolTipSeparatorItem2);
            superToolTip2.Items.Add(toolTipTitleItem4);
            this.CancelledCheckEdit.SuperTip = superToolTip2;
            this.CancelledCheckEdit.TabIndex = 2;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(7, 53);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(69, 13);
            this.labelControl4.TabIndex = 3;
            this.labelControl4.Text = "Complemento:";
            // 
            // ComplementsComboBoxEdit
            // 
            this.ComplementsComboBoxEdit.Location = new System.Drawing.Point(7, 72);
            this.ComplementsComboBoxEdit.MenuManager = this.RibbonControl;
            this.ComplementsComboBoxEdit.Name = "ComplementsComboBoxEdit";
            this.ComplementsComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ComplementsComboBoxEdit.Size = new System.Drawing.Size(317, 20);
            toolTipTitleItem5.Text = "Complemento";
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = "Especifique en caso de que requiera buscar comprobantes con algún complemento en" +
    " específico.";
            toolTipTitleItem6.LeftIndent = 6;
            toolTipTitleItem6.Text = "RalleNia";
            superToolTip3.Items.Add(toolTipTitleItem5);
            superToolTip3.Items.Add(toolTipItem3);
            superToolTip3.Items.Add(toolTipSeparatorItem3);
            superToolTip3.Items.Add(toolTipTitleItem6);
            this.ComplementsComboBoxEdit.SuperTip = superToolTip3;
            this.ComplementsComboBoxEdit.TabIndex = 2;
            // 
            // ReceivedCheckEdit
            // 
            this.ReceivedCheckEdit.Location = new System.Drawing.Point(86, 25);
            this.ReceivedCheckEdit.MenuManager = this.RibbonControl;
            this.ReceivedCheckEdit.Name = "ReceivedCheckEdit";
            this.ReceivedCheckEdit.Properties.Caption = "Recibidos";
            this.ReceivedCheckEdit.Size = new System.Drawing.Size(75, 19);
            toolTipTitleItem7.Text = "Recibidos";
            toolTipItem4.LeftIndent = 6;
            toolTipItem4.Text = "Seleccione esta opción para buscar comprobantes recibidos.";
            toolTipTitleItem8.LeftIndent = 6;
            toolTipTitleItem8.Text = "RalleNia";
            superToolTip4.Items.Add(toolTipTitleItem7);
            superToolTip4.Items.Add(toolTipItem4);
            superToolTip4.Items.Add(toolTipSeparatorItem4);
            superToolTip4.Items.Add(toolTipTitleItem8);
            this.ReceivedCheckEdit.SuperTip = superToolTip4;
            this.ReceivedCheckEdit.TabIndex = 1;
            // 
            // InvoicesCheckEdit
            // 
            this.InvoicesCheckEdit.Location = new System.Drawing.Point(5, 25);
            this.InvoicesCheckEdit.MenuManager = this.RibbonControl;
            this.InvoicesCheckEdit.Name = "InvoicesCheckEdit";
            this.InvoicesCheckEdit.Properties.Caption = "Emitidos";
            this.InvoicesCheckEdit.Size = new System.Drawing.Size(75, 19);
            toolTipTitleItem9.Text = "Emitidos";
            toolTipItem5.LeftIndent = 6;
            toolTipItem5.Text = "Seleccione esta opción para buscar comprobantes emitidos.";
            toolTipTitleItem10.LeftIndent = 6;
            toolTipTitleItem10.Text = "RalleNia";
            superToolTip5.Items.Add(toolTipTitleItem9);
            superToolTip5.Items.Add(toolTipItem5);
            superToolTip5.Items.Add(toolTipSeparatorItem5);
            superToolTip5.Items.Add(toolTipTitleItem10);
            this.InvoicesCheckEdit.SuperTip = superToolTip5;
            this.InvoicesCheckEdit.TabIndex = 0;
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.labelControl2);
            this.groupControl2.Controls.Add(this.labelControl1);
            this.groupControl2.Controls.Add(this.FinalDateEdit);
            this.groupControl2.Controls.Add(this.InitialDateEdit);
            this.groupControl2.Location = new System.Drawing.Point(337, 3);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(328, 103);
            this.groupControl2.TabIndex = 1;
            this.groupControl2.Text = "Período";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(5, 53);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(54, 13);
            this.labelControl2.TabIndex = 5;
            this.labelControl2.Text = "Fecha Final";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(5, 27);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(59, 13);
            this.labelControl1.TabIndex = 4;
            this.labelControl1.Text = "Fecha Inicial";
            // 
            // FinalDateEdit
            // 
            this.FinalDateEdit.EditValue = null;
            this.FinalDateEdit.Location = new System.Drawing.Point(70, 51);
            this.FinalDateEdit.MenuManager = this.RibbonControl;
            this.FinalDateEdit.Name = "FinalDateEdit";
            this.FinalDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.FinalDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.FinalDateEdit.Size = new System.Drawing.Size(177, 20);
            toolTipTitleItem11.Text = "Fecha Final";
            toolTipItem6.LeftIndent = 6;
            toolTipItem6.Text = "Establezca la fecha final a buscar.";
            toolTipTitleItem12.LeftIndent = 6;
            toolTipTitleItem12.Text = "RalleNia";
            superToolTip6.Items.Add(toolTipTitleItem11);
            superToolTip6.Items.Add(toolTipItem6);
            superToolTip6.Items.Add(toolTipSeparatorItem6);
            superToolTip6.Items.Add(toolTipTitleItem12);
            this.FinalDateEdit.SuperTip = superToolTip6;
            this.FinalDateEdit.TabIndex = 1;
            // 
            // InitialDateEdit
            // 
            this.InitialDateEdit.EditValue = null;
            this.InitialDateEdit.Location = new System.Drawing.Point(70, 25);
            this.InitialDateEdit.MenuManager = this.RibbonControl;
            this.InitialDateEdit.Name = "InitialDateEdit";
            this.InitialDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.InitialDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.InitialDateEdit.Size = new System.Drawing.Size(177, 20);
            toolTipTitleItem13.Text = "Fecha Inicial";
            toolTipItem7.LeftIndent = 6;
            toolTipItem7.Text = "Establezca la fecha inicial a buscar.";
            toolTipTitleItem14.LeftIndent = 6;
            toolTipTitleItem14.Text = "RalleNia";
            superToolTip7.Items.Add(toolTipTitleItem13);
            superToolTip7.Items.Add(toolTipItem7);
            superToolTip7.Items.Add(toolTipSeparatorItem7);
            superToolTip7.Items.Add(toolTipTitleItem14);
            this.InitialDateEdit.SuperTip = superToolTip7;
            this.InitialDateEdit.TabIndex = 0;
            // 
            // panelControl6
            // 
            this.panelControl6.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl6.Controls.Add(this.CompanyLabelControl);
            this.panelControl6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl6.Location = new System.Drawing.Point(0, 0);
            this.panelControl6.Name = "panelControl6";
            this.panelControl6.Size = new System.Drawing.Size(790, 24);
            this.panelControl6.TabIndex = 0;
            // 
            // CompanyLabelControl
            // 
            this.CompanyLabelControl.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CompanyLabelControl.Appearance.Options.UseFont = true;
            this.CompanyLabelControl.Location = new System.Drawing.Point(19, 6);
            this.CompanyLabelControl.Name = "CompanyLabelControl";
            this.CompanyLabelControl.Size = new System.Drawing.Size(207, 16);
            this.CompanyLabelControl.TabIndex = 0;
            this.CompanyLabelControl.Text = "Datos de la Empresa:   {0} - {1}";
            // 
            // GeneralRibbonPage
            // 
            this.GeneralRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ProcessPageGroup});
            this.GeneralRibbonPage.Name = "GeneralRibbonPage";
            this.GeneralRibbonPage.Text = "General";
            // 
            // ProcessPageGroup
            // 
            this.ProcessPageGroup.ItemLinks.Add(this.StartBarButtonItem);
            this.ProcessPageGroup.Name = "ProcessPageGroup";
            this.ProcessPageGroup.Text = "Proceso";
            // 
            // StartBarButtonItem
            // 
            this.StartBarButtonItem.Caption = "Iniciar";
            this.StartBarButtonItem.Id = 9;
            this.StartBarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("StartBarButtonItem.ImageOptions.LargeImage")));
            this.StartBarButtonItem.Name = "StartBarButtonItem";
            this.StartBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipTitleItem15.Text = "Iniciar";
            toolTipItem8.LeftIndent = 6;
            toolTipItem8.Text = "Pulse para iniciar la búsqueda y cambio de estatus de los comprobantes cancelados" +
    ".";
            toolTipTitleItem16.LeftIndent = 6;
            toolTipTitleItem16.Text = "RalleNia";
            superToolTip8.Items.Add(toolTipTitleItem15);
            superToolTip8.Items.Add(toolTipItem8);
            superToolTip8.Items.Add(toolTipSeparatorItem8);
            superToolTip8.Items.Add(toolTipTitleItem16);
            this.StartBarButtonItem.SuperTip = superToolTip8;
            this.StartBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.StartBarButtonItem_ItemClick);
            // 
            // panelControl3
            // 
            this.panelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelControl3.Location = new System.Drawing.Point(778, 214);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new System.Drawing.Size(12, 224);
            this.panelControl3.TabIndex = 2;
            // 
            // panelControl4
            // 
            this.panelControl4.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl4.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelControl4.Location = new System.Drawing.Point(0, 214);
            this.panelControl4.Name = "panelControl4";
            this.panelControl4.Size = new System.Drawing.Size(10, 224);
            this.panelControl4.TabIndex = 3;
            // 
            // ProgressPanelControl
            // 
            this.ProgressPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.ProgressPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ProgressPanelControl.Location = new System.Drawing.Point(10, 214);
            this.ProgressPanelControl.Name = "ProgressPanelControl";
            this.ProgressPanelControl.Size = new System.Drawing.Size(768, 224);
            this.ProgressPanelControl.TabIndex = 4;
            // 
            // ResultTimer
            // 
            this.ResultTimer.Interval = 5000;
            // 
            // xANC240010
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(790, 599);
            this.Name = "xANC240010";
            this.Text = "Verificar Comprobantes Cancelados SAT";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.xANC240010_FormClosing);
            this.Load += new System.EventHandler(this.xANC240010_Load);
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClientPanel)).EndInit();
            this.ClientPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GeneralSmallImageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RepositoryItemProgressBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl7)).EndInit();
            this.panelControl7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ParamsNavigationPane)).EndInit();
            this.ParamsNavigationPane.ResumeLayout(false);
            this.BasicNavigationPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CancelledCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ComplementsComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReceivedCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InvoicesCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FinalDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FinalDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InitialDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InitialDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl6)).EndInit();
            this.panelControl6.ResumeLayout(false);
            this.panelControl6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProgressPanelControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraBars.BarButtonItem StartBarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPage GeneralRibbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ProcessPageGroup;
        private DevExpress.XtraEditors.PanelControl ProgressPanelControl;
        private DevExpress.XtraEditors.PanelControl panelControl4;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private DevExpress.XtraEditors.PanelControl panelControl7;
        private DevExpress.XtraEditors.PanelControl panelControl6;
        private DevExpress.XtraEditors.ComboBoxEdit ComplementsComboBoxEdit;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.DateEdit FinalDateEdit;
        private DevExpress.XtraEditors.DateEdit InitialDateEdit;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.CheckEdit ReceivedCheckEdit;
        private DevExpress.XtraEditors.CheckEdit InvoicesCheckEdit;
        private DevExpress.XtraEditors.LabelControl CompanyLabelControl;
        private System.Windows.Forms.Timer ResultTimer;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.CheckEdit CancelledCheckEdit;
        private DevExpress.XtraBars.Navigation.NavigationPane ParamsNavigationPane;
        private DevExpress.XtraBars.Navigation.NavigationPage BasicNavigationPage;
    }
}
