/*
 * Imports tax-portal comprobantes into the local master table and drives the WebBrowser login and
 * connection-recovery steps around the download. All state lives in static members, so a caller
 * must set splashScreenManager1, timer1, timer2, TablaResultados, generalConfig, CompanyInfo, RFC,
 * FielInfo, SATBrowser and frm500 before calling the methods that read them. For login,
 * DowloadCerAndKey writes the certificate and key files and sets rutaCer and rutaKey, which
 * authenticate then types into the login page's inputs. The import method reads each XML in a
 * folder, matches it to a TablaResultados row by UUID, saves it, and fills the six CLS_BookDataset
 * fields that the importX methods later show in dialogs. SATBrowser_Navigating and timer1_Tick
 * together block navigation while offline and retry a bounded number of times.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AuditaNET.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraSplashScreen;

using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.Exceptions;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.ProgramSetup;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.ProgramSetup;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
using LORVAVEX.MINETRA.WinForms;
using LORVAVEX.MINETRA.WinForms.Common;
using LORVAVEX.MINETRA.WinForms.Common.Exceptions;
using LORVAVEX.PROCNASA.BusinessLayer;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.DataAccess.SQLServer;
using LORVAVEX.PROCNASA.GLOBAL;

namespace AuditaNET.Classes
{
    internal class CLS_ImportSAT
    {
        /// <summary>
        /// Rebuilt by import with a filter that is never true, so each starts without existing rows
        /// and only gets rows from FillAdditionalBooks. Clients and suppliers both use the
        /// "eClient" book. Each one is shown by its matching importX method.
        /// </summary>
        public static CLS_BookDataset ClientsDataset;
        public static CLS_BookDataset SuppliersDataset;
        public static CLS_BookDataset TrabajadorDataset;
        public static CLS_BookDataset ProductDataset;
        public static CLS_BookDataset SupplierProductDataset;
        public static CLS_BookDataset TrabajadorProductDataset;

        /// <summary>
        /// In authenticate, true selects the branch where EsDirectoParam and PrimerIntento can hold
        /// back the first login step. False selects the branch that ignores both.
        /// </summary>
        public static bool ProcesoXFechas { get; set; }
        public static DateTime FechaInicialParam { get; set; }
        public static DateTime FechaFinalParam { get; set; }

        public static bool EmitidosParam { get; set; }
        public static bool RecibidosParam { get; set; }

        public static string PassParam { get; set; }
        public static bool EsAutoParam { get; set; }

        /// <summary>
        /// Set here but never read by the code in this class.
        /// </summary>
        public static bool DiasAntesParam { get; set; }

        public static bool EsDirectoParam { get; set; }

        public static bool DescargoEmitidos { get; set; }
        public static bool PrimerIntento { get; set; }

        /// <summary>
        /// estaEnPaginaFIEL tells authenticate whether the certificate login form is loaded.
        /// Together with numInicioSesion it decides whether to fill the form or to navigate away.
        /// </summary>
        public static bool estaEnPaginaFIEL { get; set; }

        /// <summary>
        /// Raised from 0 to 1 when authenticate fills the login form. Later calls on that page
        /// navigate to the portal instead of refilling. No code in this class sets it back to zero.
        /// </summary>
        public static int numInicioSesion { get; set; }

        /// <summary>
        /// When true, authenticate leaves the wait form's caption and description as they are.
        /// </summary>
        public static bool downloadFlag = false;

        /// <summary>
        /// Set after authenticate clicks the "buttonFiel" element. It is only set here, never
        /// cleared.
        /// </summary>
        public static bool clicAFiel { get; set; }

        /// <summary>
        /// Set by timer1_Tick once reconnection attempts run out. While it is true, every later
        /// tick does nothing. Nothing here resets it.
        /// </summary>
        public static bool seDebioDetener { get; set; }
        public static int contIntentosDescarga { get; set; }
        public static bool seTerminoPorFallaDeInternet { get; set; }
        /// <summary>
        /// timer2_Tick sets falloBusqueda to true. No code in this class resets it.
        /// </summary>
        public static bool falloBusqueda { get; set; }
        public static bool falloBusquedaBandera { get; set; }

        /// <summary>
        /// Full path under StartupPath\Temp\ written by DowloadCerAndKey. authenticate copies it
        /// into the form's "certificate" input.
        /// </summary>
        public static string rutaCer { get; set; }

        /// <summary>
        /// Key-file counterpart of rutaCer. authenticate puts it into the "privateKey" input.
        /// </summary>
        public static string rutaKey { get; set; }

        /// <summary>
        /// FaltantesSAT is walked only by the parameterless importFaltantes, and ErroresSAT is
        /// shown only by showErrors.
        /// </summary>
        public static DataTable FaltantesSAT { get; set; }
        public static DataTable ErroresSAT { get; set; }
        /// <summary>
        /// Per-UUID result grid. import and importFaltantes(rows) add the "Importado" and
        /// "Resultado" columns the first time they need them, and timer1_Tick checks for those
        /// columns to decide whether anything was processed.
        /// </summary>
        public static DataTable TablaResultados { get; set; }

        /// <summary>
        /// Compared with the emitter RFC in importFaltantes(rows) to pick Origen, and shown as the
        /// user in the login wait form.
        /// </summary>
        public static string RFC { get; set; }

        /// <summary>
        /// Counts blocked navigations and failed reconnection ticks. It returns to zero as soon as
        /// a connectivity check succeeds.
        /// </summary>
        public static int contIntentoConexion { get; set; }

        /// <summary>
        /// frm500's message-bar caption saved when a navigation is blocked. timer1_Tick restores it
        /// after reconnecting.
        /// </summary>
        public static string msjDeTrabajo { get; set; }

        /// <summary>
        /// Used only in the caption of import's wait form.
        /// </summary>
        public static string FechaDeDescarga { get; set; }

        public static string tipoComprobante { get; set; }

        /// <summary>
        /// Last address SATBrowser tried to open. It is recorded before the offline check, so
        /// timer1_Tick can retry exactly that navigation.
        /// </summary>
        public static Uri urlActual { get; set; }
        public static WebBrowser SATBrowser { get; set; }

        /// <summary>
        /// Wait form shared by the long steps. Each shows it only if hidden and most close it in
        /// finally, so whichever method finishes first closes it. terminateSesion leaves it open.
        /// </summary>
        public static SplashScreenManager splashScreenManager1 { get; set; }

        /// <summary>
        /// timer1 is enabled by SATBrowser_Navigating while offline and stopped by timer1_Tick or
        /// import. import also stops timer2.
        /// </summary>
        public static Timer timer1 { get; set; }
        public static Timer timer2 { get; set; }

        public static GridCheckMarksSelection TempGridCheckMarkSelection { get; set; }

        /// <summary>
        /// Its program message bar shows reconnection progress and the restored working message.
        /// </summary>
        public static eBookGeneralRibbonForm frm500 { get; set; }

        /// <summary>
        /// Supplies the Id used to fetch the stored certificate and key attachments, and the RFC
        /// and private-key password typed into the login form.
        /// </summary>
        public static CLS_FielTemporalInfo FielInfo { get; set; }

        /// <summary>
        /// TipoFecha chooses the document date in importFaltantes(rows). The whole object is also
        /// passed to GetgMaestraInfoFromData during import.
        /// </summary>
        public static CLS_GeneralConfig_Info generalConfig { get; set; }

        public static CLS_CompaniaInfo CompanyInfo { get; set; }


        /// <summary>
        /// Each flag is passed unchanged to the dialog constructor by the matching importX method.
        /// </summary>
        public static bool ImportClient { get; set; }
        public static bool ImportSupplier { get; set; }
        public static bool ImportTrabajador { get; set; }
        public static bool ImportProduct { get; set; }
        public static bool ImportSupplierProduct { get; set; }
        public static bool ImportTrabajadorProduct { get; set; }


        /// <summary>
        /// Shows the client header table in an xANC180010 dialog. Nothing is shown when import has
        /// not built the dataset yet or it has no rows. Any exception, including one raised inside
        /// the dialog, is shown in a message box instead of being rethrown.
        /// </summary>
        public static void importClients()
        {
            try
            {
                if (ClientsDataset != null && ClientsDataset.HeaderTable.Rows.Count > 0)
                {
                    using (xANC180010 frm = new xANC180010(ClientsDataset.HeaderTable, ImportClient))
                    {
                        frm.Text = "Clientes";
                        frm.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Same pattern as importClients, for SuppliersDataset and ImportSupplier.
        /// </summary>
        public static void importSuppliers()
        {
            try
            {
                if (SuppliersDataset != null && SuppliersDataset.HeaderTable.Rows.Count > 0)
                {
                    using (xANC180010 frm = new xANC180010(SuppliersDataset.HeaderTable, ImportSupplier))
                    {
                        frm.Text = "Proveedores";
                        frm.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Same pattern as importClients, for TrabajadorDataset and ImportTrabajador.
        /// </summary>
        public static void importWorkers()
        {
            try
            {
                if (TrabajadorDataset != null && TrabajadorDataset.HeaderTable.Rows.Count > 0)
                {
                    using (xANC180010 frm = new xANC180010(TrabajadorDataset.HeaderTable, ImportTrabajador))
                    {
                        frm.Text = "Trabajadores";
                        frm.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Same pattern as importClients, but the product header table goes to an xANC190010
        /// dialog.
        /// </summary>
        public static void importProducts()
        {
            try
            {
                if (ProductDataset != null && ProductDataset.HeaderTable.Rows.Count > 0)
                {
                    using (xANC190010 frm = new xANC190010(ProductDataset.HeaderTable, ImportProduct))
                    {
                        frm.Text = "Productos";
                        frm.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Same pattern as importProducts, for SupplierProductDataset and ImportSupplierProduct.
        /// </summary>
        public static void importSupplierProducts()
        {
            try
            {
                if (SupplierProductDataset != null && SupplierProductDataset.HeaderTable.Rows.Count > 0)
                {
                    using (xANC190010 frm = new xANC190010(SupplierProductDataset.HeaderTable, ImportSupplierProduct))
                    {
                        frm.Text = "Productos Proveedores";
                        frm.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Same pattern as importProducts, for TrabajadorProductDataset and
        /// ImportTrabajadorProduct.
        /// </summary>
        public static void importWorkerProducts()
        {
            try
            {
                if (TrabajadorProductDataset != null && TrabajadorProductDataset.HeaderTable.Rows.Count > 0)
                {
                    using (xANC190010 frm = new xANC190010(TrabajadorProductDataset.HeaderTable, ImportTrabajadorProduct))
                    {
                        frm.Text = "Productos Trabajador";
                        frm.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }


        /// <summary>
        /// For each given row, if the master table already holds that UUID it only sets Cancelado.
        /// Otherwise it builds a new master record from the row's columns and files it under the
        /// unclassified grouping. Either way the matching TablaResultados row is flagged. The first
        /// exception ends the loop, so later rows are left unprocessed.
        /// </summary>
        public static void importFaltantes(DataRow[] rows)
        {
            try
            {
                DateTime FechaDoc;
                if (!splashScreenManager1.IsSplashFormVisible)
                    splashScreenManager1.ShowWaitForm();
                splashScreenManager1.SetWaitFormCaption("Verificando Cancelados.");
                splashScreenManager1.SetWaitFormDescription("");

                CLS_gMaestraSAT_BAL maestraBAL = new CLS_gMaestraSAT_BAL();
                
                foreach (DataRow dr in rows)
                {
                    // Single quotes in the UUID are doubled so the Select filter stays valid, e.g.
                    // O'1 becomes 'O''1'. drResult[0] below is the result row for this UUID.
                    DataRow[] drResult = TablaResultados.Select(string.Format("UUID = '{0}'", dr["UUID"].ToString().Replace("'", "''")), "", DataViewRowState.CurrentRows);
                    // Existing records keep all other fields. Only Importado is set here, with no
                    // Resultado, unlike the new-record branch.
                    if (maestraBAL.ExistComprobante(dr["UUID"].ToString()))
                    {
                        var maestra = maestraBAL.GetEntityObjectsByUUID(dr["UUID"].ToString(), new CLS_gMaestraSATFieldNames());
                        maestra.Cancelado = true;
                        maestraBAL.Save(maestra, null, null);
                        if(!TablaResultados.Columns.Contains("Importado"))
                            TablaResultados.Columns.Add("Importado", typeof(bool));
                        drResult[0]["Importado"] = true;
                    }
                    else
                    {
                        // New record: every column read below must exist in the given rows, or the
                        // indexer throws and the outer catch ends the loop.
                        CLS_AgrupacionesBAL agrupacionesBAL = new CLS_AgrupacionesBAL();
                        CLS_gMaestraInfo gMaestraInfo = new CLS_gMaestraInfo();
                        gMaestraInfo.uuid = dr["UUID"].ToString();
                        gMaestraInfo.RFCEmisor = dr["RFC Emisor"].ToString();
                        gMaestraInfo.RFCReceptor = dr["RFC Receptor"].ToString();
                        gMaestraInfo.RazonSocialEmisor = dr["Razón Social Emisor"].ToString();
                        gMaestraInfo.RazonSocialReceptor = dr["Razón Social Receptor"].ToString();
                        gMaestraInfo.FechaFacturacion = Convert.ToDateTime(dr["Fecha de Emisión"]);
                        gMaestraInfo.FechaTimbrado = Convert.ToDateTime(dr["Fecha de Timbrado"]);

                        // A TipoFecha of "Fecha de Timbrado" or an empty value picks the stamping
                        // date, and any other value picks the emission date. Example: emission in
                        // month 12 and stamping in month 1 of the next year, with empty TipoFecha,
                        // gives Mes "Enero" and the later year.
                        FechaDoc = generalConfig.TipoFecha == "Fecha de Timbrado"
                            ? gMaestraInfo.FechaTimbrado
                            : String.IsNullOrEmpty(generalConfig.TipoFecha)
                                ? gMaestraInfo.FechaTimbrado
                                : gMaestraInfo.FechaFacturacion;
                        // Currency text is stripped of "$" and thousands commas before parsing
                        // with the current culture, e.g. "$1,234.50" becomes 1234.50.
                        gMaestraInfo.Total = Convert.ToDouble(dr["Total"].ToString().Replace("$", "").Replace(",", ""));
                        gMaestraInfo.TipoComprobante = dr["Tipo Comprobante"].ToString().ToUpper();
                        // Cancelado is true only when Estado, upper-cased, equals "CANCELADO". Any
                        // other state counts as active.
                        gMaestraInfo.Cancelado = dr["Estado"].ToString().ToUpper() == "CANCELADO";
                        // No XML content is stored for these rows, so the field is set to a single
                        // space.
                        gMaestraInfo.XML = " ";
                        gMaestraInfo.Mes = getMonthName(FechaDoc.Month);
                        gMaestraInfo.Año = FechaDoc.Year;
                        // Only RFC is upper-cased here; the emitter RFC is compared as it came in
                        // the row.
                        gMaestraInfo.Origen = gMaestraInfo.RFCEmisor == RFC.ToUpper() ? "Clientes" : "Proveedores";
                        // The grouping is the unclassified one for this Origen and comprobante
                        // type.
                        gMaestraInfo.AgrupacionId = agrupacionesBAL.GetAgrupacionSinClasificar(gMaestraInfo.Origen, gMaestraInfo.TipoComprobante).Id;
                        maestraBAL.Save(gMaestraInfo, null, null);
                        if (!TablaResultados.Columns.Contains("Importado"))
                            TablaResultados.Columns.Add("Importado", typeof(bool));
                        if (!TablaResultados.Columns.Contains("Resultado"))
                            TablaResultados.Columns.Add("Resultado", typeof(string));
                        drResult[0]["Importado"] = true;
                        drResult[0]["Resultado"] = "OK";
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                if (splashScreenManager1.IsSplashFormVisible)
                    splashScreenManager1.CloseWaitForm();
            }
        }

        /// <summary>
        /// Same cancel-or-create loop over FaltantesSAT, but new records get no Mes, Año, Origen,
        /// AgrupacionId or XML, and no TablaResultados row is updated.
        /// </summary>
        private void importFaltantes()
        {
            try
            {
                if (!splashScreenManager1.IsSplashFormVisible)
                    splashScreenManager1.ShowWaitForm();
                splashScreenManager1.SetWaitFormCaption("Verificando Cancelados.");
                splashScreenManager1.SetWaitFormDescription("");

                if (FaltantesSAT != null && FaltantesSAT.Rows.Count > 0)
                {
                    CLS_gMaestraSAT_BAL maestraBAL = new CLS_gMaestraSAT_BAL();
                    foreach (DataRow dr in FaltantesSAT.Rows)
                    {
                        if (maestraBAL.ExistComprobante(dr["UUID"].ToString()))
                        {
                            var maestra = maestraBAL.GetEntityObjectsByUUID(dr["UUID"].ToString(), new CLS_gMaestraSATFieldNames());
                            maestra.Cancelado = true;
                            maestraBAL.Save(maestra, null, null);
                        }
                        else
                        {
                            CLS_gMaestraInfo gMaestraInfo = new CLS_gMaestraInfo();
                            gMaestraInfo.uuid = dr["UUID"].ToString();
                            gMaestraInfo.RFCEmisor = dr["RFC Emisor"].ToString();
                            gMaestraInfo.RFCReceptor = dr["RFC Receptor"].ToString();
                            gMaestraInfo.RazonSocialEmisor = dr["Razón Social Emisor"].ToString();
                            gMaestraInfo.RazonSocialReceptor = dr["Razón Social Receptor"].ToString();
                            gMaestraInfo.FechaFacturacion = Convert.ToDateTime(dr["Fecha de Emisión"]);
                            gMaestraInfo.FechaTimbrado = Convert.ToDateTime(dr["Fecha de Timbrado"]);
                            gMaestraInfo.Total = Convert.ToDouble(dr["Total"].ToString().Replace("$", "").Replace(",", ""));
                            gMaestraInfo.TipoComprobante = dr["Tipo Comprobante"].ToString().ToUpper();
                            gMaestraInfo.Cancelado = dr["Estado"].ToString().ToUpper() == "CANCELADO";
                            maestraBAL.Save(gMaestraInfo, null, null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                if (splashScreenManager1.IsSplashFormVisible)
                    splashScreenManager1.CloseWaitForm();
            }
        }

        /// <summary>
        /// Imports every XML in folder and marks each file's TablaResultados row. totalComprobantes
        /// returns how many files finished with a matching row. An empty folder argument throws.
        /// Otherwise the folder's files are deleted afterwards whatever the outcome.
        /// </summary>
        public static void import(string folder, out int totalComprobantes)
        {
            // Timers are stopped first because Application.DoEvents in the loop pumps messages,
            // and a reconnection tick could otherwise navigate the browser mid-import.
            timer1.Stop();
            timer1.Enabled = false;
            timer2.Stop();
            timer2.Enabled = false;
            totalComprobantes = 0;
            if (!string.IsNullOrEmpty(folder))
            {
                try
                {
                    CLS_MAESTRA _MAESTRA = new CLS_MAESTRA();
                    string TableName = _MAESTRA.GetHeaderTableName("gComprobanteSATENC");

                    if (!splashScreenManager1.IsSplashFormVisible)
                        splashScreenManager1.ShowWaitForm();
                    splashScreenManager1.SetWaitFormCaption(string.Format("Importando {0}...", FechaDeDescarga));
                    splashScreenManager1.SetWaitFormDescription("");
                    int cont = 1;
                    CLS_Bitacora_BAL bitacora = new CLS_Bitacora_BAL();
                    CLS_BitacoraInfo bitacoraInfo = new CLS_BitacoraInfo();
                    DirectoryInfo dirOrigen = new DirectoryInfo(folder);
                    CLS_gMaestraSAT_BAL maestraBAL = new CLS_gMaestraSAT_BAL();
                    CLS_gComproanteSAT_BAL comprobanteBAL = new CLS_gComproanteSAT_BAL();
                    // The "1 > 2" filter is never true, so each dataset starts with no existing
                    // rows. The datasets are recreated on every call, so results from a previous
                    // import are dropped.
                    ClientsDataset = new CLS_BookDataset("eClient", "1 > 2", null, maestraBAL.ConnectionString);
                    SuppliersDataset = new CLS_BookDataset("eClient", "1 > 2", null, maestraBAL.ConnectionString);
                    TrabajadorDataset = new CLS_BookDataset("eTrabajador", "1 > 2", null, maestraBAL.ConnectionString);
                    ProductDataset = new CLS_BookDataset("eProduct", "1 > 2", null, maestraBAL.ConnectionString);
                    SupplierProductDataset = new CLS_BookDataset("eProductSupplier", "1 > 2", null, maestraBAL.ConnectionString);
                    TrabajadorProductDataset = new CLS_BookDataset("eProductTrabajador", "1 > 2", null, maestraBAL.ConnectionString);
                   
                    // Only top-level *.xml files are imported, but the finally block deletes every
                    // file in the folder.
                    FileInfo[] fi = dirOrigen.GetFiles("*.xml");
                    if (!TablaResultados.Columns.Contains("Importado"))
                        TablaResultados.Columns.Add("Importado", typeof(bool));
                    if (!TablaResultados.Columns.Contains("Resultado"))
                        TablaResultados.Columns.Add("Resultado", typeof(string));

                    foreach (var fileInfo in fi)
                    {
                        // The UUID is the file name up to its first dot, e.g. "ABC.xml" gives
                        // "ABC". When no row matches, drResult is empty and reading drResult[0]
                        // below throws, so the inner catch logs that file to the log table only.
                        DataRow[] drResult = TablaResultados.Select(string.Format("UUID = '{0}'", fileInfo.Name.Substring(0, fileInfo.Name.IndexOf('.')).Replace("'", "''")), "", DataViewRowState.CurrentRows);
                        try
                        {
                            bitacoraInfo = new CLS_BitacoraInfo();
                            bitacoraInfo.FileName = fileInfo.Name;
                            bitacoraInfo.FullFileName = fileInfo.FullName;
                            // Shows progress as "n de m", e.g. " 3 de 10 comprobantes".
                            splashScreenManager1.SetWaitFormDescription(string.Format(" {0} de {1} comprobantes", cont, fi.Length));
                            // Lets the wait form repaint between files.
                            Application.DoEvents();
                            
                            CLS_gMaestraInfo maestraInfo = new CLS_gMaestraInfo();
                            // The master info is built from the result row. ImportComprobante then
                            // takes it and the log entry by ref and may replace either one before
                            // the fields below are set.
                            maestraInfo = CLS_SATBot.GetgMaestraInfoFromData(maestraInfo, drResult[0], generalConfig, CompanyInfo);

                            maestraBAL.ImportComprobante(ref maestraInfo, ref bitacoraInfo, CompanyInfo,fileInfo,drResult[0]);

                            CLS_AdditionalComponentsBAL additionalBAL = new CLS_AdditionalComponentsBAL();
                            
                            // A failure while filling the additional books does not fail the file.
                            // Its message is appended to Resultado and the import continues.
                            try
                            {
                                additionalBAL.FillAdditionalBooks(maestraInfo.Origen, fileInfo.FullName, ref ClientsDataset, ref SuppliersDataset, ref TrabajadorDataset, 
                                                                  ref ProductDataset, ref SupplierProductDataset, ref TrabajadorProductDataset);
                            }
                            catch (Exception ex)
                            {                
                                if(drResult != null && drResult.Length > 0)
                                    drResult[0]["Resultado"] = string.Format("{0} - {1}", drResult[0]["Resultado"], ex.Message);
                            }

                            bitacoraInfo.FechaImportacion = DateTime.Now;
                            bitacoraInfo.XML = maestraInfo != null && !string.IsNullOrEmpty(maestraInfo.XML) ? maestraInfo.XML : "";
                            bitacoraInfo.Origen = string.IsNullOrEmpty(maestraInfo.Origen) ? "Desconocido" : maestraInfo.Origen;
                            bitacoraInfo.FechaDeEvento = DateTime.Now;
                            bitacoraInfo.Usuario = gUsuario.Login;
                            bitacoraInfo.Evento = "Importación";

                            // cont only advances for files that got this far, so after a failed
                            // file the "n de m" counter lags behind.
                            cont++;
                            if (bitacoraInfo != null)
                                bitacora.Save(bitacoraInfo);

                            if (drResult != null && drResult.Length > 0)
                            {
                                drResult[0]["Importado"] = true;
                                // Resultado accumulates text. Example: an empty prior value and a
                                // book error "X" give " - X", then " - X - OK".
                                drResult[0]["Resultado"] =  string.Format("{0} - {1}", drResult[0]["Resultado"], "OK");
                                totalComprobantes += 1;
                            }
                        }
                        catch (Exception ex)
                        {
                            // On failure the row is marked not imported, Resultado is replaced by
                            // the message, and the log entry is saved with that message.
                            if (drResult != null && drResult.Length > 0)
                            {
                                drResult[0]["Importado"] = false;
                                drResult[0]["Resultado"] = ex.Message;
                            }
                            if (bitacoraInfo != null)
                            {
                                bitacoraInfo.Message = ex.Message;
                                bitacoraInfo.FechaImportacion = DateTime.Now;
                                bitacoraInfo.FechaDeEvento = DateTime.Now;
                                bitacora.Save(bitacoraInfo);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors outside the per-file loop, such as a missing directory, end the
                    // import and are shown rather than thrown.
                    MessageBox.Show(ex.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                finally
                {
                    if (splashScreenManager1.IsSplashFormVisible)
                        splashScreenManager1.CloseWaitForm();
                    // Every file of the imported folder is deleted even when the import failed, so
                    // the same XML is never imported twice.
                    Array.ForEach(System.IO.Directory.GetFiles(folder), System.IO.File.Delete);
                }
            }
            else
            {
                // Reached only for a null or empty folder. No files are deleted in this case.
                throw new Exception("No se pudo encontrar el directorio de origen");
            }

        }

        /// <summary>
        /// Returns the Spanish name for months 1 to 12, e.g. 3 gives "Marzo". Any other number
        /// returns an empty string.
        /// </summary>
        public static string getMonthName(int month)
        {
            switch (month)
            {
                case 1:
                    return "Enero";
                case 2:
                    return "Febrero";
                case 3:
                    return "Marzo";
                case 4:
                    return "Abril";
                case 5:
                    return "Mayo";
                case 6:
                    return "Junio";
                case 7:
                    return "Julio";
                case 8:
                    return "Agosto";
                case 9:
                    return "Septiembre";
                case 10:
                    return "Octubre";
                case 11:
                    return "Noviembre";
                case 12:
                    return "Diciembre";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Performs one login step per call, chosen by the flags. Off the certificate page it
        /// clicks the "buttonFiel" element. On that page it fills the form and submits the first
        /// time, and navigates to the portal's start page on later calls. Exceptions are rethrown
        /// with an "Authenticate:" prefix, and the wait form is closed in finally.
        /// </summary>
        public static void authenticate()
        {
            try
            {
                if (ProcesoXFechas)
                {
                    // When EsDirectoParam and PrimerIntento are both true, this call only clears
                    // PrimerIntento, so the login steps start on the next call.
                    if (!(EsDirectoParam) || ((!PrimerIntento) && EsDirectoParam))
                    {
                        if (estaEnPaginaFIEL)
                        {
                            if (numInicioSesion == 0)
                            {
                                numInicioSesion++;
                                // Inputs are matched by their name attribute. Only certificate,
                                // privateKey, userID and privateKeyPassword are filled; all others
                                // are left untouched.
                                HtmlElementCollection inputsFiel = SATBrowser.Document.GetElementsByTagName("input");
                                foreach (HtmlElement autElem in inputsFiel)
                                {
                                    switch (autElem.Name)
                                    {
                                        case "certificate":
                                            autElem.InnerText = rutaCer;
                                            break;
                                        case "privateKey":
                                            autElem.InnerText = rutaKey;
                                            break;
                                        case "userID":
                                            autElem.InnerText = FielInfo.RFC;
                                            break;
                                        case "privateKeyPassword":
                                            autElem.InnerText = FielInfo.ClavePrivada;
                                            break;
                                    }
                                }

                                if (!splashScreenManager1.IsSplashFormVisible)
                                    splashScreenManager1.ShowWaitForm();
                                if (!downloadFlag)
                                {
                                    splashScreenManager1.SetWaitFormCaption("Iniciando sesión");
                                    splashScreenManager1.SetWaitFormDescription(string.Format("Usuario: {0}", RFC));
                                }
                                try
                                {
                                    // If the page has no "submit" element, GetElementById returns
                                    // null and InvokeMember throws, so the catch navigates to the
                                    // portal's start page instead.
                                    SATBrowser.Document.GetElementById("submit").InvokeMember("Click");
                                }
                                catch
                                {
                                    SATBrowser.Navigate("https://portalcfdi.facturaelectronica.sat.gob.mx/");
                                }
                            }
                            else
                            {
                                // Second visit to the certificate page: the form is not refilled
                                // and the browser returns to the portal's start page.
                                if (!splashScreenManager1.IsSplashFormVisible)
                                    splashScreenManager1.ShowWaitForm();
                                if (!downloadFlag)
                                {
                                    splashScreenManager1.SetWaitFormCaption("Iniciando sesión");
                                    splashScreenManager1.SetWaitFormDescription(string.Format("Usuario: {0}", RFC));
                                }
                                SATBrowser.Navigate("https://portalcfdi.facturaelectronica.sat.gob.mx/");
                            }
                        }
                        else
                        {
                            try
                            {
                                // In this branch a missing button is ignored silently, whereas the
                                // branch at the end of this method navigates to the portal
                                // instead. In direct mode, a successful click is followed by
                                // navigating straight to the certificate login page.
                                SATBrowser.Document.GetElementById("buttonFiel").InvokeMember("Click");
                                clicAFiel = true;
                                if (EsDirectoParam)
                                {
                                    SATBrowser.Navigate(
                                        "https://cfdiau.sat.gob.mx/nidp/app/login?id=SATx509Custom&sid=0&option=credential&sid=0");
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    else
                    {
                        PrimerIntento = false;
                    }
                }
                else
                {
                    // Same page handling as the branch above, but with no PrimerIntento gate and
                    // no direct-mode navigation.
                    if (estaEnPaginaFIEL)
                    {
                        if (numInicioSesion == 0)
                        {
                            numInicioSesion++;
                            HtmlElementCollection inputsFiel = SATBrowser.Document.GetElementsByTagName("input");

                            foreach (HtmlElement autElem in inputsFiel)
                            {
                                switch (autElem.Name)
                                {
                                    case "certificate":
                                        autElem.InnerText = rutaCer;
                                        break;
                                    case "privateKey":
                                        autElem.InnerText = rutaKey;
                                        break;
                                    case "userID":
                                        autElem.InnerText = FielInfo.RFC;
                                        break;
                                    case "privateKeyPassword":
                                        autElem.InnerText = FielInfo.ClavePrivada;
                                        break;
                                }
                            }

                            if (!splashScreenManager1.IsSplashFormVisible)
                                splashScreenManager1.ShowWaitForm();
                            if (!downloadFlag)
                            {
                                splashScreenManager1.SetWaitFormCaption("Iniciando sesión");
                                splashScreenManager1.SetWaitFormDescription(string.Format("Usuario: {0}", RFC));
                            }
                            try
                            {
                                SATBrowser.Document.GetElementById("submit").InvokeMember("Click");
                            }
                            catch
                            {
                                SATBrowser.Navigate("https://portalcfdi.facturaelectronica.sat.gob.mx/");
                            }
                            
                        }
                        else
                        {
                            if (!splashScreenManager1.IsSplashFormVisible)
                                splashScreenManager1.ShowWaitForm();
                            if (!downloadFlag)
                            {
                                splashScreenManager1.SetWaitFormCaption("Iniciando sesión");
                                splashScreenManager1.SetWaitFormDescription(string.Format("Usuario: {0}", RFC));
                            }
                            SATBrowser.Navigate("https://portalcfdi.facturaelectronica.sat.gob.mx/");
                        }
                    }
                    else
                    {
                        try
                        {
                            SATBrowser.Document.GetElementById("buttonFiel").InvokeMember("Click");
                            clicAFiel = true;
                        }
                        catch
                        {
                            SATBrowser.Navigate("https://portalcfdi.facturaelectronica.sat.gob.mx/");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("Authenticate: {0}", e.Message));
            }
            finally
            {
                 if (splashScreenManager1.IsSplashFormVisible)
                    splashScreenManager1.CloseWaitForm();
            }
        }

        /// <summary>
        /// Shows TablaResultados, including any Importado and Resultado columns added so far, in a
        /// modal xANR120010 dialog.
        /// </summary>
        public static void ShowResults()
        {
            using (xANR120010 frm = new xANR120010 { Text = "RESUMEN DE LA DESCARGA" })
            {

                frm.setDatasource(TablaResultados);
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// Asks before showing ErroresSAT, giving the row count in the question. Does nothing when
        /// the table is null or empty.
        /// </summary>
        public static void showErrors()
        {
            if (ErroresSAT != null && ErroresSAT.Rows.Count > 0)
            {
                if (MessageBox.Show(string.Format("No se han podido descargar {0} comprobantes. Desea visualizarlos?", ErroresSAT.Rows.Count), "Información", 
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                {
                    using (xANR120010 frm = new xANR120010())
                    {
                        frm.setDatasource(ErroresSAT);
                        frm.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// Writes the certificate and key attachments of FielInfo's record in the
        /// "Aud_FielTemporal" book to StartupPath\Temp\ and sets rutaCer and rutaKey. Any exception
        /// returns false, which can leave rutaCer set while the key file was never written.
        /// </summary>
        public static bool DowloadCerAndKey()
        {
            try
            {
                if (!System.IO.Directory.Exists(Application.StartupPath + "\\Temp\\"))
                    System.IO.Directory.CreateDirectory(Application.StartupPath + "\\Temp\\");
                var path = Application.StartupPath + "\\Temp\\";

                CLS_Book _book = new CLS_Book();
                CLS_BookInfo newBook = new CLS_BookInfo();
                newBook = _book.GetBook("Aud_FielTemporal");
                CLS_FileFieldAttachmentBAL _FFA = new CLS_FileFieldAttachmentBAL();

                // Both files are looked up by book Id, the "E" argument, FielInfo.Id and a field
                // name ("RutaCertificado" or "RutaKey"), and keep their stored file names.
                string fileNameCer = _FFA.GetFileName(newBook.Id, "E", FielInfo.Id, "RutaCertificado");
                Byte[] dataCer = _FFA.GetFileData(newBook.Id, "E", FielInfo.Id, "RutaCertificado");
                rutaCer = path + fileNameCer;
                CLS_FileAccess.WriteFile(rutaCer, dataCer);

                string fileNameKey = _FFA.GetFileName(newBook.Id, "E", FielInfo.Id, "RutaKey");
                Byte[] dataKey = _FFA.GetFileData(newBook.Id, "E", FielInfo.Id, "RutaKey");
                rutaKey = path + fileNameKey;
                CLS_FileAccess.WriteFile(rutaKey, dataKey);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Opens the portal's logout page. The wait form is left open, and errors are rethrown with
        /// a "TerminateSesion:" prefix.
        /// </summary>
        public static void terminateSesion()
        {
            try
            {

                if (!splashScreenManager1.IsSplashFormVisible)
                    splashScreenManager1.ShowWaitForm();
                splashScreenManager1.SetWaitFormCaption("Conectando con el SAT");
                splashScreenManager1.SetWaitFormDescription("Este proceso pueder tardar algunos minutos...");
                Uri uri =
                    new Uri("https://portalcfdi.facturaelectronica.sat.gob.mx/logout.aspx?salir=y");
                SATBrowser.Navigate(uri);
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("TerminateSesion: {0}", e.Message));
            }
        }

        /// <summary>
        /// Records every target address. Connectivity is checked only once the browser already has
        /// a Url, so the very first navigation is never blocked. While offline, each navigation is
        /// cancelled, the counter rises, timer1 starts and the current status message is saved.
        /// </summary>
        public static void SATBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            urlActual = e.Url;
            if (SATBrowser.Url != null)
            {
                if (!CLS_Internet.isConnectedtoInternet())
                {
                    contIntentoConexion++;
                    e.Cancel = true;
                    timer1.Enabled = true;
                    msjDeTrabajo = frm500.ProgramMessageBarStaticItem.Caption;
                }
                else
                {
                    contIntentoConexion = 0;
                    e.Cancel = false;
                    timer1.Stop();
                    timer1.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Each tick first shows the attempt count. If a check finds the connection it restores the
        /// message, retries urlActual and stops. Otherwise the counter rises. Example: a blocked
        /// navigation sets it to 1, ticks then check at 1 to 10, and the tick that sees 11 gives
        /// up.
        /// </summary>
        public static void timer1_Tick(object sender, EventArgs e)
        {
            if (!seDebioDetener)
            {
                if (contIntentoConexion <= 10)
                {
                    frm500.SetProgramMessage("Falló la Conexión a Internet. Intentando Recuperar Conexión: " + contIntentoConexion + " de 10");
                    if (CLS_Internet.isConnectedtoInternet())
                    {
                        frm500.SetProgramMessage(msjDeTrabajo);
                        SATBrowser.Navigate(urlActual);
                        contIntentoConexion = 0;
                        timer1.Stop();
                        timer1.Enabled = false;
                    }
                    else
                        contIntentoConexion++;
                }
                else
                {
                    seDebioDetener = true;
                    frm500.SetProgramMessage("La conexión a Internet no pudo recuperarse, el proceso se detuvo.");
                    contIntentoConexion = 0;
                    timer1.Stop();
                    timer1.Enabled = false;
                    // The summary is offered only if import already added both result columns,
                    // meaning some import ran.
                    if (TablaResultados.Columns.Contains("Importado") && TablaResultados.Columns.Contains("Resultado"))
                    {
                        MessageBox.Show("La conexión a Internet no pudo recuperarse, el proceso se detuvo. A continuación se mostrará el resumen de la operación.",
                                        "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        ShowResults();
                    }
                    else
                    {
                        MessageBox.Show("La conexión a Internet no pudo recuperarse, el proceso se detuvo. No se realizaron operaciones", 
                                        "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    
                    // The wait form is closed before the final notice, so the notice is not hidden
                    // behind it.
                    if (splashScreenManager1.IsSplashFormVisible)
                        splashScreenManager1.CloseWaitForm();
                    MessageBox.Show("Sesión Terminada Por Falla de conexión a Internet.", "Información",
                                     MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// Each tick only sets falloBusqueda to true; the timer itself is not stopped here.
        /// </summary>
        public static void timer2_Tick(object sender, EventArgs e)
        {
            falloBusqueda = true;
        }
    }

}
