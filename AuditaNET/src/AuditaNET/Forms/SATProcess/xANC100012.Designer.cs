namespace AuditaNET.Forms.SATProcess
{
    partial class xANC100012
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
            this.components = new System.ComponentModel.Container();
            this.StatusLabel = new System.Windows.Forms.Label();
            this.SATWebBrowser = new System.Windows.Forms.WebBrowser();
            this.LoginTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // StatusLabel
            // 
            this.StatusLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.StatusLabel.Location = new System.Drawing.Point(0, 0);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.StatusLabel.Size = new System.Drawing.Size(784, 28);
            this.StatusLabel.TabIndex = 0;
            this.StatusLabel.Text = "Iniciando sesión en el portal del SAT";
            this.StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SATWebBrowser
            // 
            this.SATWebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SATWebBrowser.Location = new System.Drawing.Point(0, 28);
            this.SATWebBrowser.Name = "SATWebBrowser";
            this.SATWebBrowser.ScriptErrorsSuppressed = true;
            this.SATWebBrowser.Size = new System.Drawing.Size(784, 533);
            this.SATWebBrowser.TabIndex = 1;
            this.SATWebBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.SATWebBrowser_DocumentCompleted);
            // 
            // LoginTimer
            // 
            this.LoginTimer.Interval = 60000;
            this.LoginTimer.Tick += new System.EventHandler(this.LoginTimer_Tick);
            // 
            // xANC100012
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.SATWebBrowser);
            this.Controls.Add(this.StatusLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "xANC100012";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Inicio de sesión SAT";
            this.Load += new System.EventHandler(this.xANC100012_Load);
            this.ResumeLayout(false);

        }

        #endregion

        protected System.Windows.Forms.Label StatusLabel;
        protected System.Windows.Forms.WebBrowser SATWebBrowser;
        private System.Windows.Forms.Timer LoginTimer;
    }
}
