using System;
using System.Windows.Forms;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;

namespace AuditaNET.Forms.FenreVik
{
    /// <summary>
    /// Editor of one Oracle export connection of the list xANC540010: adds it (Nuevo) or saves the
    /// connection IDConexion. The multi-company fields (flag, licence, project) sit right of the
    /// main ones, so the list opens the editor wide only in multi-company mode, and they are saved
    /// only in that mode.
    /// </summary>
    public partial class xANC550010 : Form
    {
        public bool Nuevo { get; set; }
        public int MultiEmpresa { get; set; }
        public int IDConexion { get; set; }
        /// <summary>Origin of the connection: PROVEEDOR or CLIENTE.</summary>
        public string TipoComprobante { get; set; }

        public xANC550010()
        {
            InitializeComponent();
        }

        private void xANC550010_Load(object sender, EventArgs e)
        {
            this.Text = Nuevo ? "Agregar Conexion de Exportacion a ORACLE FenreVik" : "Modificar Conexion de Exportacion a ORACLE FenreVik";
            OrigenComboBoxEdit.EditValue = TipoComprobante;
        }

        private void GuardarButton_Click(object sender, EventArgs e)
        {
            try
            {
                CLS_Conf_Import_SPInfo Conexion = new CLS_Conf_Import_SPInfo();
                Conexion.Id = Nuevo ? 0 : IDConexion;
                Conexion.Servidor = txtservidor.Text;
                Conexion.Puerto = txtPuerto.Text;
                Conexion.Protocolo = txtProtocolo.Text;
                Conexion.Service_Name = txtNombreServicio.Text;
                Conexion.DataBase = DBComboBoxEdit.Text;
                Conexion.USR = txtUsuario.Text;
                Conexion.Password = txtpassword.Text;
                Conexion.Origen = OrigenComboBoxEdit.Text;
                Conexion.TablaCancelaciones = txtTabla.Text;
                if (MultiEmpresa == 1)
                {
                    Conexion.MultiEmpresa = CheckEditMultiEmpresa.Checked;
                    Conexion.LicenciaM = TextEditLicencia.Text;
                    Conexion.Id_Proyecto = string.IsNullOrEmpty(ProyectosLookUpEdit1.Text) ? 0 : Convert.ToInt32(ProyectosLookUpEdit1.Text);
                }
                else
                {
                    Conexion.MultiEmpresa = false;
                    Conexion.LicenciaM = string.Empty;
                    Conexion.Id_Proyecto = 0;
                }

                IDConexion = new CLS_Conf_Import_SPBAL().Save(Conexion);
                TipoComprobante = Conexion.Origen;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
