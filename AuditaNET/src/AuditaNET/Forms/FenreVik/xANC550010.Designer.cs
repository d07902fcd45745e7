namespace AuditaNET.Forms.FenreVik
{
    partial class xANC550010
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
            this.ServidorlabelControl = new DevExpress.XtraEditors.LabelControl();
            this.txtservidor = new DevExpress.XtraEditors.TextEdit();
            this.PuertolabelControl = new DevExpress.XtraEditors.LabelControl();
            this.txtPuerto = new DevExpress.XtraEditors.TextEdit();
            this.ProtocololabelControl = new DevExpress.XtraEditors.LabelControl();
            this.txtProtocolo = new DevExpress.XtraEditors.TextEdit();
            this.NombredelServiciolabelControl = new DevExpress.XtraEditors.LabelControl();
            this.txtNombreServicio = new DevExpress.XtraEditors.TextEdit();
            this.BasedeDatoslabelControl = new DevExpress.XtraEditors.LabelControl();
            this.DBComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.UsuariolabelControl = new DevExpress.XtraEditors.LabelControl();
            this.txtUsuario = new DevExpress.XtraEditors.TextEdit();
            this.PasswordlabelControl = new DevExpress.XtraEditors.LabelControl();
            this.txtpassword = new DevExpress.XtraEditors.TextEdit();
            this.OrigenlabelControl = new DevExpress.XtraEditors.LabelControl();
            this.OrigenComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.TablaCancelacioneslabelControl = new DevExpress.XtraEditors.LabelControl();
            this.txtTabla = new DevExpress.XtraEditors.TextEdit();
            this.LicencialabelControl = new DevExpress.XtraEditors.LabelControl();
            this.TextEditLicencia = new DevExpress.XtraEditors.TextEdit();
            this.ProyectolabelControl = new DevExpress.XtraEditors.LabelControl();
            this.ProyectosLookUpEdit1 = new DevExpress.XtraEditors.TextEdit();
            this.CheckEditMultiEmpresa = new DevExpress.XtraEditors.CheckEdit();
            this.GuardarButton = new System.Windows.Forms.Button();
            this.CancelarButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ServidorlabelControl
            // 
            this.ServidorlabelControl.Location = new System.Drawing.Point(12, 18);
            this.ServidorlabelControl.Name = "ServidorlabelControl";
            this.ServidorlabelControl.Text = "Servidor:";
            // 
            // txtservidor
            // 
            this.txtservidor.Location = new System.Drawing.Point(135, 15);
            this.txtservidor.Name = "txtservidor";
            this.txtservidor.Size = new System.Drawing.Size(230, 20);
            this.txtservidor.TabIndex = 0;
            // 
            // PuertolabelControl
            // 
            this.PuertolabelControl.Location = new System.Drawing.Point(12, 48);
            this.PuertolabelControl.Name = "PuertolabelControl";
            this.PuertolabelControl.Text = "Puerto:";
            // 
            // txtPuerto
            // 
            this.txtPuerto.Location = new System.Drawing.Point(135, 45);
            this.txtPuerto.Name = "txtPuerto";
            this.txtPuerto.Size = new System.Drawing.Size(230, 20);
            this.txtPuerto.TabIndex = 1;
            // 
            // ProtocololabelControl
            // 
            this.ProtocololabelControl.Location = new System.Drawing.Point(12, 78);
            this.ProtocololabelControl.Name = "ProtocololabelControl";
            this.ProtocololabelControl.Text = "Protocolo:";
            // 
            // txtProtocolo
            // 
            this.txtProtocolo.Location = new System.Drawing.Point(135, 75);
            this.txtProtocolo.Name = "txtProtocolo";
            this.txtProtocolo.Size = new System.Drawing.Size(230, 20);
            this.txtProtocolo.TabIndex = 2;
            // 
            // NombredelServiciolabelControl
            // 
            this.NombredelServiciolabelControl.Location = new System.Drawing.Point(12, 108);
            this.NombredelServiciolabelControl.Name = "NombredelServiciolabelControl";
            this.NombredelServiciolabelControl.Text = "Nombre del Servicio:";
            // 
            // txtNombreServicio
            // 
            this.txtNombreServicio.Location = new System.Drawing.Point(135, 105);
            this.txtNombreServicio.Name = "txtNombreServicio";
            this.txtNombreServicio.Size = new System.Drawing.Size(230, 20);
            this.txtNombreServicio.TabIndex = 3;
            // 
            // BasedeDatoslabelControl
            // 
            this.BasedeDatoslabelControl.Location = new System.Drawing.Point(12, 138);
            this.BasedeDatoslabelControl.Name = "BasedeDatoslabelControl";
            this.BasedeDatoslabelControl.Text = "Base de Datos:";
            // 
            // DBComboBoxEdit
            // 
            this.DBComboBoxEdit.Location = new System.Drawing.Point(135, 135);
            this.DBComboBoxEdit.Name = "DBComboBoxEdit";
            this.DBComboBoxEdit.Size = new System.Drawing.Size(230, 20);
            this.DBComboBoxEdit.TabIndex = 4;
            // 
            // UsuariolabelControl
            // 
            this.UsuariolabelControl.Location = new System.Drawing.Point(12, 168);
            this.UsuariolabelControl.Name = "UsuariolabelControl";
            this.UsuariolabelControl.Text = "Usuario:";
            // 
            // txtUsuario
            // 
            this.txtUsuario.Location = new System.Drawing.Point(135, 165);
            this.txtUsuario.Name = "txtUsuario";
            this.txtUsuario.Size = new System.Drawing.Size(230, 20);
            this.txtUsuario.TabIndex = 5;
            // 
            // PasswordlabelControl
            // 
            this.PasswordlabelControl.Location = new System.Drawing.Point(12, 198);
            this.PasswordlabelControl.Name = "PasswordlabelControl";
            this.PasswordlabelControl.Text = "Password:";
            // 
            // txtpassword
            // 
            this.txtpassword.Location = new System.Drawing.Point(135, 195);
            this.txtpassword.Name = "txtpassword";
            this.txtpassword.Properties.PasswordChar = '*';
            this.txtpassword.Size = new System.Drawing.Size(230, 20);
            this.txtpassword.TabIndex = 6;
            // 
            // OrigenlabelControl
            // 
            this.OrigenlabelControl.Location = new System.Drawing.Point(12, 228);
            this.OrigenlabelControl.Name = "OrigenlabelControl";
            this.OrigenlabelControl.Text = "Origen:";
            // 
            // OrigenComboBoxEdit
            // 
            this.OrigenComboBoxEdit.Location = new System.Drawing.Point(135, 225);
            this.OrigenComboBoxEdit.Name = "OrigenComboBoxEdit";
            this.OrigenComboBoxEdit.Properties.Items.AddRange(new object[] {
            "PROVEEDOR",
            "CLIENTE"});
            this.OrigenComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.OrigenComboBoxEdit.Size = new System.Drawing.Size(230, 20);
            this.OrigenComboBoxEdit.TabIndex = 7;
            // 
            // TablaCancelacioneslabelControl
            // 
            this.TablaCancelacioneslabelControl.Location = new System.Drawing.Point(12, 258);
            this.TablaCancelacioneslabelControl.Name = "TablaCancelacioneslabelControl";
            this.TablaCancelacioneslabelControl.Text = "Tabla Cancelaciones:";
            // 
            // txtTabla
            // 
            this.txtTabla.Location = new System.Drawing.Point(135, 255);
            this.txtTabla.Name = "txtTabla";
            this.txtTabla.Size = new System.Drawing.Size(230, 20);
            this.txtTabla.TabIndex = 8;
            // 
            // CheckEditMultiEmpresa
            // 
            this.CheckEditMultiEmpresa.Location = new System.Drawing.Point(395, 15);
            this.CheckEditMultiEmpresa.Name = "CheckEditMultiEmpresa";
            this.CheckEditMultiEmpresa.Properties.Caption = "MultiEmpresa";
            this.CheckEditMultiEmpresa.Size = new System.Drawing.Size(210, 20);
            this.CheckEditMultiEmpresa.TabIndex = 9;
            // 
            // LicencialabelControl
            // 
            this.LicencialabelControl.Location = new System.Drawing.Point(395, 48);
            this.LicencialabelControl.Name = "LicencialabelControl";
            this.LicencialabelControl.Text = "Licencia:";
            // 
            // TextEditLicencia
            // 
            this.TextEditLicencia.Location = new System.Drawing.Point(465, 45);
            this.TextEditLicencia.Name = "TextEditLicencia";
            this.TextEditLicencia.Size = new System.Drawing.Size(210, 20);
            this.TextEditLicencia.TabIndex = 10;
            // 
            // ProyectolabelControl
            // 
            this.ProyectolabelControl.Location = new System.Drawing.Point(395, 78);
            this.ProyectolabelControl.Name = "ProyectolabelControl";
            this.ProyectolabelControl.Text = "Proyecto:";
            // 
            // ProyectosLookUpEdit1
            // 
            this.ProyectosLookUpEdit1.Location = new System.Drawing.Point(465, 75);
            this.ProyectosLookUpEdit1.Name = "ProyectosLookUpEdit1";
            this.ProyectosLookUpEdit1.Size = new System.Drawing.Size(210, 20);
            this.ProyectosLookUpEdit1.TabIndex = 11;
            // 
            // GuardarButton
            // 
            this.GuardarButton.Location = new System.Drawing.Point(135, 300);
            this.GuardarButton.Name = "GuardarButton";
            this.GuardarButton.Size = new System.Drawing.Size(110, 27);
            this.GuardarButton.TabIndex = 12;
            this.GuardarButton.Text = "Guardar";
            this.GuardarButton.Click += new System.EventHandler(this.GuardarButton_Click);
            // 
            // CancelarButton
            // 
            this.CancelarButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelarButton.Location = new System.Drawing.Point(255, 300);
            this.CancelarButton.Name = "CancelarButton";
            this.CancelarButton.Size = new System.Drawing.Size(110, 27);
            this.CancelarButton.TabIndex = 13;
            this.CancelarButton.Text = "Cancelar";
            // 
            // xANC550010
            // 
            this.AcceptButton = this.GuardarButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.CancelarButton;
            this.ClientSize = new System.Drawing.Size(374, 428);
            this.Controls.Add(this.ServidorlabelControl);
            this.Controls.Add(this.txtservidor);
            this.Controls.Add(this.PuertolabelControl);
            this.Controls.Add(this.txtPuerto);
            this.Controls.Add(this.ProtocololabelControl);
            this.Controls.Add(this.txtProtocolo);
            this.Controls.Add(this.NombredelServiciolabelControl);
            this.Controls.Add(this.txtNombreServicio);
            this.Controls.Add(this.BasedeDatoslabelControl);
            this.Controls.Add(this.DBComboBoxEdit);
            this.Controls.Add(this.UsuariolabelControl);
            this.Controls.Add(this.txtUsuario);
            this.Controls.Add(this.PasswordlabelControl);
            this.Controls.Add(this.txtpassword);
            this.Controls.Add(this.OrigenlabelControl);
            this.Controls.Add(this.OrigenComboBoxEdit);
            this.Controls.Add(this.TablaCancelacioneslabelControl);
            this.Controls.Add(this.txtTabla);
            this.Controls.Add(this.LicencialabelControl);
            this.Controls.Add(this.TextEditLicencia);
            this.Controls.Add(this.ProyectolabelControl);
            this.Controls.Add(this.ProyectosLookUpEdit1);
            this.Controls.Add(this.CheckEditMultiEmpresa);
            this.Controls.Add(this.GuardarButton);
            this.Controls.Add(this.CancelarButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "xANC550010";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Conexion de Exportacion a ORACLE FenreVik";
            this.Load += new System.EventHandler(this.xANC550010_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.LabelControl ServidorlabelControl;
        internal DevExpress.XtraEditors.TextEdit txtservidor;
        private DevExpress.XtraEditors.LabelControl PuertolabelControl;
        internal DevExpress.XtraEditors.TextEdit txtPuerto;
        private DevExpress.XtraEditors.LabelControl ProtocololabelControl;
        internal DevExpress.XtraEditors.TextEdit txtProtocolo;
        private DevExpress.XtraEditors.LabelControl NombredelServiciolabelControl;
        internal DevExpress.XtraEditors.TextEdit txtNombreServicio;
        private DevExpress.XtraEditors.LabelControl BasedeDatoslabelControl;
        internal DevExpress.XtraEditors.ComboBoxEdit DBComboBoxEdit;
        private DevExpress.XtraEditors.LabelControl UsuariolabelControl;
        internal DevExpress.XtraEditors.TextEdit txtUsuario;
        private DevExpress.XtraEditors.LabelControl PasswordlabelControl;
        internal DevExpress.XtraEditors.TextEdit txtpassword;
        private DevExpress.XtraEditors.LabelControl OrigenlabelControl;
        private DevExpress.XtraEditors.ComboBoxEdit OrigenComboBoxEdit;
        private DevExpress.XtraEditors.LabelControl TablaCancelacioneslabelControl;
        internal DevExpress.XtraEditors.TextEdit txtTabla;
        private DevExpress.XtraEditors.LabelControl LicencialabelControl;
        internal DevExpress.XtraEditors.TextEdit TextEditLicencia;
        private DevExpress.XtraEditors.LabelControl ProyectolabelControl;
        internal DevExpress.XtraEditors.TextEdit ProyectosLookUpEdit1;
        internal DevExpress.XtraEditors.CheckEdit CheckEditMultiEmpresa;
        private System.Windows.Forms.Button GuardarButton;
        private System.Windows.Forms.Button CancelarButton;
    }
}
