namespace AuditaNET.Forms.SATProcess
{
    partial class xANC490010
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
            this.StatusLabel = new System.Windows.Forms.Label();
            this.SATWebBrowser = new System.Windows.Forms.WebBrowser();
            this.ButtonsPanel = new System.Windows.Forms.Panel();
            this.CancelSimpleButton = new System.Windows.Forms.Button();
            this.ButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // StatusLabel
            // 
            this.StatusLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.StatusLabel.Location = new System.Drawing.Point(0, 0);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.StatusLabel.Size = new System.Drawing.Size(884, 32);
            this.StatusLabel.TabIndex = 0;
            this.StatusLabel.Text = "Inicie sesión con su e.firma (FIEL) en el portal del SAT.";
            this.StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SATWebBrowser
            // 
            this.SATWebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SATWebBrowser.Location = new System.Drawing.Point(0, 32);
            this.SATWebBrowser.Name = "SATWebBrowser";
            this.SATWebBrowser.ScriptErrorsSuppressed = true;
            this.SATWebBrowser.Size = new System.Drawing.Size(884, 553);
            this.SATWebBrowser.TabIndex = 1;
            this.SATWebBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.SATWebBrowser_DocumentCompleted);
            // 
            // ButtonsPanel
            // 
            this.ButtonsPanel.Controls.Add(this.CancelSimpleButton);
            this.ButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ButtonsPanel.Location = new System.Drawing.Point(0, 585);
            this.ButtonsPanel.Name = "ButtonsPanel";
            this.ButtonsPanel.Size = new System.Drawing.Size(884, 40);
            this.ButtonsPanel.TabIndex = 2;
            // 
            // CancelSimpleButton
            // 
            this.CancelSimpleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelSimpleButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelSimpleButton.Location = new System.Drawing.Point(787, 8);
            this.CancelSimpleButton.Name = "CancelSimpleButton";
            this.CancelSimpleButton.Size = new System.Drawing.Size(85, 24);
            this.CancelSimpleButton.TabIndex = 0;
            this.CancelSimpleButton.Text = "Cancelar";
            this.CancelSimpleButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // xANC490010
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelSimpleButton;
            this.ClientSize = new System.Drawing.Size(884, 625);
            this.Controls.Add(this.SATWebBrowser);
            this.Controls.Add(this.ButtonsPanel);
            this.Controls.Add(this.StatusLabel);
            this.MinimizeBox = false;
            this.Name = "xANC490010";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Inicio de sesión SAT con e.firma";
            this.Load += new System.EventHandler(this.xANC490010_Load);
            this.ButtonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label StatusLabel;
        private System.Windows.Forms.WebBrowser SATWebBrowser;
        private System.Windows.Forms.Panel ButtonsPanel;
        private System.Windows.Forms.Button CancelSimpleButton;
    }
}
