namespace AuditaNET.Forms.SATProcess
{
    partial class xANC250010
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
            this.RFCGridControl = new DevExpress.XtraGrid.GridControl();
            this.RFCGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.RFCGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.NombreGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ButtonsPanel = new System.Windows.Forms.Panel();
            this.AcceptSimpleButton = new System.Windows.Forms.Button();
            this.CancelSimpleButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.RFCGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RFCGridView)).BeginInit();
            this.ButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // RFCGridControl
            // 
            this.RFCGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RFCGridControl.Location = new System.Drawing.Point(0, 0);
            this.RFCGridControl.MainView = this.RFCGridView;
            this.RFCGridControl.Name = "RFCGridControl";
            this.RFCGridControl.Size = new System.Drawing.Size(534, 381);
            this.RFCGridControl.TabIndex = 0;
            this.RFCGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.RFCGridView});
            // 
            // RFCGridView
            // 
            this.RFCGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.RFCGridColumn,
            this.NombreGridColumn});
            this.RFCGridView.GridControl = this.RFCGridControl;
            this.RFCGridView.Name = "RFCGridView";
            this.RFCGridView.OptionsView.ColumnAutoWidth = true;
            // 
            // RFCGridColumn
            // 
            this.RFCGridColumn.Caption = "RFC";
            this.RFCGridColumn.FieldName = "RFC";
            this.RFCGridColumn.Name = "RFCGridColumn";
            this.RFCGridColumn.OptionsColumn.AllowEdit = false;
            this.RFCGridColumn.Visible = true;
            this.RFCGridColumn.VisibleIndex = 1;
            this.RFCGridColumn.Width = 130;
            // 
            // NombreGridColumn
            // 
            this.NombreGridColumn.Caption = "Nombre";
            this.NombreGridColumn.FieldName = "Nombre";
            this.NombreGridColumn.Name = "NombreGridColumn";
            this.NombreGridColumn.OptionsColumn.AllowEdit = false;
            this.NombreGridColumn.Visible = true;
            this.NombreGridColumn.VisibleIndex = 2;
            this.NombreGridColumn.Width = 320;
            // 
            // ButtonsPanel
            // 
            this.ButtonsPanel.Controls.Add(this.AcceptSimpleButton);
            this.ButtonsPanel.Controls.Add(this.CancelSimpleButton);
            this.ButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ButtonsPanel.Location = new System.Drawing.Point(0, 381);
            this.ButtonsPanel.Name = "ButtonsPanel";
            this.ButtonsPanel.Size = new System.Drawing.Size(534, 40);
            this.ButtonsPanel.TabIndex = 1;
            // 
            // AcceptSimpleButton
            // 
            this.AcceptSimpleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.AcceptSimpleButton.Location = new System.Drawing.Point(346, 8);
            this.AcceptSimpleButton.Name = "AcceptSimpleButton";
            this.AcceptSimpleButton.Size = new System.Drawing.Size(85, 24);
            this.AcceptSimpleButton.TabIndex = 0;
            this.AcceptSimpleButton.Text = "Aceptar";
            this.AcceptSimpleButton.Click += new System.EventHandler(this.AcceptSimpleButton_Click);
            // 
            // CancelSimpleButton
            // 
            this.CancelSimpleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelSimpleButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelSimpleButton.Location = new System.Drawing.Point(437, 8);
            this.CancelSimpleButton.Name = "CancelSimpleButton";
            this.CancelSimpleButton.Size = new System.Drawing.Size(85, 24);
            this.CancelSimpleButton.TabIndex = 1;
            this.CancelSimpleButton.Text = "Cancelar";
            this.CancelSimpleButton.Click += new System.EventHandler(this.CancelSimpleButton_Click);
            // 
            // xANC250010
            // 
            this.AcceptButton = this.AcceptSimpleButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelSimpleButton;
            this.ClientSize = new System.Drawing.Size(534, 421);
            this.Controls.Add(this.RFCGridControl);
            this.Controls.Add(this.ButtonsPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "xANC250010";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Seleccionar RFC";
            this.Load += new System.EventHandler(this.xANC250010_Load);
            ((System.ComponentModel.ISupportInitialize)(this.RFCGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RFCGridView)).EndInit();
            this.ButtonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl RFCGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView RFCGridView;
        private DevExpress.XtraGrid.Columns.GridColumn RFCGridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn NombreGridColumn;
        private System.Windows.Forms.Panel ButtonsPanel;
        private System.Windows.Forms.Button AcceptSimpleButton;
        private System.Windows.Forms.Button CancelSimpleButton;
    }
}
