/*
 * Exports cancelled invoices for a date range and shows them in a grid, running a two-stage
 * process from the Iniciar button. Stage one walks List_dbConf and, for each entry, resolves a
 * book connection, reads that company's RFC and merges the cancelled invoices it finds into
 * Dt_Facturas. Stage two groups those rows by configuration and builds an IN-list query against
 * that entry's cancellation table in batches of up to 1000 UUIDs. It passes the query to
 * GetCanceladosOracle and shows the merged result. The row and cell style handlers read the
 * Exportado column and colour rows only after FinalizoProceso is set by a successful run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using LORVAVEX.MINETRA.Library.Misc.Security;
using LORVAVEX.MINETRA.WinForms;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects;
using LORVAVEX.PROCNASA.GLOBAL;
using LORVAVEX.PROCNASA.Catalogs.WinForms;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
using LORVAVEX.PROCNASA.Catalogs.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.BusinessLayer;
using System.Data.SqlClient;
using Oracle.ManagedDataAccess.Client;



namespace AuditaNET.Forms.FenreVik
{
    public partial class xANC530010 : LORVAVEX.MINETRA.WinForms.eBookGeneralRibbonForm
    {

        //GRID
        System.Data.DataTable Dt_Facturas;
        /// <summary>
        /// Receives each configuration's query result before it is merged into Dt_Facturas, the
        /// table bound to the grid after stage one.
        /// </summary>
        System.Data.DataTable Dt_Facturas_TMP;

        //Guardata
        System.Data.DataTable dt_oracle;
        /// <summary>
        /// Accumulates the Oracle results of every configuration; it becomes the grid's final data
        /// source.
        /// </summary>
        System.Data.DataTable dt_oracle_Concentrado;
        /// <summary>
        /// Per-configuration copy of the rows sent to GetCanceladosOracle, rebuilt for each
        /// configuration in stage two.
        /// </summary>
        System.Data.DataTable dt_oracle_Aux;

        /// <summary>
        /// Configuracion de Sistema de Contabilidad Externa
        /// </summary>
        public List<CLS_Conf_Import_SPInfo> List_dbConf { get; set; }
        /// <summary>
        /// When 1, each configuration gets its own book connection string from the license service
        /// and the Verificar button is hidden; any other value uses the global book connection for
        /// every configuration.
        /// </summary>
        public int MultiEmpresa { get; set; }
        private Boolean Inicioproceso = false;
        /// <summary>
        /// Gates both grid style handlers; while false no row is highlighted and no Exportado cell
        /// is rewritten.
        /// </summary>
        private Boolean FinalizoProceso = false;

        public xANC530010()
        {
            InitializeComponent();
        }

        private void xANC530010_Load(object sender, EventArgs e)
        {
            // Shows the form's Name in the status bar item.
            FormNameBarStaticItem.Caption = this.Name;

           

            // Lets the grid build columns from the bound table's schema, with fixed widths sized
            // to content.
            FacturasgridView.OptionsBehavior.AutoPopulateColumns = true;
            FacturasgridView.OptionsView.ColumnAutoWidth = false;
            FacturasgridView.BestFitColumns();

            if (MultiEmpresa == 1)
                barButtonItemVerificar.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;


        }


          
        /// <summary>
        /// Evento del boton Iniciar. Realiza el proceso de importacion
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void IniciarbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

            // Cleared at the start so rows from a previous run lose their highlight while this run
            // is in progress.
            FinalizoProceso = false;
            // Both dates are passed on as the editors' text in yyyy-MM-dd form, so an empty editor
            // stops the run before any query.
            if (string.IsNullOrEmpty(FHAINIdateEdit.Text) || string.IsNullOrEmpty(FHAFINdateEdit.Text))
            {

                MessageBox.Show("No se ha capturado la fecha inicial o fecha final",
                                             "Iniciar", MessageBoxButtons.OK);
                return;
            }

            CLS_gMaestraSAT_BAL obj_gMaestraSAT_BAL_Config = new CLS_gMaestraSAT_BAL();

            // All five tables start from the same schema, so the later Merge and ImportRow calls
            // line up column by column.
            Dt_Facturas_TMP = obj_gMaestraSAT_BAL_Config.GetStructureFenreVik();
            Dt_Facturas = obj_gMaestraSAT_BAL_Config.GetStructureFenreVik();
            dt_oracle = obj_gMaestraSAT_BAL_Config.GetStructureFenreVik();
            dt_oracle_Concentrado = obj_gMaestraSAT_BAL_Config.GetStructureFenreVik();
            dt_oracle_Aux = obj_gMaestraSAT_BAL_Config.GetStructureFenreVik();

            string Origen = string.Empty;
            string rfcempresa = string.Empty;
            string connection_string_book = string.Empty;

            // List_dbConf must be assigned before Iniciar is clicked; each entry contributes one
            // query to stage one.
            foreach (CLS_Conf_Import_SPInfo obj_Conf in List_dbConf)
            {
                if (MultiEmpresa == 1)
                {
                    LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer.CLS_LicenseServiceProxy obj_LicenseService = new LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer.CLS_LicenseServiceProxy();
                    obj_LicenseService.LicenseServiceActive();


                    LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects.CLS_ProjectInfo obj_ProjectInfo = new LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects.CLS_ProjectInfo();
                    obj_ProjectInfo = obj_LicenseService.GetProject(obj_Conf.Id_Proyecto);

                    LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks.CLS_DatabaseConnectionInfo obj_dbconn = new LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks.CLS_DatabaseConnectionInfo();
                    obj_dbconn.Server = obj_ProjectInfo.EbookServer;
                    obj_dbconn.Database = obj_ProjectInfo.EbookDatabase;
                    obj_dbconn.UserName = obj_ProjectInfo.EbookUser;
                    obj_dbconn.Password = obj_ProjectInfo.EbookPassword;
                    LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks.CLS_DatabaseConnection obj_ebookdbconnbal = new LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks.CLS_DatabaseConnection();
                    connection_string_book = obj_ebookdbconnbal.GetConnectionString(obj_dbconn);
                }
                else
                {
                    connection_string_book = LORVAVEX.PROCNASA.GLOBAL.CONFIG.CONN_STRING_BOOK;
                }

                // The company record read through this connection supplies the RFC that filters
                // this entry's invoices.
                LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks.CLS_CompaniaBAL obj_Compania = new LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks.CLS_CompaniaBAL { ConnectionString = connection_string_book };
                LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks.CLS_CompaniaInfo obj_CompaniaInfo = new LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks.CLS_CompaniaInfo();
                obj_CompaniaInfo = obj_Compania.GetCompaniaInfo();

                if (obj_CompaniaInfo != null)
                {
                    // An Origen value other than PROVEEDOR or CLIENTE leaves Origen as set by the
                    // previous entry, or empty on the first.
                    if (obj_Conf.Origen == "PROVEEDOR")
                        Origen = "Proveedores";
                    if (obj_Conf.Origen == "CLIENTE")
                        Origen = "Clientes";

                    // The entry's Id is passed in so that stage two can later pick this entry's
                    // rows by IdConf.
                    Dt_Facturas_TMP = obj_gMaestraSAT_BAL_Config.GetFacturasCanceladasFenreVik(FHAINIdateEdit.Text, FHAFINdateEdit.Text, VerificarcheckEdit.Checked, Origen, obj_CompaniaInfo.Rfc, connection_string_book, obj_Conf.Id);
                    Dt_Facturas.Merge(Dt_Facturas_TMP);

                }
                else
                {
                    // An entry whose company record is missing contributes no rows.
                    continue;
                }





            }

            FacturasgridControl.DataSource = Dt_Facturas;
            FacturasgridView.BestFitColumns();


            //Verificar el estado de cancelacion
            string listaUUIDs;

            string sqlTableCancelacion = string.Empty;
            

            // Stage two runs only when stage one found rows; otherwise the user is told none were
            // found.
            if (Dt_Facturas.Rows.Count > 0)
            {


                // bEnableEvents works as a re-entry guard: while one run holds it at false,
                // another click binds stage one's rows but skips stage two.
                if (bEnableEvents == true)
                {
                    bEnableEvents = false;
                    this.Cursor = Cursors.WaitCursor;
                    try
                    {
                       

                        if (splashScreenManager1.IsSplashFormVisible == false)
                                    splashScreenManager1.ShowWaitForm();
                        splashScreenManager1.SetWaitFormCaption("Por favor espere...");
                        splashScreenManager1.SetWaitFormDescription("Recuperando información de los comprobantes.");
                        // Pumps pending messages so the wait form can paint before the blocking
                        // queries start.
                        Application.DoEvents();

                        

                        foreach(CLS_Conf_Import_SPInfo obj_Conf in List_dbConf)
                        { 

                            listaUUIDs = string.Empty;
                            sqlTableCancelacion = string.Empty;
                            // A fresh table per configuration keeps rows from one configuration
                            // out of another's call.
                            dt_oracle_Aux = new DataTable();
                            dt_oracle_Aux = obj_gMaestraSAT_BAL_Config.GetStructureFenreVik();

                            // Selects the rows tagged with this configuration's Id in stage one.
                            System.Data.DataRow [] drs = Dt_Facturas.Select(string.Format("IdConf={0}", obj_Conf.Id));
                            if (drs.Length > 0)
                            {
                                int countreg = 0;
                                int countreg2 = 0;

                                // Rounds the row count up to a multiple of 1000 so the loop below
                                // visits every batch. Example: 2500 rows gives sobrante 500 and
                                // countreg2 3000, so j takes 999, 1999 and 2999, covering rows
                                // 0-999, 1000-1999 and 2000-2499. 2000 rows gives countreg2 2000
                                // and two batches. 1 row gives countreg2 1000 and one batch.
                                int sobrante = drs.Length % 1000;
                                if (sobrante > 0)
                                {
                                    countreg2 = drs.Length - sobrante + 1000;
                                }
                                else
                                {
                                    countreg2 = drs.Length;
                                }

                                for (int j = 999; j <= countreg2 - 1; j = j + 1000)
                                {
                                    listaUUIDs = "";

                                    // k runs from countreg to j. Indexes past the last row end the
                                    // inner loop early, which only happens in the final, partial
                                    // batch.
                                    for (int k = countreg; k <= j; k++)
                                    {
                                        if (k <= drs.Length - 1)
                                        {
                                            // Each selected row is copied once into dt_oracle_Aux,
                                            // so after all batches it holds every row of this
                                            // configuration.
                                            dt_oracle_Aux.ImportRow(drs[k]);

                                            if (string.IsNullOrEmpty(listaUUIDs))
                                            {
                                                // Each UUID is wrapped in single quotes, with any
                                                // embedded quote doubled, to form a literal in the
                                                // IN list.
                                                listaUUIDs = "'" + drs[k]["UUIDSAT"].ToString().Replace("'", "''") + "'";
                                            }
                                            else
                                            {

                                                listaUUIDs = listaUUIDs + ",'" + drs[k]["UUIDSAT"].ToString().Replace("'", "''") + "'";
                                            }

                                        }
                                        else
                                            break;
                                    }
                                    // Moves the start index to the first row of the next batch.
                                    countreg = countreg + 1000;
                                    //Recupera los comprobantes para integrar en la exportacion 

                                    if (string.IsNullOrEmpty(sqlTableCancelacion))
                                    {
                                        // The first batch starts the query; each later batch is
                                        // appended as a UNION of the same select over its own IN
                                        // list, each ending with a newline.
                                        sqlTableCancelacion = $"select * from {obj_Conf.TablaCancelaciones} WHERE FACT_UUID IN ({ listaUUIDs }) { Environment.NewLine}";
                                    }
                                    else
                                    {
                                        sqlTableCancelacion = sqlTableCancelacion + $"UNION select * from {obj_Conf.TablaCancelaciones} WHERE FACT_UUID IN ({ listaUUIDs }) { Environment.NewLine}";
                                    }


                                    

                                }

                                // The combined query, the copied rows and this entry's connection
                                // details go to one call per configuration; the wait form is
                                // passed along as well.
                                dt_oracle =  obj_gMaestraSAT_BAL_Config.GetCanceladosOracle(obj_Conf.Servidor,
                                                                                                            obj_Conf.Protocolo,
                                                                                                            obj_Conf.Puerto,
                                                                                                            obj_Conf.Service_Name,
                                                                                                            obj_Conf.DataBase,
                                                                                                            obj_Conf.USR,
                                                                                                            obj_Conf.Password,
                                                                                                            sqlTableCancelacion,
                                                                                                            dt_oracle_Aux,
                                                                                                            splashScreenManager1,
                                                                                                            obj_Conf.TablaCancelaciones);

                                // Adds this configuration's result to the table that is displayed
                                // at the end.
                                dt_oracle_Concentrado.Merge(dt_oracle);

                            }
                        }

                        FacturasgridControl.DataSource = dt_oracle_Concentrado;
                        FacturasgridView.BestFitColumns();
                        // FinalizoProceso turns on the highlight in the row and cell style
                        // handlers. It is set only on success, so the rows of a failed run are not
                        // marked as already exported.
                        FinalizoProceso = true;
                        MessageBox.Show("Exportacion Finalizada", "Iniciar", MessageBoxButtons.OK);

                    }
                    catch (Exception ex)
                    {
                        // Restores the form after a failure and shows the message and stack trace.
                        // The finally block repeats the cleanup, and the visibility checks keep
                        // the wait form from being closed twice.
                        if (splashScreenManager1.IsSplashFormVisible == true) splashScreenManager1.CloseWaitForm();
                        bEnableEvents = true;
                        this.Cursor = Cursors.Default;
                        FinalizoProceso = false;
                        MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    finally
                    {
                        if (splashScreenManager1.IsSplashFormVisible == true) splashScreenManager1.CloseWaitForm();
                        bEnableEvents = true;
                        this.Cursor = Cursors.Default;
                    }
                }
            }
            else
            {
                MessageBox.Show("No se encontraron comprobantes cancelados",
                                    "Iniciar", MessageBoxButtons.OK);
            }

        }


        /// <summary>
        /// Highlights a data row after a successful run when its Exportado value is empty or
        /// already holds the exported message.
        /// </summary>
        private void FacturasgridView_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            string mensaje = String.Empty;
            try
            {
                // Reading the value inside a try leaves mensaje empty when the column is missing
                // or its value is null, so such rows count as empty.
                if ((sender as DevExpress.XtraGrid.Views.Grid.GridView).IsDataRow(e.RowHandle))
                {
                    mensaje = FacturasgridView.GetRowCellValue(e.RowHandle, FacturasgridView.Columns["Exportado"]).ToString();
                }
            }
            catch
            {
                ;
            }



            // Group rows and other non-data rows are never coloured.
            if ((sender as DevExpress.XtraGrid.Views.Grid.GridView).IsDataRow(e.RowHandle))
            {
                if ((string.IsNullOrEmpty(mensaje) || mensaje == "Ya ha sido Exportado Anteriormente.") && FinalizoProceso == true)
                {
                    e.Appearance.BackColor = Color.FromArgb(131, 224, 253);
                }
            }


        }

        /// <summary>
        /// For the Exportado cell only: after a successful run an empty value is replaced with the
        /// exported message and the cell is coloured. The row handler then matches that text and
        /// highlights the whole row.
        /// </summary>
        private void FacturasgridView_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            string mensaje = string.Empty;
            DevExpress.XtraGrid.Views.Grid.GridView View = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            if (e.Column.FieldName == "Exportado")
            {
                mensaje = FacturasgridView.GetRowCellValue(e.RowHandle, View.Columns["Exportado"]).ToString();
                if (string.IsNullOrEmpty(mensaje) && FinalizoProceso == true)
                {
                    FacturasgridView.SetRowCellValue(e.RowHandle, View.Columns["Exportado"], "Ya ha sido Exportado Anteriormente.");
                    e.Appearance.BackColor = Color.FromArgb(131, 224, 253);
                }
            }
        }


        /// <summary>
        /// Abre el comprobador del SAT por Proveedor
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barButtonItemVerificar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Opens a separate form modally with both flags set to false; this form waits until it
            // is closed.
            AuditaNET.Forms.SATProcess.xANC240010 xANC240010 = new SATProcess.xANC240010();
            xANC240010.TestMode = false;
            xANC240010.SearchCancelledInProcess = false;
            xANC240010.ShowDialog();
        }
    }
}
