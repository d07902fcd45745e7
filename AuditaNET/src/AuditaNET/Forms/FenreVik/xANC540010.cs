/*
 * Lists saved Oracle export connections in a grid and lets the user add, edit, delete or export
 * the checked ones. Load disables the editing buttons by login and hides the multi-company columns
 * when m_MultiEmpresa is 0. It then binds the grid through LoadConf_FenreVik and attaches the
 * check-mark selection helper. Each button handler reads the checked rows through that helper, so
 * m_MultiEmpresa has to be set before the form loads. Add, Modify and Delete reload the grid from
 * the business layer afterward and clear the checks. Export passes the rows to a separate window
 * and does not reload.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraLayout.Customization;
using DevExpress.XtraPivotGrid.Data;
using LORVAVEX.MINETRA.WinForms.Common;
using AuditaNET.Reports;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.PROCNASA;
using System.Data.OleDb;
using ClosedXML.Excel;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.DataLayer;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace AuditaNET.Forms.FenreVik
{
    public partial class xANC540010 : LORVAVEX.MINETRA.WinForms.eBookGeneralRibbonForm
    {
        /// <summary>
        /// Tracks which grid rows carry a check mark. It is created at the end of Load and read by
        /// every button handler through SelectedCount and GetSelectedRow. Handlers call
        /// ClearSelection after acting, so old checks do not carry over to a reloaded list.
        /// </summary>
        GridCheckMarksSelection TempGridCheckMarkSelection;
        /// <summary>
        /// Selects single-company (0) or multi-company mode and is set by the caller before the
        /// form is shown. Load treats any nonzero value as multi-company. The handlers switch to
        /// multi-company behaviour only when the value is exactly 1.
        /// </summary>
        public int m_MultiEmpresa { get; set;}
        public xANC540010()
        {
            InitializeComponent();
        }

        private void xANC540010_Load(object sender, EventArgs e)
        {
            // Only the login "LORVAVEX" keeps Add, Modify and Delete enabled. Export stays enabled for
            // every user, so any user can pick connections and open the export window.
            if (LORVAVEX.PROCNASA.GLOBAL.gUsuario.Login != "LORVAVEX")
            {
                AgregarbarButtonItem.Enabled = false;
                ModificarbarButtonItem.Enabled = false;
                EliminarbarButtonItem.Enabled = false;
            }

            CLS_CompaniaBAL CompaniaBal = new CLS_CompaniaBAL();
            CLS_CompaniaInfo Compania = new CLS_CompaniaInfo();
            // A null result means no company is configured. The warning is shown and Close is
            // requested.
            Compania = CompaniaBal.GetCompaniaInfo();
            if (Compania == null)
            {
                MessageBox.Show("No se ha Configurado la Empresa", "Alerta", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Close();
            }

            // The three columns are looked up by their designer FieldName values, so those names
            // must stay in step with the designer.
            if (m_MultiEmpresa == 0 )
            {
                ListaGridView.Columns["Id_Proyecto"].Visible = false;
                ListaGridView.Columns["MultiEmpresa"].Visible = false;
                ListaGridView.Columns["LicenciaM"].Visible = false;
            }
            else
            {
                this.Text = this.Text + " MultiEmpresa";
            }

            FormNameBarStaticItem.Caption = this.Name;
            // The grid is bound before the selection helper is created. Later reloads replace only
            // the data source and keep this same helper.
            ListaGridControl.DataSource = LoadConf_FenreVik();
            TempGridCheckMarkSelection = new GridCheckMarksSelection(ListaGridView);
        }


        /// <summary>
        /// Fetches the connection list for the current mode by passing m_MultiEmpresa to the
        /// business layer. A failure is rethrown as a plain Exception that carries only the
        /// original message, so callers get the text but not the original exception type.
        /// </summary>
        private DataTable LoadConf_FenreVik()
        {
            CLS_Conf_Import_SPBAL BusinessLayer = new CLS_Conf_Import_SPBAL();
            try
            {
                return BusinessLayer.GetEntityObjectListCancelados(m_MultiEmpresa);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        private void AgregarbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Opens the editor in new-record mode with the multi-company box preset to checked.
            // The editor is 702 pixels wide only when m_MultiEmpresa is 1, and every other value
            // gets the 390-pixel layout. The height is 467 in both cases.
            xANC550010 DBConfig = new xANC550010();
            DBConfig.Nuevo = true;
            DBConfig.MultiEmpresa = m_MultiEmpresa;
            DBConfig.CheckEditMultiEmpresa.Checked = true;
            if (m_MultiEmpresa == 1)
            {
                DBConfig.Height = 467;
                DBConfig.Width = 702;
            }
            else
            {
                DBConfig.Height = 467;
                DBConfig.Width = 390;
            }
            // ShowDialog blocks until the editor closes. The list is then reloaded whether or not
            // anything was saved, and the checks on the old rows are cleared.
            DBConfig.ShowDialog();
            ListaGridControl.DataSource = LoadConf_FenreVik();
            TempGridCheckMarkSelection.ClearSelection();
        }

        private void ModificarbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Editing needs exactly one checked row. With none, a warning is shown. With one, the
            // editor opens. With two or more, a warning is shown and all checks are cleared.
            if (TempGridCheckMarkSelection.SelectedCount == 0)
            {
                MessageBox.Show("No se ha seleccionado Conexion a Modificar", "Alerta", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
                if (TempGridCheckMarkSelection.SelectedCount == 1)
                {
                    xANC550010 Modificar = new xANC550010();
                    Modificar.Nuevo = false;
                    // Each editor field is copied from the underlying DataRow of the first checked
                    // row. DataRow lookup by name falls back to a case-insensitive match, so these
                    // upper-case names also reach columns that differ only in case.
                    Modificar.txtservidor.Text = ((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(0)).Row["SERVIDOR"].ToString();
                    Modificar.txtUsuario.Text = ((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(0)).Row["USR"].ToString();
                    Modificar.txtpassword.Text = ((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(0)).Row["PASSWORD"].ToString();
                    Modificar.DBComboBoxEdit.Text = ((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(0)).Row["DATABASE"].ToString();
                    Modificar.txtNombreServicio.Text = ((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(0)).Row["SERVICE_NAME"].ToString();
                    Modificar.txtPuerto.Text = ((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(0)).Row["PUERTO"].ToString();
                    Modificar.txtProtocolo.Text = ((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(0)).Row["PROTOCOLO"].ToString();
                    // NUM_DOC is converted through its string form. An empty or non-numeric value
                    // throws FormatException here, before the editor opens.
                    Modificar.IDConexion = Convert.ToInt32(((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(0)).Row["NUM_DOC"].ToString());
                    Modificar.TipoComprobante = ((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(0)).Row["ORIGEN"].ToString();
                    Modificar.txtTabla.Text = ((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(0)).Row["TablaCancelaciones"].ToString();
                    if (m_MultiEmpresa == 1)
                    {
                        Modificar.Height = 467;
                        Modificar.Width = 702;
                        // The flag is compared as text. A boolean true prints as "True", while
                        // DBNull prints as an empty string and leaves the box unchecked.
                        if (((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(0)).Row["MultiEmpresa"].ToString() == "True")
                            Modificar.CheckEditMultiEmpresa.Checked = true;
                        else
                            Modificar.CheckEditMultiEmpresa.Checked = false;

                        Modificar.TextEditLicencia.EditValue = ((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(0)).Row["LicenciaM"].ToString();
                        Modificar.ProyectosLookUpEdit1.EditValue = ((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(0)).Row["Id_Proyecto"].ToString();
                    }
                    else
                    {
                        Modificar.Height = 467;
                        Modificar.Width = 390;
                    }
                    Modificar.MultiEmpresa = m_MultiEmpresa;
                    // The grid is reloaded and the checks are cleared whatever the editor's dialog
                    // result was.
                    Modificar.ShowDialog();

                    ListaGridControl.DataSource = LoadConf_FenreVik();
                    TempGridCheckMarkSelection.ClearSelection();
                }
                else
                {
                    MessageBox.Show("Solo se Puede Modificar un registro ala vez", "Alerta", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    TempGridCheckMarkSelection.ClearSelection();
                }
        }

        private void EliminarbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            CLS_Conf_Import_SPBAL Eliminar = new CLS_Conf_Import_SPBAL();
            // Deletes every checked connection by NUM_DOC after one Yes/No confirmation. Answering
            // No leaves the checks in place.
            if (TempGridCheckMarkSelection.SelectedCount >= 1)
            {
                DialogResult Result = DialogResult.None;
                Result = MessageBox.Show("Desea eliminar las Conexiones Seleccionados?", "Información", MessageBoxButtons.YesNo);

                if (Result == DialogResult.Yes)
                {
                    // IDs go to the business layer one at a time. An exception from Delete stops
                    // the loop before the reload, and the rest of the checked rows are not
                    // processed.
                    for (int i = 0; i < TempGridCheckMarkSelection.SelectedCount; i++)
                    {
                        int ID = Convert.ToInt32(((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(i)).Row["NUM_DOC"].ToString());
                        Eliminar.Delete(ID);
                    }

                    // The grid is reloaded only after the loop, so GetSelectedRow still points at
                    // the rows the user checked while the IDs are being read.
                    ListaGridControl.DataSource = LoadConf_FenreVik();
                    MessageBox.Show("Conexiones Eliminadas", "Eliminar", MessageBoxButtons.OK);
                    TempGridCheckMarkSelection.ClearSelection();
                }

            }
            else
            {
                MessageBox.Show("No se ha seleccionado Conexion a Eliminar", "Alerta", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void ExportarbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            List<CLS_Conf_Import_SPInfo> List_Conf_DB = new List<CLS_Conf_Import_SPInfo>();
            CLS_Conf_Import_SPInfo TempConf_DB = new CLS_Conf_Import_SPInfo();

            // Builds one info object per checked row.
            if (TempGridCheckMarkSelection.SelectedCount >= 1)
            {
                for (int i = 0; i <= TempGridCheckMarkSelection.SelectedCount - 1; i++)
                {
                    // A fresh object is made on each pass so that the list entries do not share
                    // one instance.
                    TempConf_DB = new CLS_Conf_Import_SPInfo();
                    TempConf_DB.Id = Convert.ToInt32(((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(i)).Row["NUM_DOC"].ToString());
                    TempConf_DB.Servidor = ((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(i)).Row["SERVIDOR"].ToString();
                    TempConf_DB.USR = ((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(i)).Row["USR"].ToString();
                    TempConf_DB.Password = ((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(i)).Row["PASSWORD"].ToString();
                    TempConf_DB.DataBase = ((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(i)).Row["DATABASE"].ToString();
                    TempConf_DB.Service_Name = ((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(i)).Row["SERVICE_NAME"].ToString();
                    TempConf_DB.Puerto = ((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(i)).Row["PUERTO"].ToString();
                    TempConf_DB.Protocolo = ((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(i)).Row["PROTOCOLO"].ToString();
                    TempConf_DB.Origen = ((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(i)).Row["ORIGEN"].ToString();
                    TempConf_DB.TablaCancelaciones = ((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(i)).Row["TablaCancelaciones"].ToString();
                    // Only mode 1 reads the multi-company columns. Id_Proyecto goes through
                    // Convert.ToInt32, so an empty value there throws. Other modes store false, an
                    // empty licence and project 0.
                    if (m_MultiEmpresa == 1)
                    {
                        if (((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(i)).Row["MultiEmpresa"].ToString() == "True")
                            TempConf_DB.MultiEmpresa = true;
                        else
                            TempConf_DB.MultiEmpresa = false;

                        TempConf_DB.LicenciaM = ((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(i)).Row["LicenciaM"].ToString();
                        TempConf_DB.Id_Proyecto = Convert.ToInt32(((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(i)).Row["Id_Proyecto"].ToString());
                    }
                    else
                    {
                        TempConf_DB.MultiEmpresa = false;
                        TempConf_DB.LicenciaM = string.Empty;
                        TempConf_DB.Id_Proyecto = 0;
                    }
                    List_Conf_DB.Add(TempConf_DB);
                }

                // The export window is opened with Show rather than ShowDialog. This form stays
                // usable and clears its checks at once, while the window keeps the list that was
                // built. The grid is not reloaded on this path.
                xANC530010 ConfirmaExportar = new xANC530010();
                ConfirmaExportar.MultiEmpresa = m_MultiEmpresa;
                ConfirmaExportar.List_dbConf = List_Conf_DB;
                ConfirmaExportar.Show();
                TempGridCheckMarkSelection.ClearSelection();
            }
            else
            {
                MessageBox.Show("No se ha seleccionado Conexion para iniciar Exportacion", "Exportar", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                TempGridCheckMarkSelection.ClearSelection();
            }
        }
    }
}
