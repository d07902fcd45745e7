namespace AuditaNET.Forms.SATProcess
{
    partial class xANC240020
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
            this.ResultLabel = new System.Windows.Forms.Label();
            this.StepsListBox = new System.Windows.Forms.ListBox();
            this.CloseButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ResultLabel
            // 
            this.ResultLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.ResultLabel.Name = "ResultLabel";
            this.ResultLabel.Padding = new System.Windows.Forms.Padding(6);
            this.ResultLabel.Size = new System.Drawing.Size(584, 90);
            this.ResultLabel.Text = "Procesando la solicitud...";
            // 
            // StepsListBox
            // 
            this.StepsListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StepsListBox.HorizontalScrollbar = true;
            this.StepsListBox.Name = "StepsListBox";
            this.StepsListBox.TabIndex = 0;
            // 
            // CloseButton
            // 
            this.CloseButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(584, 30);
            this.CloseButton.TabIndex = 1;
            this.CloseButton.Text = "Cerrar";
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // xANC240020
            // 
            this.ClientSize = new System.Drawing.Size(584, 361);
            this.Controls.Add(this.StepsListBox);
            this.Controls.Add(this.ResultLabel);
            this.Controls.Add(this.CloseButton);
            this.Name = "xANC240020";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Solicitud de descarga masiva SAT";
            this.Shown += new System.EventHandler(this.xANC240020_Shown);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label ResultLabel;
        private System.Windows.Forms.ListBox StepsListBox;
        private System.Windows.Forms.Button CloseButton;
    }
}
