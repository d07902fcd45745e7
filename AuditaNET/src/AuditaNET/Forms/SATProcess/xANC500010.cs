using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using AuditaNET.Classes;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.SATProcess;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.DataLayer.SATProcess;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.SATProcess;
using LORVAVEX.PROCNASA.GLOBAL;
using SAT = AuditaNET.Classes.CLS_SATProcess;

namespace AuditaNET.Forms.SATProcess
{
    /// <summary>
    /// Portal import run of CLS_ImportSAT (frm500 there): Iniciar writes the company's e.firma to disk
    /// and logs in to the SAT portal with it (CLS_ImportSAT.authenticate on each page load); the portal
    /// list of the dates and types is walked by CLS_SATProcess, which stores it in SATProcessCFDI and
    /// starts the XML download (ANBD). When the download ends, each type is imported here
    /// (CLS_ImportSAT.import), its listed CFDIs without XML are recorded (importFaltantes), the summary,
    /// the download errors and the review screens of new clients, suppliers and products are shown,
    /// and the session is closed.
    /// </summary>
    public class xANC500010 : LORVAVEX.MINETRA.WinForms.eBookGeneralRibbonForm
    {
        const string MainPage = "https://portalcfdi.facturaelectronica.sat.gob.mx/";

        LabelControl CompanyLabelControl = new LabelControl { Location = new System.Drawing.Point(10, 10), AutoSize = true };
        CheckEdit InvoicesCheckEdit = new CheckEdit { Location = new System.Drawing.Point(10, 40) };
        CheckEdit ReceivedCheckEdit = new CheckEdit { Location = new System.Drawing.Point(100, 40) };
        DateEdit InitialDateEdit = new DateEdit { Location = new System.Drawing.Point(10, 70), EditValue = DateTime.Today };
        DateEdit FinalDateEdit = new DateEdit { Location = new System.Drawing.Point(200, 70), EditValue = DateTime.Today };
        BarButtonItem StartBarButtonItem = new BarButtonItem { Caption = "Iniciar", RibbonStyle = RibbonItemStyles.Large };
        WebBrowser SATBrowser = new WebBrowser { ScriptErrorsSuppressed = true };
        Timer timer1 = new Timer { Interval = 3000 };
        Timer timer2 = new Timer { Interval = 300000 };
        Timer ResultTimer = new Timer { Interval = 5000 };

        public xANC500010()
        {
            Name = "xANC500010";
            Text = "Importación de comprobantes del portal del SAT";
            ClientSize = new System.Drawing.Size(600, 320);
            InvoicesCheckEdit.Properties.Caption = "Emitidos";
            ReceivedCheckEdit.Properties.Caption = "Recibidos";
            ClientPanel.Controls.AddRange(new Control[] { CompanyLabelControl, InvoicesCheckEdit, ReceivedCheckEdit, InitialDateEdit, FinalDateEdit });
            RibbonPageGroup Group = new RibbonPageGroup { Text = "Proceso" };
            Group.ItemLinks.Add(StartBarButtonItem);
            RibbonPage Page = new RibbonPage { Text = "General" };
            Page.Groups.Add(Group);
            RibbonControl.Items.Add(StartBarButtonItem);
            RibbonControl.Pages.Add(Page);
            StartBarButtonItem.ItemClick += StartBarButtonItem_ItemClick;
            SATBrowser.DocumentCompleted += SATBrowser_DocumentCompleted;
            ResultTimer.Tick += ResultTimer_Tick;
            Load += xANC500010_Load;
        }

        void xANC500010_Load(object sender, EventArgs e)
        {
            try
            {
                FormNameBarStaticItem.Caption = Name;
                SAT.CurrentStep = SAT.SATStep.Quiet;
                CLS_CompaniaInfo compa = new CLS_CompaniaBAL().GetCompaniaInfo();
                if (compa == null)
                {
                    MessageBox.Show("Falta configurar datos de la Empresa", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    Close();
                    return;
                }
                CLS_ImportSAT.generalConfig = SAT.GeneralConfig = new CLS_GeneralConfig_BAL().GetGeneralConfigInfo();
                if (SAT.GeneralConfig.Id <= 0)
                {
                    MessageBox.Show("Falta guardar la configuración general", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    Close();
                    return;
                }
                CompanyLabelControl.Text = string.Format("Datos de la Empresa:   {0} - {1}", compa.Rfc, compa.RazonSocial);
                CLS_ImportSAT.CompanyInfo = compa;
                CLS_ImportSAT.RFC = compa.Rfc;
                CLS_ImportSAT.ImportClient = SAT.GeneralConfig.AutoImmportClient;
                CLS_ImportSAT.ImportSupplier = SAT.GeneralConfig.AutoImmportSupplier;
                CLS_ImportSAT.ImportTrabajador = SAT.GeneralConfig.AutoImmportTrabajador;
                CLS_ImportSAT.ImportProduct = SAT.GeneralConfig.AutoImmportProduct;
                CLS_ImportSAT.ImportSupplierProduct = SAT.GeneralConfig.AutoImportSupplierProduct;
                CLS_ImportSAT.ImportTrabajadorProduct = SAT.GeneralConfig.AutoImportTrabajadorProduct;
                CLS_ImportSAT.frm500 = this;
                CLS_ImportSAT.SATBrowser = SATBrowser;
                CLS_ImportSAT.splashScreenManager1 = new SplashScreenManager(this, typeof(global::AuditaNETDorvitec.WaitForm1), false, false);
                CLS_ImportSAT.timer1 = timer1;
                CLS_ImportSAT.timer2 = timer2;
                SATBrowser.Navigating += CLS_ImportSAT.SATBrowser_Navigating;
                timer1.Tick += CLS_ImportSAT.timer1_Tick;
                timer2.Tick += CLS_ImportSAT.timer2_Tick;
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("xANC500010_Load: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Close();
            }
        }

        void StartBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (!InvoicesCheckEdit.Checked && !ReceivedCheckEdit.Checked)
                {
                    MessageBox.Show("Seleccione el tipo de comprobante", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (InitialDateEdit.DateTime > FinalDateEdit.DateTime)
                {
                    MessageBox.Show("La fecha inicial no puede ser mayor a la fecha final", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                CLS_ImportSAT.FielInfo = new CLS_FielTemporal_BAL().GetFIELInfo();
                if (CLS_ImportSAT.FielInfo == null || !CLS_ImportSAT.DowloadCerAndKey())
                {
                    MessageBox.Show("Falta guardar la e.firma (certificado y llave) de la empresa", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                CLS_ImportSAT.ProcesoXFechas = true;
                CLS_ImportSAT.FechaInicialParam = InitialDateEdit.DateTime;
                CLS_ImportSAT.FechaFinalParam = FinalDateEdit.DateTime;
                CLS_ImportSAT.EmitidosParam = InvoicesCheckEdit.Checked;
                CLS_ImportSAT.RecibidosParam = ReceivedCheckEdit.Checked;
                CLS_ImportSAT.EsDirectoParam = false;
                CLS_ImportSAT.PrimerIntento = true;
                CLS_ImportSAT.numInicioSesion = 0;
                CLS_ImportSAT.contIntentoConexion = 0;
                CLS_ImportSAT.seDebioDetener = false;
                CLS_ImportSAT.falloBusqueda = false;

                SAT.CurrentSettings = new CLS_SATProcess_Info
                {
                    SaveInvoice = InvoicesCheckEdit.Checked, SaveReceived = ReceivedCheckEdit.Checked, InitialDate = InitialDateEdit.DateTime,
                    FinalDate = FinalDateEdit.DateTime.AddDays(1).AddSeconds(-1), StartOn = DateTime.Now, EndOn = DateTime.Now, Complement = string.Empty,
                    ProcessUser = gUsuario.Iniciales, Comments = string.Empty
                };
                SAT.CurrentSettings.Id = CLS_SATProcess_DAL.InsertProcess(SAT.CurrentSettings);
                if (SAT.CurrentSettings.Id == 0)
                {
                    MessageBox.Show("El proceso no puede inciar.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                CLS_ResultSATProcess_BAL.SaveFomSATProcess(SAT.CurrentSettings);
                SAT.VerifySATProcessCFDIColumns();
                // The walk launches the download of what it finds; the import runs here, not in ANBN.
                SAT.SearchCancelled = false;
                SAT.ExpiredNumClickSearch = SAT.ExpiredNumClickSearchReceived = false;
                SAT.CFDITypeSelected = SAT.AllRanks = SAT.MonthsOfReceived = null;
                SAT.DownloadRunning = false;
                SAT.ImportRunning = SAT.ImportReceivedRunning = true;
                if (InvoicesCheckEdit.Checked) SAT.AddCFDIType(SAT.CFDIType.Invoice);
                if (ReceivedCheckEdit.Checked) SAT.AddCFDIType(SAT.CFDIType.Received);

                StartBarButtonItem.Enabled = false;
                SAT.CurrentStep = SAT.SATStep.Login;
                SAT.CurrentLink = MainPage;
                SetProgramMessage("Conectando con el SAT");
                SATBrowser.Navigate(MainPage);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Iniciar: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Login: each load of a login page is one authenticate step, until the portal's search page
        /// loads; then the types are searched one after the other as in xANC210015.
        /// </summary>
        void SATBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                if (SATBrowser.Document == null || SAT.CurrentStep == SAT.SATStep.Quiet)
                    return;
                if (SAT.CurrentStep == SAT.SATStep.OnlyRefresh)
                {
                    CLS_SATProcess_DAL.SetCookieToProcces(SAT.CurrentSettings.Id, XMLSATHandler.getCookie(SATBrowser.Document.Url.ToString()));
                    return;
                }
                if (SAT.CurrentStep == SAT.SATStep.Login)
                {
                    CLS_ImportSAT.estaEnPaginaFIEL = SATBrowser.Url.ToString().StartsWith(CLS_SATThreadControl.SATLinks.FIELPage);
                    if (SATBrowser.Document.GetElementById("ctl00_MainContent_UpnlBusqueda") == null)
                    {
                        CLS_ImportSAT.authenticate();
                        return;
                    }
                    SAT.CurrentStep = SAT.SATStep.GoToSelectCFDIType;
                }
                if (SAT.CurrentStep == SAT.SATStep.GoToSelectCFDIType)
                {
                    if (!SAT.CanFindCFDIType())
                    {
                        Finish();
                        return;
                    }
                    SAT.CurrentCFDIType = SAT.GetNextType();
                    SAT.CurrentLink = MainPage + (SAT.CurrentCFDIType == SAT.CFDIType.Invoice ? "ConsultaEmisor.aspx/" : "ConsultaReceptor.aspx/");
                    SAT.CurrentStep = SAT.SATStep.IntoSelectCFDIType;
                    CLS_ImportSAT.falloBusqueda = false;
                    timer2.Start();
                    SATBrowser.Navigate(SAT.CurrentLink);
                }
                else if (SAT.CurrentStep == SAT.SATStep.IntoSelectCFDIType)
                    Search(SAT.CurrentCFDIType);
            }
            catch (Exception ex)
            {
                SAT.CurrentSettings.Comments = ex.Message;
                MessageBox.Show(string.Format("Error durante la búsqueda, se importará lo encontrado.{1}Error: {0}", ex.Message, "\n"), "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Finish();
            }
        }

        //Rangos de la página de consulta del tipo (CLS_SATProcess); al terminar vuelve al inicio por el siguiente tipo
        void Search(SAT.CFDIType T)
        {
            if (CLS_ImportSAT.falloBusqueda)
                throw new Exception("El SAT no respondió la búsqueda.");
            if (!string.IsNullOrEmpty(SAT.SelectByDate(SATBrowser)))
                return;
            bool Invoice = T == SAT.CFDIType.Invoice;
            if (!(Invoice ? SAT.ExpiredNumClickSearch : SAT.ExpiredNumClickSearchReceived))
            {
                if (Invoice) SAT.SetInitialsRanksInvoice(SAT.CurrentSettings.InitialDate, SAT.CurrentSettings.FinalDate, T);
                else SAT.SetInitialsRanksReceived(SAT.CurrentSettings.InitialDate, SAT.CurrentSettings.FinalDate, T);
            }
            if (Invoice) new SAT().NextRankInvoice(SATBrowser, null);
            else new SAT().NextRankReceived(SATBrowser, null);
            CLS_ImportSAT.falloBusqueda = false;
            timer2.Stop();
            timer2.Start();
            if (!(Invoice ? SAT.ExpiredNumClickSearch : SAT.ExpiredNumClickSearchReceived))
            {
                timer2.Stop();
                SAT.SetCFDITypeAsFinished(T);
                SAT.CurrentStep = SAT.SATStep.GoToSelectCFDIType;
                SAT.CurrentLink = MainPage;
                SATBrowser.Navigate(MainPage);
            }
        }

        void Finish()
        {
            timer2.Stop();
            SAT.CurrentStep = SAT.SATStep.SearchFinished;
            CLS_SATProcess_DAL.SetFinishSearchToProcces(SAT.CurrentSettings.Id, SAT.CurrentSettings.Comments);
            SetProgramMessage("Descargando comprobantes");
            ResultTimer.Start();
        }

        /// <summary>
        /// Keeps the session alive (its cookie is the downloader's) until the download ends, then
        /// imports each type and closes the session.
        /// </summary>
        void ResultTimer_Tick(object sender, EventArgs e)
        {
            if (SAT.DownloadRunning && !CLS_SATProcess_DAL.IsDownloadFinished(SAT.CurrentSettings.Id))
            {
                SAT.CurrentStep = SAT.SATStep.OnlyRefresh;
                SATBrowser.Navigate(MainPage);
                return;
            }
            ResultTimer.Stop();
            SAT.CurrentStep = SAT.SATStep.Quiet;
            try
            {
                foreach (SAT.CFDIType T in new[] { SAT.CFDIType.Invoice, SAT.CFDIType.Received })
                    if (T == SAT.CFDIType.Invoice ? SAT.CurrentSettings.SaveInvoice : SAT.CurrentSettings.SaveReceived)
                        Import(T);
                CLS_ImportSAT.terminateSesion();
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Importar: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            if (CLS_ImportSAT.splashScreenManager1.IsSplashFormVisible)
                CLS_ImportSAT.splashScreenManager1.CloseWaitForm();
            SetProgramMessage(string.Empty);
            StartBarButtonItem.Enabled = true;
        }

        //Lista del portal con los nombres de columna de CLS_ImportSAT
        static readonly string[] Source = { "UUID", "RFCEmisor", "NombreEmisor", "RFCReceptor", "NombreReceptor", "FechaEmision", "FechaCertificacion", "Total", "EfectoComprobante", "Estatus" };
        static readonly string[] Portal = { "UUID", "RFC Emisor", "Razón Social Emisor", "RFC Receptor", "Razón Social Receptor", "Fecha de Emisión", "Fecha de Timbrado", "Total", "Tipo Comprobante", "Estado" };

        void Import(SAT.CFDIType T)
        {
            bool Invoice = T == SAT.CFDIType.Invoice;
            DataTable Cfdis = new CLS_BookDataset("SATProcessCFDI", "SessionId = @Id AND CFDIType = @Tipo",
                                                  new[] { new SqlParameter("@Id", SAT.CurrentSettings.Id), new SqlParameter("@Tipo", (int)T) }, CONFIG.CONN_STRING_BOOK).HeaderTable;
            CLS_ImportSAT.TablaResultados = Cfdis.DefaultView.ToTable(false, Source);
            for (int i = 0; i < Portal.Length; i++)
                CLS_ImportSAT.TablaResultados.Columns[i].ColumnName = Portal[i];
            CLS_ImportSAT.ErroresSAT = new DataView(Cfdis, "Downloaded = false AND Cancelled = false AND URL <> 'Descargado:El comprobante ya existe'", "", DataViewRowState.CurrentRows).ToTable(false, "UUID", "RFCEmisor", "RFCReceptor", "URL");
            CLS_ImportSAT.FechaDeDescarga = string.Format("{0} del {1:dd/MM/yyyy} al {2:dd/MM/yyyy}", Invoice ? "emitidos" : "recibidos", SAT.CurrentSettings.InitialDate, SAT.CurrentSettings.FinalDate);

            string Folder = Path.Combine(Path.GetFullPath(Invoice ? SAT.GeneralConfig.FolderFacturasEmitidas : SAT.GeneralConfig.FolderFacturasRecibidas), SAT.CurrentSettings.Id.ToString());
            int Total;
            if (Directory.Exists(Folder))
            {
                CLS_ImportSAT.import(Folder, out Total);
                foreach (DataRow Row in CLS_ImportSAT.TablaResultados.Select("Importado = true"))
                    CLS_SATProcess_DAL.SetCFDIImported(SAT.CurrentSettings.Id, (int)T, Row["UUID"].ToString(), true, "OK");
            }
            CLS_SATProcess_DAL.SetStatusImport((int)T, SAT.CurrentSettings.Id, true);
            CLS_ResultSATProcess_BAL.UpdateAmounts(SAT.CurrentSettings.Id);
            var SinXML = Cfdis.Select("Downloaded = false AND Cancelled = true").Select(x => x["UUID"].ToString()).ToList();
            DataRow[] Faltantes = CLS_ImportSAT.TablaResultados.Rows.Cast<DataRow>().Where(x => SinXML.Contains(x["UUID"].ToString())).ToArray();
            if (Faltantes.Length > 0)
                CLS_ImportSAT.importFaltantes(Faltantes);

            CLS_ImportSAT.ShowResults();
            CLS_ImportSAT.showErrors();
            CLS_ImportSAT.importClients();
            CLS_ImportSAT.importSuppliers();
            CLS_ImportSAT.importWorkers();
            CLS_ImportSAT.importProducts();
            CLS_ImportSAT.importSupplierProducts();
            CLS_ImportSAT.importWorkerProducts();
        }
    }
}
