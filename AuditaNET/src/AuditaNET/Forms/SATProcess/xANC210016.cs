/*
 * Runs an unattended CFDI search against the SAT portal in a hidden WebBrowser, optionally
 * filtered by lists of RFCs, then waits for the download and import work to finish. Load validates
 * the company data and general configuration, fills the controls, and can either start a run at
 * once (IsAuto) or restore a saved run for a retry (RetryProcess). Start copies the controls into
 * the static CLS_SATProcess.CurrentSettings, records the process and navigates to the portal root.
 * After that, each DocumentCompleted event acts as one step of a state machine keyed on
 * CLS_SATProcess.CurrentStep and CurrentLink: SearchCFDI opens the query page for the next CFDI
 * type, GetInvoices and GetReceived walk the ranges and RFCs for that type, and control returns to
 * the root page until no type is left. ShowResults then starts ResultTimer, which polls until
 * download and both imports are done and meanwhile reloads the root page to keep the session
 * alive.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.SAT;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.DataLayer;
using LORVAVEX.PROCNASA.DATA;
using LORVAVEX.PROCNASA.GLOBAL;
using LORVAVEX.PROCNASA.CONSTANTES;
using AuditaNET.Classes;
using AuditaNET.Utilities;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.SATProcess;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.DataLayer.SATProcess;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.SATProcess;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer;


namespace AuditaNET.Forms.SATProcess
{
    public partial class xANC210016 : LORVAVEX.MINETRA.WinForms.eBookGeneralRibbonForm
    {
        #region Attributes
        /// <summary>
        /// Created in Load and never added to the form. Every step of the search runs from its
        /// DocumentCompleted event, so each Navigate call on it hands control to the next step.
        /// </summary>
        public WebBrowser SatBrowserHide;
        /// <summary>
        /// Progress control for the current run, rebuilt on Start, in retry mode and on Retry. It
        /// is given the process Id and the date range, so it is created only after CurrentSettings
        /// holds them.
        /// </summary>
        public AuditaNET.Controls.ctrlProgress SATProgress;
        /// <summary>
        /// Set only by Stop. When the search finishes, it makes ShowResults record the
        /// stopped-by-user comment instead of an empty one.
        /// </summary>
        bool IsCancelledByUser = false;
        List<string> RFCReceptorList = new List<string>();
        List<string> RFCEmisorList = new List<string>();
        #endregion

        #region Properties
        /// <summary>
        /// Read by Load, so it must be set before the form is shown. When true, Load runs the
        /// connect dialog, copies CurrentSettings into the controls and clicks Start itself.
        /// </summary>
        public bool IsAuto { get; set; }
        /// <summary>
        /// Read by Load and ResultTimer_Tick. When true, the form skips table creation and the
        /// portal login, shows only the Retry button and never reloads the portal page while
        /// polling.
        /// </summary>
        public bool RetryProcess { get; set; }
        #endregion

        #region Constructors
        public xANC210016()
        {
            InitializeComponent();
        }
        #endregion


        /// <summary>
        /// Setup runs in order: SAT tables, company data check, configuration check, filling the
        /// controls, the portal connection, the hidden browser, and finally the auto-start or retry
        /// branch. Either failed check closes the form and returns before any later step runs.
        /// </summary>
        private void xANC210016_Load(object sender, EventArgs e)
        {
            CLS_SATProcess_BAL SATProcessBAL = new CLS_SATProcess_BAL();
            // A retry works on a process that already exists, so the tables are created only for a
            // new run.
            if (!RetryProcess) SATProcessBAL.CreateTablesSATProcess();
            //Asiganciones iniciales
            FormNameBarStaticItem.Caption = Name;
            // Quiet is one of the steps FormClosing allows, so setting it first lets the early
            // Close calls below succeed.
            CLS_SATProcess.CurrentStep = CLS_SATProcess.SATStep.Quiet;

            //Datos de la Empresa
            CLS_CompaniaBAL CompaniaBAL = new CLS_CompaniaBAL();
            CLS_CompaniaInfo CompaniaInfo = CompaniaBAL.GetCompaniaInfo();
            bool isValid = true;
            // The combined isValid flag keeps a single message and exit point for a missing
            // company record.
            if (CompaniaInfo == null) isValid = false;
            if (!isValid)
            {
                MessageBox.Show("Falta configurar datos de la Empresa", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
                return;
            }

            //Configuración General
            CLS_GeneralConfig_BAL GeneralConfigBAL = new CLS_GeneralConfig_BAL();
            CLS_SATProcess.GeneralConfig = GeneralConfigBAL.GetGeneralConfigInfo();
            isValid = true;
            if (CLS_SATProcess.GeneralConfig == null) isValid = false;
            // With a null config, ?.Id gives null and the lifted comparison null <= 0 is false.
            // That is why the separate null check above is still needed.
            if (CLS_SATProcess.GeneralConfig?.Id <= 0) isValid = false;
            if (string.IsNullOrEmpty(CLS_SATProcess.GeneralConfig?.ContrasenaSAT)) isValid = false;
            if(!isValid)
            {
                MessageBox.Show("Falta guardar la configuración general", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
                return;
            }

            //Datos visuales
            CompanyLabelControl.Text = string.Format(CompanyLabelControl.Text, CompaniaInfo.Rfc, CompaniaInfo.RazonSocial);
            // The auto-import defaults come from the general configuration. Retry mode later
            // overwrites them with the values stored for the saved process.
            ClientsCheckEdit.Checked = CLS_SATProcess.GeneralConfig.AutoImmportClient;
            SuppliersCheckEdit.Checked = CLS_SATProcess.GeneralConfig.AutoImmportSupplier;
            EmployeesCheckEdit.Checked = CLS_SATProcess.GeneralConfig.AutoImmportTrabajador;
            ProductsCheckEdit.Checked = CLS_SATProcess.GeneralConfig.AutoImmportProduct;
            ProSupCheckEdit.Checked = CLS_SATProcess.GeneralConfig.AutoImportSupplierProduct;
            ProEmpCheckEdit.Checked = CLS_SATProcess.GeneralConfig.AutoImportTrabajadorProduct;
            DaysSpinEdit.Value = CLS_SATProcess.GeneralConfig.IntervalDays;
            TryMounthCheckEdit.Checked = CLS_SATProcess.GeneralConfig.TryMonth;
            PartDayInComboBoxEdit.Text = CLS_SATProcess.GeneralConfig.PartDay1.ToString();
            PartDayReComboBoxEdit.Text = CLS_SATProcess.GeneralConfig.PartDay2.ToString();
            // Both dates default to today. Start later stretches the final date to the end of that
            // day.
            InitialDateEdit.EditValue = DateTime.Today;
            FinalDateEdit.EditValue = DateTime.Today;
            // Fills the complement combo. Selecting index 0 right after assumes the list has at
            // least one entry.
            CLS_SATProcess.VerifyComplementsTable(ComplementsComboBoxEdit);
            ComplementsComboBoxEdit.SelectedIndex = 0;

            //SAT
            if (!RetryProcess)
            {
                // Auto mode needs a browser from the connect dialog. The manual path checks a
                // static browser on the other dialog instead.
                if (IsAuto)
                {
                    xANC100012 ConnectForm = new xANC100012();
                    ConnectForm.ShowDialog();
                    if (!string.IsNullOrEmpty(ConnectForm.ErrorMessage)) MessageBox.Show(ConnectForm.ErrorMessage);
                    // If the connect dialog produced no browser, the form closes and Load ends here.
                    if (ConnectForm.WebBrowserSAT == null) { Close(); return; }
                }
                else
                {
                    xANC490010 ConnectForm = new xANC490010();
                    ConnectForm.ShowDialog();
                    if (xANC490010.WebSAT == null) Close();
                }
            }

            //Controles
            Control.CheckForIllegalCrossThreadCalls = false;

            //Navegador oculto
            SatBrowserHide = new WebBrowser();
            // Script errors on portal pages would otherwise pop up dialogs from a browser the user
            // cannot see.
            SatBrowserHide.ScriptErrorsSuppressed = true;
            // Subscribed once here, so every later navigation in the run goes through
            // SATWebBrowser_DocumentCompleted2.
            SatBrowserHide.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(SATWebBrowser_DocumentCompleted2);

            // Start rebuilds CurrentSettings from the controls, so the saved values have to be
            // copied into the controls before PerformClick. KeepFiles, the complement and the
            // auto-import boxes keep the values set earlier in Load.
            if(IsAuto)
            {
                InvoicesCheckEdit.Checked = CLS_SATProcess.CurrentSettings.SaveInvoice;
                ReceivedCheckEdit.Checked = CLS_SATProcess.CurrentSettings.SaveReceived;
                InitialDateEdit.DateTime = CLS_SATProcess.CurrentSettings.InitialDate;
                FinalDateEdit.DateTime = CLS_SATProcess.CurrentSettings.FinalDate;
                OverwriteCheckEdit.Checked = CLS_SATProcess.CurrentSettings.Overwrite;
                StartBarButtonItem.PerformClick();
            }

            //Reiniciar Proceso
            if (RetryProcess)
            {
                // In retry mode only Retry is offered. The search is not run again; only the
                // import is relaunched.
                StartBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                StopBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                RetryBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;

                InitialDateEdit.EditValue = CLS_SATProcess.CurrentSettings.InitialDate;
                FinalDateEdit.EditValue = CLS_SATProcess.CurrentSettings.FinalDate;
                InvoicesCheckEdit.Checked = CLS_SATProcess.CurrentSettings.SaveInvoice;
                ReceivedCheckEdit.Checked = CLS_SATProcess.CurrentSettings.SaveReceived;
                // An empty stored complement leaves the combo at index 0, as selected above.
                if (!string.IsNullOrEmpty(CLS_SATProcess.CurrentSettings.Complement))
                    ComplementsComboBoxEdit.EditValue = CLS_SATProcess.GetTextFromCombo(ComplementsComboBoxEdit, CLS_SATProcess.CurrentSettings.Complement);
                OverwriteCheckEdit.Checked = CLS_SATProcess.CurrentSettings.Overwrite;
                KeepFilescheckEdit.Checked = CLS_SATProcess.CurrentSettings.KeepFiles;

                ClientsCheckEdit.Checked = CLS_SATProcess.CurrentSettings.ImportClients;
                SuppliersCheckEdit.Checked = CLS_SATProcess.CurrentSettings.ImportSuppliers;
                EmployeesCheckEdit.Checked = CLS_SATProcess.CurrentSettings.ImportEmployes;
                ProductsCheckEdit.Checked = CLS_SATProcess.CurrentSettings.ImportProducts;
                ProSupCheckEdit.Checked = CLS_SATProcess.CurrentSettings.ImportSuplierProduct;
                ProEmpCheckEdit.Checked = CLS_SATProcess.CurrentSettings.ImportEmployesProduct;

                // Disabling the pane keeps the restored parameters unchanged during the retry.
                ParamsNavigationPane.Enabled = false;

                // None is not a close-allowed step, so FormClosing blocks closing until
                // ResultTimer_Tick sets Quiet.
                CLS_SATProcess.CurrentStep = CLS_SATProcess.SATStep.None;
                // The wait panel is hidden because no search runs in retry mode. Refresh is called
                // once per CFDI type the saved run included.
                SATProgress = new Controls.ctrlProgress(CLS_SATProcess.CurrentSettings.Id, CLS_SATProcess.CurrentSettings.InitialDate, CLS_SATProcess.CurrentSettings.FinalDate);
                SATProgress.Dock = DockStyle.Top;
                ProgressPanelControl.Controls.Add(SATProgress);
                SATProgress.HideWaitPanel();
                if (CLS_SATProcess.CurrentSettings.SaveInvoice)
                    SATProgress.Refresh(CLS_SATProcess.CurrentSettings.InitialDate, CLS_SATProcess.CurrentSettings.FinalDate, (int)CLS_SATProcess.CFDIType.Invoice);
                if (CLS_SATProcess.CurrentSettings.SaveReceived)
                    SATProgress.Refresh(CLS_SATProcess.CurrentSettings.InitialDate, CLS_SATProcess.CurrentSettings.FinalDate, (int)CLS_SATProcess.CFDIType.Received);
            }
        }

        /// <summary>
        /// Settings are copied to CurrentSettings and GeneralConfig before validation, so a
        /// rejected click still replaces them in memory. Only the last branch records a process and
        /// starts navigation.
        /// </summary>
        private void StartBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            CLS_SATProcess.CurrentSettings = new CLS_SATProcess_Info();
            CLS_SATProcess.CurrentSettings.SaveInvoice = InvoicesCheckEdit.Checked;
            CLS_SATProcess.CurrentSettings.SaveReceived = ReceivedCheckEdit.Checked;
            CLS_SATProcess.CurrentSettings.InitialDate = InitialDateEdit.DateTime;
            // Covers the whole final day. A final date at midnight becomes the last second of that
            // same day, 23:59:59.
            CLS_SATProcess.CurrentSettings.FinalDate = FinalDateEdit.DateTime.AddDays(1).AddSeconds(-1);
            CLS_SATProcess.CurrentSettings.StartOn = DateTime.Now;
            CLS_SATProcess.CurrentSettings.EndOn = DateTime.Now;
            CLS_SATProcess.CurrentSettings.Complement = string.Empty;
            CLS_SATProcess.CurrentSettings.ProcessUser = gUsuario.Iniciales;
            CLS_SATProcess.CurrentSettings.Overwrite = OverwriteCheckEdit.Checked;
            CLS_SATProcess.CurrentSettings.KeepFiles = KeepFilescheckEdit.Checked;
            CLS_SATProcess.CurrentSettings.ImportClients = ClientsCheckEdit.Checked;
            CLS_SATProcess.CurrentSettings.ImportSuppliers = SuppliersCheckEdit.Checked;
            CLS_SATProcess.CurrentSettings.ImportEmployes = EmployeesCheckEdit.Checked;
            CLS_SATProcess.CurrentSettings.ImportProducts = ProductsCheckEdit.Checked;
            CLS_SATProcess.CurrentSettings.ImportSuplierProduct = ProSupCheckEdit.Checked;
            CLS_SATProcess.CurrentSettings.ImportEmployesProduct = ProEmpCheckEdit.Checked;
            CLS_SATProcess.CurrentSettings.RetryImport = 2;
            CLS_SATProcess.CurrentSettings.RetryImportReceived = 2;
            // The Advanced-page values go into the shared GeneralConfig object, which the search
            // logic in CLS_SATProcess reads during the run.
            CLS_SATProcess.GeneralConfig.IntervalDays = (int)DaysSpinEdit.Value;
            CLS_SATProcess.GeneralConfig.TryMonth = TryMounthCheckEdit.Checked;
            CLS_SATProcess.GeneralConfig.PartDay1 = Convert.ToInt32(PartDayInComboBoxEdit.Text);
            CLS_SATProcess.GeneralConfig.PartDay2 = Convert.ToInt32(PartDayReComboBoxEdit.Text);

            // At least one CFDI type must be checked. The date check compares the raw picker
            // values, before the end-of-day extension.
            if(!InvoicesCheckEdit.Checked && !ReceivedCheckEdit.Checked)
            {
                MessageBox.Show("Seleccione el tipo de comprobante", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (InitialDateEdit.DateTime > FinalDateEdit.DateTime)
            {
                MessageBox.Show("La fecha inicial no puede ser mayor a la fecha final", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                CLS_SATProcess.CurrentSettings.Complement = CLS_SATProcess.GetValueFromCombo(ComplementsComboBoxEdit, ComplementsComboBoxEdit.Text);
                if (CLS_SATProcess.CurrentSettings.Complement == "-1") //-1 :[ No se pudo determinar ]
                {
                    MessageBox.Show("Seleccione el complemento a buscar o seleccione NO APLICA para encontrar todos", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    if (CLS_SATProcess.CurrentSettings.Complement == "0") CLS_SATProcess.CurrentSettings.Complement = string.Empty;//0 : No Aplica
                    // InsertProcess returns the new process Id, and 0 means it could not be
                    // created. The Id keys every later DAL call, the progress control and the
                    // per-process XML folders.
                    CLS_SATProcess.CurrentSettings.Id = CLS_SATProcess_DAL.InsertProcess(CLS_SATProcess.CurrentSettings);
                    if (CLS_SATProcess.CurrentSettings.Id == 0)
                    {
                        MessageBox.Show("El proceso no puede inciar.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        // Everything from here runs only for a recorded process. It saves the
                        // result row, checks the working columns, clears the over-500 notes from
                        // any earlier run and locks the parameter controls.
                        CLS_ResultSATProcess_BAL.SaveFomSATProcess(CLS_SATProcess.CurrentSettings);
                        CLS_SATProcess.VerifySATProcessCFDIColumns();
                        CLS_SATProcess.VerifySATProcessCANCColumns();
                        CLS_SATProcess.VerifyRFCsColumns();
                        CLS_SATProcess.Times500Invoices = string.Empty;
                        CLS_SATProcess.Times500Received = string.Empty;
                        StartBarButtonItem.Enabled = false;
                        StopBarButtonItem.Enabled = true;
                        ParamsNavigationPane.Enabled = false;
                        // The type queue is filled before the first navigation, because SearchCFDI
                        // takes the next type from it when the root page loads.
                        if (InvoicesCheckEdit.Checked) CLS_SATProcess.AddCFDIType(CLS_SATProcess.CFDIType.Invoice);
                        if (ReceivedCheckEdit.Checked) CLS_SATProcess.AddCFDIType(CLS_SATProcess.CFDIType.Received);
                        // The RFC fields hold comma-separated lists, and only pieces 12 or 13
                        // characters long are kept. An empty field splits into one empty piece and
                        // adds nothing. Receptor RFCs filter issued CFDIs and emisor RFCs filter
                        // received ones.
                        foreach (string RFC in RFCReceptorTextEdit.Text.Split(','))
                            if (RFC.Length == 12 || RFC.Length == 13)
                                CLS_SATProcess.AddRFC(RFC, CLS_SATProcess.CFDIType.Invoice);
                        foreach (string RFC in RFCEmisorTextEdit.Text.Split(','))
                            if (RFC.Length == 12 || RFC.Length == 13)
                                CLS_SATProcess.AddRFC(RFC, CLS_SATProcess.CFDIType.Received);
                        // Created after the RFCs are added, because SearchByRFC takes the current
                        // row count of the RFC table.
                        SATProgress = new Controls.ctrlProgress(CLS_SATProcess.CurrentSettings.Id, CLS_SATProcess.CurrentSettings.InitialDate, CLS_SATProcess.CurrentSettings.FinalDate);
                        SATProgress.Dock = DockStyle.Top;
                        SATProgress.SearchByRFC = CLS_SATProcess.RFCs.Rows.Count;
                        ProgressPanelControl.Controls.Add(SATProgress);
                        // CurrentLink must match the URL being loaded, since the DocumentCompleted
                        // handler checks it before acting on GoToSelectCFDIType.
                        CLS_SATProcess.CurrentStep = CLS_SATProcess.SATStep.GoToSelectCFDIType;
                        CLS_SATProcess.CurrentLink = "https://portalcfdi.facturaelectronica.sat.gob.mx/";
                        SatBrowserHide.Navigate("https://portalcfdi.facturaelectronica.sat.gob.mx/");
                    }
                }
            }
        }

        /// <summary>
        /// Resets the import status of each type the saved run included and relaunches its import.
        /// ResultTimer then polls for completion and closes the form, and the progress control is
        /// rebuilt and refreshed per type.
        /// </summary>
        private void RetryBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if(CLS_SATProcess.CurrentSettings.SaveInvoice)
            {
                CLS_SATProcess_DAL.SetStatusImport((int)CLS_SATProcess.CFDIType.Invoice, CLS_SATProcess.CurrentSettings.Id, false);
                CLS_SATProcess.LaunchImport();
            }
            if (CLS_SATProcess.CurrentSettings.SaveReceived)
            {
                CLS_SATProcess_DAL.SetStatusImport((int)CLS_SATProcess.CFDIType.Received, CLS_SATProcess.CurrentSettings.Id, false);
                CLS_SATProcess.LaunchImportReceived();
            }
            // The button stays disabled for the rest of this form's life, so Retry relaunches only
            // once per form.
            RetryBarButtonItem.Enabled = false;
            ResultTimer.Enabled = true;
            ResultTimer.Start();
            SATProgress = null;
            ProgressPanelControl.Controls.Clear();
            SATProgress = new Controls.ctrlProgress(CLS_SATProcess.CurrentSettings.Id, CLS_SATProcess.CurrentSettings.InitialDate, CLS_SATProcess.CurrentSettings.FinalDate);
            SATProgress.Dock = DockStyle.Top;
            ProgressPanelControl.Controls.Add(SATProgress);
            if (CLS_SATProcess.CurrentSettings.SaveInvoice)
                SATProgress.Refresh(CLS_SATProcess.CurrentSettings.InitialDate, CLS_SATProcess.CurrentSettings.FinalDate, (int)CLS_SATProcess.CFDIType.Invoice);
            if (CLS_SATProcess.CurrentSettings.SaveReceived)
                SATProgress.Refresh(CLS_SATProcess.CurrentSettings.InitialDate, CLS_SATProcess.CurrentSettings.FinalDate, (int)CLS_SATProcess.CFDIType.Received);
        }

        /// <summary>
        /// Each finished page load moves the search one step. Any exception during a search step
        /// sets SearchFailed. In the finally block, SearchFinished or SearchFailed records results
        /// and starts the timer, and OnlyRefresh stores the session cookie.
        /// </summary>
        private void SATWebBrowser_DocumentCompleted2(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                // Ignores events that fire without a document.
                if(SatBrowserHide.Document == null)return;
                // When the portal redirects to either login address, the session is treated as
                // expired. During the search the exception turns into SearchFailed in the catch
                // block, and the finally block reports it and shows results.
                if(SatBrowserHide.Url.ToString().Contains("https://cfdiau.sat.gob.mx/nidp/lofc.jsp") || SatBrowserHide.Url.ToString().Contains("https://cfdiau.sat.gob.mx/nidp/wsfed/ep?id=SATUPCFDiCon"))
                    throw new Exception("La sesión con el SAT expiró, el SAT no respondió.");
                // Only GoToSelectCFDIType and IntoSelectCFDIType do work. Every other step,
                // including OnlyRefresh, just falls through to the finally block.
                switch (CLS_SATProcess.CurrentStep)
                {
                    case CLS_SATProcess.SATStep.GoToSelectCFDIType:
                        // On the root page this either opens the query page for the next pending
                        // CFDI type or, when none is left, ends the search as SearchFinished.
                        if (CLS_SATProcess.CurrentLink == "https://portalcfdi.facturaelectronica.sat.gob.mx/" && CLS_SATProcess.CanFindCFDIType())
                            SearchCFDI();
                        else CLS_SATProcess.CurrentStep = CLS_SATProcess.SATStep.SearchFinished;
                        break;
                    case CLS_SATProcess.SATStep.IntoSelectCFDIType:
                        // The link check and the type check together stop a page load for one type
                        // from driving the other type's search.
                        if (CLS_SATProcess.CurrentLink == "https://portalcfdi.facturaelectronica.sat.gob.mx/ConsultaEmisor.aspx/" && CLS_SATProcess.CurrentCFDIType == CLS_SATProcess.CFDIType.Invoice)
                            GetInvoices();
                        if (CLS_SATProcess.CurrentLink == "https://portalcfdi.facturaelectronica.sat.gob.mx/ConsultaReceptor.aspx/" && CLS_SATProcess.CurrentCFDIType == CLS_SATProcess.CFDIType.Received)
                            GetReceived();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception exc)
            {
                // A keep-alive load (OnlyRefresh) comes after the search ended, so a lost session
                // there is not reported again on every tick.
                if (CLS_SATProcess.CurrentStep != CLS_SATProcess.SATStep.OnlyRefresh)
                {
                    // Comments carries the error text to the message box below and to
                    // SetFinishSearchToProcces in ShowResults.
                    CLS_SATProcess.CurrentStep = CLS_SATProcess.SATStep.SearchFailed;
                    CLS_SATProcess.CurrentSettings.Comments = exc.Message;
                }
            }
            finally
            {
                // SearchFinished and SearchFailed both end in ShowResults. On failure, what was
                // already found is still downloaded and imported.
                if (CLS_SATProcess.CurrentStep == CLS_SATProcess.SATStep.SearchFinished)
                {
                    CLS_SATProcess.CurrentSettings.Comments = string.Empty;
                    // Comments is cleared first, so a normal finish records an empty comment
                    // unless Stop was used.
                    if (IsCancelledByUser) CLS_SATProcess.CurrentSettings.Comments = "Proceso detenido por el usuario";
                    ShowResults();
                }
                if (CLS_SATProcess.CurrentStep == CLS_SATProcess.SATStep.SearchFailed)
                {
                    // The {1} placeholder receives "\n", so the error text appears on its own
                    // line.
                    MessageBox.Show(string.Format("Error durante la búsqueda, el proceso se detendrá después de descargar e importar los encontrados.{1}Error: {0}", CLS_SATProcess.CurrentSettings.Comments, "\n"), "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    ShowResults();
                }
                if (CLS_SATProcess.CurrentStep == CLS_SATProcess.SATStep.OnlyRefresh)
                {
                    // During keep-alive reloads, the cookie is saved only when the portal root
                    // actually loaded, not after a redirect elsewhere.
                    if (SatBrowserHide.Document.Url.ToString() == "https://portalcfdi.facturaelectronica.sat.gob.mx/")
                    {
                        string Cookie = XMLSATHandler.getCookie(SatBrowserHide.Document.Url.ToString());
                        CLS_SATProcess_DAL.SetCookieToProcces(CLS_SATProcess.CurrentSettings.Id, Cookie);
                    }
                }
            }
        }

        /// <summary>
        /// Searches issued CFDIs either for the whole range or once per pending receptor RFC. It
        /// runs again for each remaining RFC, and when none is left it marks the type finished and
        /// sends the browser back to the root page.
        /// </summary>
        private void GetInvoices()
        {
            CLS_SATProcess.CurrentCFDIType = CLS_SATProcess.CFDIType.Invoice;
            CLS_SATProcess CLSSATProcess = new CLS_SATProcess();
            // Without RFC filters, a non-empty SelectByDate result stops here and waits for the
            // next page load. Otherwise the ranges are set up (unless ExpiredNumClickSearch is
            // set) and searched.
            if (!CLS_SATProcess.HasRFC())
            {
                if (!string.IsNullOrEmpty(CLS_SATProcess.SelectByDate(SatBrowserHide))) return;
                // When ExpiredNumClickSearch is set, the existing ranges are kept instead of being
                // rebuilt, so the search continues from them.
                if (!CLS_SATProcess.ExpiredNumClickSearch) CLS_SATProcess.SetInitialsRanksInvoice(CLS_SATProcess.CurrentSettings.InitialDate, CLS_SATProcess.CurrentSettings.FinalDate, CLS_SATProcess.CFDIType.Invoice);
                CLSSATProcess.NextRankInvoice(SatBrowserHide, SATProgress);
            }
            else
            {
                // With RFC filters, the first RFC, or a resumed search, must first pass
                // SelectByDate. A non-empty result reloads the query page in IntoSelectCFDIType,
                // and this method runs again on the next load.
                if (CLS_SATProcess.CanGetNextRFC())
                {
                    if (CLS_SATProcess.IsFirstRFC() || CLS_SATProcess.ExpiredNumClickSearch)
                    {
                        if (!string.IsNullOrEmpty(CLS_SATProcess.SelectByDate(SatBrowserHide)))
                        {
                            CLS_SATProcess.CurrentStep = CLS_SATProcess.SATStep.IntoSelectCFDIType;
                            SatBrowserHide.Navigate(CLS_SATProcess.CurrentLink);
                            return;
                        }
                    }
                    // Each RFC gets a fresh range table built from the full date range, unless a
                    // search is being resumed.
                    if (CLS_SATProcess.AllRanks != null && CLS_SATProcess.AllRanks.Rows.Count > 0)
                        if (!CLS_SATProcess.ExpiredNumClickSearch) CLS_SATProcess.AllRanks.Rows.Clear();
                    if (!CLS_SATProcess.ExpiredNumClickSearch) CLS_SATProcess.SetInitialsRanksInvoice(CLS_SATProcess.CurrentSettings.InitialDate, CLS_SATProcess.CurrentSettings.FinalDate, CLS_SATProcess.CFDIType.Invoice);
                    // The RFC is marked processed and the recursion moves on only when the search
                    // was not interrupted. After an interruption the same path runs again on a
                    // later page load.
                    CLS_SATProcess.CurrentRFC = CLS_SATProcess.GetNextRFC();
                    CLSSATProcess.NextRankInvoice(SatBrowserHide, SATProgress);
                    if (!CLS_SATProcess.ExpiredNumClickSearch)
                    {
                        SATProgress.Refresh(CLS_SATProcess.CurrentRFC, (int)CLS_SATProcess.CurrentCFDIType);
                        CLS_SATProcess.SetRFCAsProcessed(CLS_SATProcess.CurrentRFC);
                        GetInvoices();
                    }
                    return;
                }
            }
            // Reached when no RFC filters exist or all RFCs are done. If the search was
            // interrupted, the type stays open and nothing navigates from here.
            if (!CLS_SATProcess.ExpiredNumClickSearch)
            {
                CLS_SATProcess.SetCFDITypeAsFinished(CLS_SATProcess.CFDIType.Invoice);
                CLS_SATProcess.CurrentStep = CLS_SATProcess.SATStep.GoToSelectCFDIType;
                CLS_SATProcess.CurrentLink = "https://portalcfdi.facturaelectronica.sat.gob.mx/";
                SatBrowserHide.Navigate("https://portalcfdi.facturaelectronica.sat.gob.mx/");
            }
        }

        /// <summary>
        /// Mirrors GetInvoices for received CFDIs, using the Received flag and methods. The only
        /// difference is that the month table is also cleared before each RFC.
        /// </summary>
        private void GetReceived()
        {
            CLS_SATProcess.CurrentCFDIType = CLS_SATProcess.CFDIType.Received;
            CLS_SATProcess CLSSATProcess = new CLS_SATProcess();
            if (!CLS_SATProcess.HasRFC())
            {
                if (!string.IsNullOrEmpty(CLS_SATProcess.SelectByDate(SatBrowserHide))) return;
                if (!CLS_SATProcess.ExpiredNumClickSearchReceived) CLS_SATProcess.SetInitialsRanksReceived(CLS_SATProcess.CurrentSettings.InitialDate, CLS_SATProcess.CurrentSettings.FinalDate, CLS_SATProcess.CFDIType.Received);
                CLSSATProcess.NextRankReceived(SatBrowserHide, SATProgress);
            }
            else
            {
                if (CLS_SATProcess.CanGetNextRFC())
                {
                    if (CLS_SATProcess.IsFirstRFC() || CLS_SATProcess.ExpiredNumClickSearchReceived)
                    {
                        if(!string.IsNullOrEmpty(CLS_SATProcess.SelectByDate(SatBrowserHide)))
                        {
                            CLS_SATProcess.CurrentStep = CLS_SATProcess.SATStep.IntoSelectCFDIType;
                            SatBrowserHide.Navigate(CLS_SATProcess.CurrentLink);
                            return;
                        }
                    }
                    if(CLS_SATProcess.AllRanks!=null && CLS_SATProcess.AllRanks.Rows.Count>0) 
                        if(!CLS_SATProcess.ExpiredNumClickSearchReceived) CLS_SATProcess.AllRanks.Rows.Clear();
                    // The month table is reset per RFC together with the ranges, unless a received
                    // search is being resumed.
                    if (CLS_SATProcess.MonthsOfReceived != null && CLS_SATProcess.MonthsOfReceived.Rows.Count > 0)
                        if (!CLS_SATProcess.ExpiredNumClickSearchReceived) CLS_SATProcess.MonthsOfReceived.Rows.Clear();
                    if (!CLS_SATProcess.ExpiredNumClickSearchReceived) CLS_SATProcess.SetInitialsRanksReceived(CLS_SATProcess.CurrentSettings.InitialDate, CLS_SATProcess.CurrentSettings.FinalDate, CLS_SATProcess.CFDIType.Received);
                    CLS_SATProcess.CurrentRFC = CLS_SATProcess.GetNextRFC();
                    CLSSATProcess.NextRankReceived(SatBrowserHide, SATProgress);
                    if (!CLS_SATProcess.ExpiredNumClickSearchReceived)
                    {
                        SATProgress.Refresh(CLS_SATProcess.CurrentRFC, (int)CLS_SATProcess.CurrentCFDIType);
                        CLS_SATProcess.SetRFCAsProcessed(CLS_SATProcess.CurrentRFC);
                        GetReceived();
                    }
                    return;
                }
            }
            if (!CLS_SATProcess.ExpiredNumClickSearchReceived)
            {
                CLS_SATProcess.SetCFDITypeAsFinished(CLS_SATProcess.CFDIType.Received);
                CLS_SATProcess.CurrentStep = CLS_SATProcess.SATStep.GoToSelectCFDIType;
                CLS_SATProcess.CurrentLink = "https://portalcfdi.facturaelectronica.sat.gob.mx/";
                SatBrowserHide.Navigate("https://portalcfdi.facturaelectronica.sat.gob.mx/");
            }
        }

        /// <summary>
        /// Takes the next CFDI type from the queue and picks the matching query page. If the type
        /// is neither Invoice nor Received, CurrentLink keeps its previous value and that page is
        /// loaded again.
        /// </summary>
        private void SearchCFDI()
        {
            CLS_SATProcess.CurrentCFDIType = CLS_SATProcess.GetNextType();
            if (CLS_SATProcess.CurrentCFDIType == CLS_SATProcess.CFDIType.Invoice) CLS_SATProcess.CurrentLink = "https://portalcfdi.facturaelectronica.sat.gob.mx/ConsultaEmisor.aspx/";
            if (CLS_SATProcess.CurrentCFDIType == CLS_SATProcess.CFDIType.Received) CLS_SATProcess.CurrentLink = "https://portalcfdi.facturaelectronica.sat.gob.mx/ConsultaReceptor.aspx/";
            CLS_SATProcess.CurrentStep = CLS_SATProcess.SATStep.IntoSelectCFDIType;
            SatBrowserHide.Navigate(CLS_SATProcess.CurrentLink);
        }

        /// <summary>
        /// Records the end of the search with the current Comments, updates the stored totals and
        /// starts the 5000 ms ResultTimer, which keeps running until download and imports are done.
        /// </summary>
        private void ShowResults()
        {
            CLS_SATProcess_DAL.SetFinishSearchToProcces(CLS_SATProcess.CurrentSettings.Id, CLS_SATProcess.CurrentSettings.Comments);
            CLS_ResultSATProcess_BAL.UpdateAmounts(CLS_SATProcess.CurrentSettings.Id);
            ResultTimer.Enabled = true;
            ResultTimer.Start();
        }

        /// <summary>
        /// Blocks closing while a search step is active.
        /// </summary>
        private void xANC210016_FormClosing(object sender, FormClosingEventArgs e)
        {
            bool CanClose = false;
            // Closing is allowed only in Quiet, SearchFinished, SearchFailed or OnlyRefresh. Any
            // other step, including None in retry mode and the active search steps, cancels the
            // close.
            if (!(CLS_SATProcess.CurrentStep != CLS_SATProcess.SATStep.Quiet && CLS_SATProcess.CurrentStep != CLS_SATProcess.SATStep.SearchFinished && CLS_SATProcess.CurrentStep != CLS_SATProcess.SATStep.SearchFailed)
                || CLS_SATProcess.CurrentStep == CLS_SATProcess.SATStep.OnlyRefresh)
                CanClose = true;
            if (!CanClose)
            {
                MessageBox.Show("No puede detener el proceso en este momento. [En ejecución]", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Runs every 5000 ms. When download and both imports are finished, it completes the
        /// process and closes the form. Otherwise, outside retry mode, it reloads the portal root
        /// as an OnlyRefresh step so the session cookie stays current.
        /// </summary>
        private void ResultTimer_Tick(object sender, EventArgs e)
        {
            bool DownloadFinished = false;
            bool ImportFinished = false;
            bool IportReceivedFinished = false;
            // A stage counts as finished when the database says so or when its in-memory running
            // flag is false, so a stage that never started does not block completion.
            if (CLS_SATProcess_DAL.IsDownloadFinished(CLS_SATProcess.CurrentSettings.Id) || !CLS_SATProcess.DownloadRunning) DownloadFinished = true;
            if (CLS_SATProcess_DAL.IsImportFinished(CLS_SATProcess.CurrentSettings.Id) || !CLS_SATProcess.ImportRunning) ImportFinished = true;
            if (CLS_SATProcess_DAL.IsImportReceivedFinished(CLS_SATProcess.CurrentSettings.Id) || !CLS_SATProcess.ImportReceivedRunning) IportReceivedFinished = true;
            if (DownloadFinished && ImportFinished && IportReceivedFinished)
            {
                StartBarButtonItem.Enabled = true;
                CLS_SATProcess_DAL.SetEndTimeToProcces(CLS_SATProcess.CurrentSettings.Id, DateTime.Now);
                string Mssg = string.Empty;
                // The accumulated list has its final character dropped before being placed in the
                // sentence. The received note starts with a space so that it reads correctly after
                // the issued note.
                if (!string.IsNullOrEmpty(CLS_SATProcess.Times500Invoices)) Mssg = Mssg + "Mas de 500 comprobantes emitidos en " + CLS_SATProcess.Times500Invoices.Substring(0, CLS_SATProcess.Times500Invoices.Length - 1) + ". No se pueden importar.";
                if (!string.IsNullOrEmpty(CLS_SATProcess.Times500Received)) Mssg = Mssg + " Mas de 500 comprobantes recibidos en " + CLS_SATProcess.Times500Received.Substring(0, CLS_SATProcess.Times500Received.Length - 1) + ". No se pueden importar.";
                // The over-500 note is stored only when the run has no other comment, such as an
                // error or a user stop.
                if (!string.IsNullOrEmpty(Mssg))
                    if (string.IsNullOrEmpty(CLS_SATProcess.CurrentSettings.Comments))
                        CLS_SATProcess_DAL.AddMssgToProcess(CLS_SATProcess.CurrentSettings.Id, Mssg);

                // Without KeepFiles, the per-process XML folders, named after the process Id under
                // each configured folder, are removed only when the DAL reports that the process
                // cannot be retried.
                if(!CLS_SATProcess.CurrentSettings.KeepFiles)
                {
                    try
                    {
                        string FolderEmitidos = System.IO.Path.Combine(System.IO.Path.GetFullPath(CLS_SATProcess.GeneralConfig.FolderFacturasEmitidas), CLS_SATProcess.CurrentSettings.Id.ToString());
                        string FolderRecibidos = System.IO.Path.Combine(System.IO.Path.GetFullPath(CLS_SATProcess.GeneralConfig.FolderFacturasRecibidas), CLS_SATProcess.CurrentSettings.Id.ToString());
                        //Verificar si el proceso puede ser reintentado
                        if (!CLS_SATProcess_DAL.CanRetryProcess(CLS_SATProcess.CurrentSettings.Id))
                        {
                            if (System.IO.Directory.Exists(FolderEmitidos)) System.IO.Directory.Delete(FolderEmitidos);
                            if (System.IO.Directory.Exists(FolderRecibidos)) System.IO.Directory.Delete(FolderRecibidos);
                        }
                    }
                    catch { }
                }
                // Once done, the report is launched, polling stops and the form closes. In retry
                // mode the step is set to Quiet first, because None would make FormClosing cancel
                // the close.
                CLS_SATProcess.LaunchReport();
                ResultTimer.Stop();
                if (RetryProcess) CLS_SATProcess.CurrentStep = CLS_SATProcess.SATStep.Quiet;
                Close();

            }
            else
            {
                // Retry runs have no search session to keep alive, so they only poll.
                if (!RetryProcess)
                {
                    CLS_SATProcess.CurrentStep = CLS_SATProcess.SATStep.OnlyRefresh;
                    SatBrowserHide.Navigate("https://portalcfdi.facturaelectronica.sat.gob.mx/");
                }
            }
        }

        /// <summary>
        /// Stops only the search. After confirmation it marks every RFC, range and CFDI type as
        /// done in the shared state the search loop reads, so the following page loads end the
        /// search. Download and import continue with what was found.
        /// </summary>
        private void StopBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string Mssg = "Al detener el proceso, se cancelará la búsqueda, sin embargo la descarga e importación continuará con los comprobantes encontrados hasta el momento.\n¿Realmente desea detenerlo?";
            DialogResult Result = MessageBox.Show(Mssg, "Confirmar", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (Result == DialogResult.Yes)
            {
                CLS_SATProcess.SetAllRFCsAsProcessed();
                CLS_SATProcess.SetAllRanksAsProcessed();
                CLS_SATProcess.SetAllCFDITypeAsFinished();
                StopBarButtonItem.Enabled = false;
                IsCancelledByUser = true;
            }            
        }

        /// <summary>
        /// Edits the receptor RFC list through the selection dialog, which is allowed only when
        /// issued CFDIs are checked. The field is read-only, so this dialog is the only way to
        /// change it.
        /// </summary>
        private void RFCReceptorTextEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            xANC250010 RFCForm = new xANC250010();
            string ComplementId = CLS_SATProcess.GetValueFromCombo(ComplementsComboBoxEdit, ComplementsComboBoxEdit.Text);
            if(!InvoicesCheckEdit.Checked)
            {
                MessageBox.Show("Solo aplica para comprobantes Emitidos", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // Two specific complement ids make the dialog list payroll receipts. Any other
                // complement, or none, makes it list clients.
                if (ComplementId == "137438953472" || ComplementId == "1048576") RFCForm.SourceType = "Recibos de Nómina"; else RFCForm.SourceType = "Clientes";
                RFCForm.CurrentRFCs = RFCReceptorTextEdit.Text;
                RFCForm.ShowDialog();
                // The dialog's CurrentRFCs string replaces the field text as it stands, and Start
                // later splits it on commas.
                RFCReceptorTextEdit.Text = RFCForm.CurrentRFCs;
            }

        }

        /// <summary>
        /// The emisor counterpart of the receptor button. It is allowed only when received CFDIs
        /// are checked, and it always lists suppliers.
        /// </summary>
        private void RFCEmisorTextEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (!ReceivedCheckEdit.Checked)
            {
                MessageBox.Show("Solo aplica para comprobantes Recibidos", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                xANC250010 RFCForm = new xANC250010();
                RFCForm.SourceType = "Proveedores";
                RFCForm.CurrentRFCs = RFCEmisorTextEdit.Text;
                RFCForm.ShowDialog();
                RFCEmisorTextEdit.Text = RFCForm.CurrentRFCs;
            }
        }
    }
}
