/*
 * Runs one invoice search, download and import job against the tax portal by driving an off-screen
 * WebBrowser as a state machine. Load checks the company and general configuration, then logs in:
 * automatically with up to three attempts, or through a dialog. In retry mode it restores the
 * saved settings instead. Start writes the chosen parameters into the shared static CLS_SATProcess
 * state, records the job and navigates. Every DocumentCompleted then dispatches on CurrentStep and
 * CurrentLink to pick the next CFDI type and walk its date ranges. After searching ends, a
 * five-second timer polls the download and import flags and keeps the session alive, then records
 * the end time, reports and closes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars;
using LORVAVEX.MINETRA.WinForms.Tools.MVP.Settings.Messages;
using LORVAVEX.MINETRA.WinForms;
using LORVAVEX.MINETRA.ExceptionManager;
using LORVAVEX.PROCNASA.GLOBAL;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.eBook;
using LORVAVEX.MINETRA.CoreFoundation;
using LORVAVEX.PROCNASA.BINARYCODE;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.CFDI;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.SATProcess;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.DataLayer.CFDI;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.DataLayer.SATProcess;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.CFDI;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.SATProcess;
using AuditaNET.Forms.eBook.CFDI;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
namespace AuditaNET.Forms.SATProcess
{
    public partial class xANC210015 : LORVAVEX.MINETRA.WinForms.eBookGeneralRibbonForm
    {
        /// <summary>
        /// When true, Load logs in without user input, copies the saved CurrentSettings into the
        /// controls and clicks Start itself.
        /// </summary>
        public bool IsAuto { get; set; }
        /// <summary>
        /// When true, Load skips table creation and login, shows only the resume button and
        /// rebuilds progress from the saved CurrentSettings; the timer then closes the form without
        /// keep-alive navigation.
        /// </summary>
        public bool RetryProcess { get; set; }
        /// <summary>
        /// Set only by Stop; read in the DocumentCompleted finally block to store the
        /// stopped-by-user comment once the search reaches SearchFinished.
        /// </summary>
        private bool IsCancelledByUser = false;
        /// <summary>
        /// Created in Load and never added to the form, so it navigates invisibly; every search
        /// step and keep-alive refresh runs through it and its DocumentCompleted handler.
        /// </summary>
        public WebBrowser SatBrowserHide;
        /// <summary>
        /// Progress control placed in ProgressPanelControl; recreated by Start and Retry and passed
        /// to the range walkers so they can report into it.
        /// </summary>
        public AuditaNET.Controls.ctrlProgress SATProgress;

        public xANC210015()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Every failure here is caught at the end, shown and closes the form, including the third
        /// failed automatic login. CurrentStep is set to Quiet before the first early Close, so
        /// FormClosing lets those exits through.
        /// </summary>
        private void xANC210015_Load(object sender, EventArgs e)
        {
            try
            {
                CLS_SATProcess_BAL oSATProcess = new CLS_SATProcess_BAL();

                // On a resumed job the process tables already hold the earlier run, so they are
                // created only for a new run.
                if (!RetryProcess)
                    oSATProcess.CreateTablesSATProcess();

                this.FormNameBarStaticItem.Caption = this.Name;
                Classes.CLS_SATProcess.CurrentStep = Classes.CLS_SATProcess.SATStep.Quiet;

                CLS_CompaniaBAL compaBAL = new CLS_CompaniaBAL();

                CLS_CompaniaInfo compa = compaBAL.GetCompaniaInfo();

                // A missing company record ends the screen before any portal work, since the
                // header label needs its Rfc and RazonSocial.
                if (compa == null)
                {
                    MessageBox.Show("Falta configurar datos de la Empresa", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);                    
                    this.Close();
                    return;
                }

                CLS_GeneralConfig_BAL generalBAL = new CLS_GeneralConfig_BAL();
                Classes.CLS_SATProcess.GeneralConfig = generalBAL.GetGeneralConfigInfo();

                // The configuration counts as usable only with a positive Id and a non-empty
                // portal password; any failed check clears the flag.
                bool isenabled = true;

                if (Classes.CLS_SATProcess.GeneralConfig == null)
                    isenabled = false;

                if (Classes.CLS_SATProcess.GeneralConfig?.Id <= 0)
                    isenabled = false;

                if (string.IsNullOrEmpty(Classes.CLS_SATProcess.GeneralConfig?.ContrasenaSAT))
                    isenabled = false;

                if (!isenabled)
                {
                    MessageBox.Show("Falta guardar la configuración general", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);                    
                    this.Close();
                    return;
                }

                // The designer text holds two placeholders, so the label shows Rfc first and then
                // RazonSocial.
                CompanyLabelControl.Text = String.Format(CompanyLabelControl.Text, compa.Rfc, compa.RazonSocial);

                ClientsCheckEdit.Checked = AuditaNET.Classes.CLS_SATProcess.GeneralConfig.AutoImmportClient;
                SuppliersCheckEdit.Checked = AuditaNET.Classes.CLS_SATProcess.GeneralConfig.AutoImmportSupplier;
                EmployeesCheckEdit.Checked = AuditaNET.Classes.CLS_SATProcess.GeneralConfig.AutoImmportTrabajador;
                ProductsCheckEdit.Checked = AuditaNET.Classes.CLS_SATProcess.GeneralConfig.AutoImmportProduct;
                ProSupCheckEdit.Checked = AuditaNET.Classes.CLS_SATProcess.GeneralConfig.AutoImportSupplierProduct;
                ProEmpCheckEdit.Checked = AuditaNET.Classes.CLS_SATProcess.GeneralConfig.AutoImportTrabajadorProduct;
                DaysSpinEdit.Value = AuditaNET.Classes.CLS_SATProcess.GeneralConfig.IntervalDays;
                TryMounthCheckEdit.Checked = AuditaNET.Classes.CLS_SATProcess.GeneralConfig.TryMonth;
                PartDayInComboBoxEdit.Text = Classes.CLS_SATProcess.GeneralConfig.PartDay1.ToString();
                PartDayReComboBoxEdit.Text = Classes.CLS_SATProcess.GeneralConfig.PartDay2.ToString();
                InitialDateEdit.EditValue = DateTime.Today;
                FinalDateEdit.EditValue = DateTime.Today;

                // Fills the complement list; index 0 is then selected as the default entry.
                Classes.CLS_SATProcess.VerifyComplementsTable(this.ComplementsComboBoxEdit);

                this.ComplementsComboBoxEdit.SelectedIndex = 0;

                if (!RetryProcess)
                {
                    if (this.IsAuto)
                    {
                        // Each pass opens the login dialog with the attempt number. A pass
                        // succeeds only with no error message, a browser, the portal home address
                        // and the search panel element present. Example: if passes 1, 2 and 3 all
                        // fail, pass 3 throws, and the outer catch shows that and closes the
                        // form.
                        int int_attemptLogin = 0;
                        bool bol_isOk = true;
                        while (bol_isOk)
                        {
                            int_attemptLogin = int_attemptLogin + 1;

                            bool isok = true;
                            // The dialog is shrunk to 5 by 5 pixels, so the login runs practically
                            // unseen while ShowDialog blocks until it finishes.
                            xANC100013 xANC100013 = new xANC100013();
                            xANC100013.Size = new System.Drawing.Size(5, 5);
                            xANC100013.AttemptLogin = int_attemptLogin;
                            xANC100013.ShowDialog();

                            if (!String.IsNullOrEmpty(xANC100013.ErrorMessage))
                                isok = false;
                            else if (xANC100013.WebBrowserSAT == null)
                                isok = false;
                            else if (xANC100013.WebBrowserSAT != null)
                            {
                                // Landing on any other address, such as a sign-in page, counts as
                                // a failed login.
                                if (xANC100013.WebBrowserSAT.Url.ToString() != "https://portalcfdi.facturaelectronica.sat.gob.mx/")
                                    isok = false;
                                else if (xANC100013.WebBrowserSAT.Document != null)
                                {
                                    if (xANC100013.WebBrowserSAT.Document.GetElementById("ctl00_MainContent_UpnlBusqueda") == null)
                                        isok = false;
                                }
                            }

                            if (!isok && int_attemptLogin == 3)
                                throw new Exception("No se pudo iniciar sesión en SAT");

                            if (isok)
                                bol_isOk = false;                            
                        }
                    }
                    else
                    {
                        // Interactive login; a null WebSAT afterwards means there is no session,
                        // and the form is closed.
                        xANC490010 xANC490010 = new xANC490010();
                        xANC490010.ShowDialog();
                        if (xANC490010.WebSAT == null)
                            this.Close();
                    }
                }
                
                // Turns off the cross-thread access check for this form's controls, so work on
                // other threads can touch them without that exception being raised.
                CheckForIllegalCrossThreadCalls = false;
                
                // Script errors are suppressed so portal pages raise no script dialogs in this
                // hidden browser; every completed load goes to SATWebBrowser_DocumentCompleted2.
                SatBrowserHide = new WebBrowser();
                SatBrowserHide.ScriptErrorsSuppressed = true;
                SatBrowserHide.DocumentCompleted += SATWebBrowser_DocumentCompleted2;
                
                // This must come after the browser is created, because PerformClick runs Start
                // synchronously and Start navigates SatBrowserHide.
                if (this.IsAuto)
                {
                    InvoicesCheckEdit.Checked = Classes.CLS_SATProcess.CurrentSettings.SaveInvoice;
                    ReceivedCheckEdit.Checked = Classes.CLS_SATProcess.CurrentSettings.SaveReceived;
                    InitialDateEdit.DateTime = Classes.CLS_SATProcess.CurrentSettings.InitialDate;
                    FinalDateEdit.DateTime = Classes.CLS_SATProcess.CurrentSettings.FinalDate;

                    this.OverwriteCheckEdit.Checked = Classes.CLS_SATProcess.CurrentSettings.Overwrite;
                    this.KeepFilescheckEdit.Checked = Classes.CLS_SATProcess.CurrentSettings.KeepFiles;

                    if (!string.IsNullOrEmpty(Classes.CLS_SATProcess.CurrentSettings.Complement))
                        this.ComplementsComboBoxEdit.EditValue = Classes.CLS_SATProcess.GetTextFromCombo(this.ComplementsComboBoxEdit, Classes.CLS_SATProcess.CurrentSettings.Complement);

                    // Start rebuilds CurrentSettings from the controls just filled, so the
                    // restored values pass through the same checks as a manual start.
                    StartBarButtonItem.PerformClick();
                }

                // Resume mode shows only the retry button and locks the parameters, because the
                // job record and its ranges already exist.
                if (RetryProcess)
                {
                    StartBarButtonItem.Visibility = BarItemVisibility.Never;
                    StopBarButtonItem.Visibility = BarItemVisibility.Never;
                    RetryBarButtonItem.Visibility = BarItemVisibility.Always;

                    InitialDateEdit.EditValue = Classes.CLS_SATProcess.CurrentSettings.InitialDate;
                    FinalDateEdit.EditValue = Classes.CLS_SATProcess.CurrentSettings.FinalDate;
                    InvoicesCheckEdit.Checked = Classes.CLS_SATProcess.CurrentSettings.SaveInvoice;
                    ReceivedCheckEdit.Checked = Classes.CLS_SATProcess.CurrentSettings.SaveReceived;
                    if (!string.IsNullOrEmpty(Classes.CLS_SATProcess.CurrentSettings.Complement))
                        this.ComplementsComboBoxEdit.EditValue = Classes.CLS_SATProcess.GetTextFromCombo(this.ComplementsComboBoxEdit, Classes.CLS_SATProcess.CurrentSettings.Complement);                    
                    this.OverwriteCheckEdit.Checked = Classes.CLS_SATProcess.CurrentSettings.Overwrite;
                    this.KeepFilescheckEdit.Checked = Classes.CLS_SATProcess.CurrentSettings.KeepFiles;
                    ClientsCheckEdit.Checked = Classes.CLS_SATProcess.CurrentSettings.ImportClients;
                    SuppliersCheckEdit.Checked = Classes.CLS_SATProcess.CurrentSettings.ImportSuppliers;
                    EmployeesCheckEdit.Checked = Classes.CLS_SATProcess.CurrentSettings.ImportEmployes;
                    ProductsCheckEdit.Checked = Classes.CLS_SATProcess.CurrentSettings.ImportProducts;
                    ProSupCheckEdit.Checked = Classes.CLS_SATProcess.CurrentSettings.ImportSuplierProduct;
                    ProEmpCheckEdit.Checked = Classes.CLS_SATProcess.CurrentSettings.ImportEmployesProduct;

                    ParamsNavigationPane.Enabled = false;

                    // None is not in the FormClosing allow-list, so the form cannot close until
                    // the retry finishes and the timer sets Quiet.
                    Classes.CLS_SATProcess.CurrentStep = Classes.CLS_SATProcess.SATStep.None;

                    // Progress is redrawn per type, 0 for issued and 1 for received, the same
                    // codes used with SetStatusImport.
                    SATProgress = new AuditaNET.Controls.ctrlProgress(Classes.CLS_SATProcess.CurrentSettings.Id, Classes.CLS_SATProcess.CurrentSettings.InitialDate, Classes.CLS_SATProcess.CurrentSettings.FinalDate);
                    SATProgress.Dock = DockStyle.Top;
                    ProgressPanelControl.Controls.Add(SATProgress);
                    SATProgress.HideWaitPanel();
                    if (Classes.CLS_SATProcess.CurrentSettings.SaveInvoice)
                        SATProgress.Refresh(Classes.CLS_SATProcess.CurrentSettings.InitialDate, Classes.CLS_SATProcess.CurrentSettings.FinalDate, (int)Classes.CLS_SATProcess.CFDIType.Invoice);

                    if (Classes.CLS_SATProcess.CurrentSettings.SaveReceived)
                        SATProgress.Refresh(Classes.CLS_SATProcess.CurrentSettings.InitialDate, Classes.CLS_SATProcess.CurrentSettings.FinalDate, (int)Classes.CLS_SATProcess.CFDIType.Received);
                    
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.Close();
            }
        }

        /// <summary>
        /// CurrentSettings is replaced and filled before the checks run, so a rejected click still
        /// leaves the new values in the shared settings. Nothing is recorded or navigated until
        /// every check passes.
        /// </summary>
        private void StartBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            Classes.CLS_SATProcess.CurrentSettings = new CLS_SATProcess_Info();
            Classes.CLS_SATProcess.CurrentSettings.SaveInvoice = InvoicesCheckEdit.Checked;
            Classes.CLS_SATProcess.CurrentSettings.SaveReceived = ReceivedCheckEdit.Checked;
            Classes.CLS_SATProcess.CurrentSettings.InitialDate = InitialDateEdit.DateTime;
            // Widens the last day to its final second: a final day picked at midnight becomes
            // 23:59:59 of that same day, so the whole day is searched.
            Classes.CLS_SATProcess.CurrentSettings.FinalDate = FinalDateEdit.DateTime.AddDays(1).AddSeconds(-1);
            Classes.CLS_SATProcess.CurrentSettings.StartOn = DateTime.Now;
            Classes.CLS_SATProcess.CurrentSettings.EndOn = DateTime.Now;
            Classes.CLS_SATProcess.CurrentSettings.Complement = string.Empty;
            Classes.CLS_SATProcess.CurrentSettings.ProcessUser = gUsuario.Iniciales;
            Classes.CLS_SATProcess.CurrentSettings.Overwrite = this.OverwriteCheckEdit.Checked;
            Classes.CLS_SATProcess.CurrentSettings.KeepFiles = this.KeepFilescheckEdit.Checked;
            Classes.CLS_SATProcess.CurrentSettings.ImportClients = this.ClientsCheckEdit.Checked;
            Classes.CLS_SATProcess.CurrentSettings.ImportSuppliers = this.SuppliersCheckEdit.Checked;
            Classes.CLS_SATProcess.CurrentSettings.ImportEmployes = this.EmployeesCheckEdit.Checked;
            Classes.CLS_SATProcess.CurrentSettings.ImportProducts = this.ProductsCheckEdit.Checked;
            Classes.CLS_SATProcess.CurrentSettings.ImportSuplierProduct = this.ProSupCheckEdit.Checked;
            Classes.CLS_SATProcess.CurrentSettings.ImportEmployesProduct = this.ProEmpCheckEdit.Checked;
            // The advanced range options are written into the shared GeneralConfig rather than
            // into the job record.
            Classes.CLS_SATProcess.GeneralConfig.IntervalDays = Convert.ToInt32(DaysSpinEdit.Value);
            Classes.CLS_SATProcess.GeneralConfig.TryMonth = TryMounthCheckEdit.Checked;
            Classes.CLS_SATProcess.GeneralConfig.PartDay1 = Convert.ToInt32(PartDayInComboBoxEdit.Text);
            Classes.CLS_SATProcess.GeneralConfig.PartDay2 = Convert.ToInt32(PartDayReComboBoxEdit.Text);
            Classes.CLS_SATProcess.CurrentSettings.RetryImport = 1;
            Classes.CLS_SATProcess.CurrentSettings.RetryImportReceived = 1;
            // These checks compare the raw control dates, not the widened final date stored above.
            if (!InvoicesCheckEdit.Checked && !ReceivedCheckEdit.Checked)
            {
                MessageBox.Show("Seleccione el tipo de comprobante", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);                
            }
            else if (InitialDateEdit.DateTime > FinalDateEdit.DateTime)
            {
                MessageBox.Show("La fecha inicial no puede ser mayor a la fecha final", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                // A value of "-1" means no usable selection and stops the start. "0" means no
                // specific complement and is stored as an empty string, so every complement is
                // searched.
                Classes.CLS_SATProcess.CurrentSettings.Complement = Classes.CLS_SATProcess.GetValueFromCombo(this.ComplementsComboBoxEdit, this.ComplementsComboBoxEdit.Text);

                if (Classes.CLS_SATProcess.CurrentSettings.Complement == "-1")
                {
                    MessageBox.Show("Seleccione el complemento a buscar o seleccione NO APLICA para encontrar todos", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    if (Classes.CLS_SATProcess.CurrentSettings.Complement == "0")
                        Classes.CLS_SATProcess.CurrentSettings.Complement = String.Empty;

                    //Guardar el proceso
                    Classes.CLS_SATProcess.CurrentSettings.Id = CLS_SATProcess_DAL.InsertProcess(Classes.CLS_SATProcess.CurrentSettings);

                    //Si no guardo 
                    if (Classes.CLS_SATProcess.CurrentSettings.Id == 0)
                    {
                        // An Id of 0 from InsertProcess means the job row was not stored, and
                        // nothing else runs.
                        MessageBox.Show("El proceso no puede inciar.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);                        
                    }
                    else
                    {

                        // Seeds the result record and makes sure the CFDI and cancellation column
                        // sets exist before the search starts.
                        CLS_ResultSATProcess_BAL.SaveFomSATProcess(Classes.CLS_SATProcess.CurrentSettings);
                        Classes.CLS_SATProcess.VerifySATProcessCFDIColumns();
                        Classes.CLS_SATProcess.VerifySATProcessCANCColumns();

                        // Cleared for each job; the timer later turns any non-empty list into the
                        // over-500 message.
                        Classes.CLS_SATProcess.Times500Invoices = string.Empty;
                        Classes.CLS_SATProcess.Times500Received = string.Empty;

                        this.SATProgress = new AuditaNET.Controls.ctrlProgress(Classes.CLS_SATProcess.CurrentSettings.Id, Classes.CLS_SATProcess.CurrentSettings.InitialDate, Classes.CLS_SATProcess.CurrentSettings.FinalDate);
                        this.SATProgress.Dock = DockStyle.Top;
                        this.ProgressPanelControl.Controls.Add(this.SATProgress);

                        StartBarButtonItem.Enabled = false;
                        StopBarButtonItem.Enabled = true;
                        ParamsNavigationPane.Enabled = false;

                        // Queues only the checked types; SearchCFDI later takes them one at a time
                        // through GetNextType.
                        if (InvoicesCheckEdit.Checked)
                            Classes.CLS_SATProcess.AddCFDIType(Classes.CLS_SATProcess.CFDIType.Invoice);

                        if (ReceivedCheckEdit.Checked)
                            Classes.CLS_SATProcess.AddCFDIType(Classes.CLS_SATProcess.CFDIType.Received);

                        // Step and link must be set before Navigate, because the DocumentCompleted
                        // handler reads both when the home page loads and then calls SearchCFDI.
                        Classes.CLS_SATProcess.CurrentStep = Classes.CLS_SATProcess.SATStep.GoToSelectCFDIType;
                        Classes.CLS_SATProcess.CurrentLink = "https://portalcfdi.facturaelectronica.sat.gob.mx/";
                        SatBrowserHide.Navigate("https://portalcfdi.facturaelectronica.sat.gob.mx/");
                    }
                }
            }
        }

        /// <summary>
        /// Resumes only the import, with no portal search in this mode. For each saved type it
        /// resets the import status (0 issued, 1 received) and launches that import again. The
        /// timer then polls for completion.
        /// </summary>
        private void RetryBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (Classes.CLS_SATProcess.CurrentSettings.SaveInvoice)
            {
                CLS_SATProcess_DAL.SetStatusImport((int)Classes.CLS_SATProcess.CFDIType.Invoice, Classes.CLS_SATProcess.CurrentSettings.Id, false);
                Classes.CLS_SATProcess.LaunchImport();
            }

            if (Classes.CLS_SATProcess.CurrentSettings.SaveReceived)
            {
                CLS_SATProcess_DAL.SetStatusImport((int)Classes.CLS_SATProcess.CFDIType.Received, Classes.CLS_SATProcess.CurrentSettings.Id, false);
                Classes.CLS_SATProcess.LaunchImportReceived();
            }

            // Disabling the button keeps a second set of imports from being launched while the
            // first runs.
            RetryBarButtonItem.Enabled = false;
            this.ResultTimer.Enabled = true;
            this.ResultTimer.Start();

            // The old progress control is dropped and the panel cleared, so the new control starts
            // from the current stored state.
            this.SATProgress = null;
            this.ProgressPanelControl.Controls.Clear();
            this.SATProgress = new AuditaNET.Controls.ctrlProgress(Classes.CLS_SATProcess.CurrentSettings.Id, Classes.CLS_SATProcess.CurrentSettings.InitialDate, Classes.CLS_SATProcess.CurrentSettings.FinalDate);
            this.SATProgress.Dock = DockStyle.Top;
            this.ProgressPanelControl.Controls.Add(this.SATProgress);

            if (Classes.CLS_SATProcess.CurrentSettings.SaveInvoice)
                this.SATProgress.Refresh(Classes.CLS_SATProcess.CurrentSettings.InitialDate, Classes.CLS_SATProcess.CurrentSettings.FinalDate, (int)Classes.CLS_SATProcess.CFDIType.Invoice);

            if (Classes.CLS_SATProcess.CurrentSettings.SaveReceived)
                this.SATProgress.Refresh(Classes.CLS_SATProcess.CurrentSettings.InitialDate, Classes.CLS_SATProcess.CurrentSettings.FinalDate, (int)Classes.CLS_SATProcess.CFDIType.Received);
        }

        #region "Script- SATWebBrowser_DocumentCompleted2"

        /// <summary>
        /// Drives the search one page load at a time. The step and link set before each Navigate
        /// decide what this load does. If a step is left unchanged, the same case runs again on the
        /// next load of that link.
        /// </summary>
        private void SATWebBrowser_DocumentCompleted2(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                // The return still runs the finally block, so end-of-search handling fires even
                // when a load has no document.
                if (SatBrowserHide.Document == null)
                {
                    return;
                }

                // Landing on either sign-in page means the session was lost; throwing moves the
                // job to SearchFailed through the catch.
                if (SatBrowserHide.Url.ToString().Contains("https://cfdiau.sat.gob.mx/nidp/lofc.jsp") || SatBrowserHide.Url.ToString().Contains("https://cfdiau.sat.gob.mx/nidp/wsfed/ep?id=SATUPCFDiCon"))
                {
                    throw new Exception("La sesión con el SAT expiró, el SAT no respondió.");
                }

                switch (Classes.CLS_SATProcess.CurrentStep)
                {                    
                    case Classes.CLS_SATProcess.SATStep.GoToSelectCFDIType:
                        // From the home page, if another queued type remains, SearchCFDI opens its
                        // query page. Otherwise searching ends here, and the finally block calls
                        // ShowResults within this same call.
                        if (Classes.CLS_SATProcess.CurrentLink == "https://portalcfdi.facturaelectronica.sat.gob.mx/" && Classes.CLS_SATProcess.CanFindCFDIType())
                            SearchCFDI();
                        else
                            Classes.CLS_SATProcess.CurrentStep = Classes.CLS_SATProcess.SATStep.SearchFinished;
                        break;
                    case Classes.CLS_SATProcess.SATStep.IntoSelectCFDIType:
                        // Work runs only when the loaded link matches the current type, so a page
                        // for the other type does nothing.
                        if (Classes.CLS_SATProcess.CurrentLink == "https://portalcfdi.facturaelectronica.sat.gob.mx/ConsultaEmisor.aspx/" &&
                            Classes.CLS_SATProcess.CurrentCFDIType == Classes.CLS_SATProcess.CFDIType.Invoice)
                            GetInvoices();

                        if (Classes.CLS_SATProcess.CurrentLink == "https://portalcfdi.facturaelectronica.sat.gob.mx/ConsultaReceptor.aspx/" &&
                            Classes.CLS_SATProcess.CurrentCFDIType == Classes.CLS_SATProcess.CFDIType.Received)
                            GetReceived();
                        break;
                }
            }
            catch (Exception ex)
            {
                // The exception text becomes the job comment that is shown to the user and stored
                // by ShowResults. A keep-alive load (OnlyRefresh) comes after the search ended, so
                // a lost session there is not reported again on every tick.
                if (Classes.CLS_SATProcess.CurrentStep != Classes.CLS_SATProcess.SATStep.OnlyRefresh)
                {
                    Classes.CLS_SATProcess.CurrentStep = Classes.CLS_SATProcess.SATStep.SearchFailed;
                    Classes.CLS_SATProcess.CurrentSettings.Comments = ex.Message;
                }
            }
            finally
            {
                // These checks run on every page load, so the step must leave SearchFinished or
                // SearchFailed before the next navigation. The timer sets OnlyRefresh before
                // navigating, which keeps ShowResults from repeating.
                if (Classes.CLS_SATProcess.CurrentStep == Classes.CLS_SATProcess.SATStep.SearchFinished)
                {
                    Classes.CLS_SATProcess.CurrentSettings.Comments = string.Empty;
                    if (this.IsCancelledByUser)
                        Classes.CLS_SATProcess.CurrentSettings.Comments = "Proceso detenido por el usuario";
                    
                    ShowResults();
                }

                if (Classes.CLS_SATProcess.CurrentStep == Classes.CLS_SATProcess.SATStep.SearchFailed)
                {

                    // Placeholder {1} is a newline, so the error text from {0} appears on its own
                    // line.
                    MessageBox.Show(String.Format("Error durante la búsqueda, el proceso se detendrá después de descargar e importar los encontrados.{1}Error: {0}", Classes.CLS_SATProcess.CurrentSettings.Comments, "\n")
                                                                , "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);                    
                    ShowResults();
                }

                // Keep-alive loads come from the timer. If one lands on a lost-session page, the
                // check above throws and the load stores no cookie.
                if (Classes.CLS_SATProcess.CurrentStep == Classes.CLS_SATProcess.SATStep.OnlyRefresh)
                {
                    if (SatBrowserHide.Document.Url.ToString() == "https://portalcfdi.facturaelectronica.sat.gob.mx/")
                    {
                        //Es necesario recordatr al SAT que el identificador de sessión está hay por que sino nos marca como inactivos
                        string s_cookieJalao = XMLSATHandler.getCookie(SatBrowserHide.Document.Url.ToString());
                        CLS_SATProcess_DAL.SetCookieToProcces(Classes.CLS_SATProcess.CurrentSettings.Id, s_cookieJalao);
                    }
                }
            }
            
        }

        #endregion

        #region "Métodos"

        /// <summary>
        /// Handles one load of the issued-invoice query page; it walks one date range per pass
        /// until the range flag shows the type is done.
        /// </summary>
        private void GetInvoices()
        {
            Classes.CLS_SATProcess.CurrentCFDIType = Classes.CLS_SATProcess.CFDIType.Invoice;
            Classes.CLS_SATProcess pro = new Classes.CLS_SATProcess();
            // A non-empty string from SelectByDate stops this pass. The step stays
            // IntoSelectCFDIType, so the next load of this page runs it again.
            if (!String.IsNullOrEmpty(Classes.CLS_SATProcess.SelectByDate(SatBrowserHide)))
            {
                return;
            }

            // Ranges are seeded from the job dates only while ExpiredNumClickSearch is false; a
            // pass made while it is true keeps the existing ranges.
            if (!Classes.CLS_SATProcess.ExpiredNumClickSearch)
                Classes.CLS_SATProcess.SetInitialsRanksInvoice(Classes.CLS_SATProcess.CurrentSettings.InitialDate, Classes.CLS_SATProcess.CurrentSettings.FinalDate, Classes.CLS_SATProcess.CFDIType.Invoice);

            //Obtener el siguiente rango
            pro.NextRankInvoice(SatBrowserHide, SATProgress);

            //Si ya no se busco en el SAT el rango
            if (!Classes.CLS_SATProcess.ExpiredNumClickSearch)
            {
                // Reached only when ExpiredNumClickSearch is still false after NextRankInvoice.
                // Going home with GoToSelectCFDIType makes the next load pick the next queued type
                // or finish.
                Classes.CLS_SATProcess.SetCFDITypeAsFinished(Classes.CLS_SATProcess.CFDIType.Invoice);
                Classes.CLS_SATProcess.CurrentStep = Classes.CLS_SATProcess.SATStep.GoToSelectCFDIType;
                Classes.CLS_SATProcess.CurrentLink = "https://portalcfdi.facturaelectronica.sat.gob.mx/";
                SatBrowserHide.Navigate("https://portalcfdi.facturaelectronica.sat.gob.mx/");
            }
        }

        /// <summary>
        /// Same flow as GetInvoices for received invoices, using ExpiredNumClickSearchReceived,
        /// SetInitialsRanksReceived and NextRankReceived.
        /// </summary>
        private void GetReceived()
        {
            Classes.CLS_SATProcess.CurrentCFDIType = Classes.CLS_SATProcess.CFDIType.Received;
            Classes.CLS_SATProcess pro = new Classes.CLS_SATProcess();

            if (!String.IsNullOrEmpty(Classes.CLS_SATProcess.SelectByDate(SatBrowserHide)))
            {
                return;
            }

            if (!Classes.CLS_SATProcess.ExpiredNumClickSearchReceived)
                Classes.CLS_SATProcess.SetInitialsRanksReceived(Classes.CLS_SATProcess.CurrentSettings.InitialDate, Classes.CLS_SATProcess.CurrentSettings.FinalDate, Classes.CLS_SATProcess.CFDIType.Received);

            //Obtener el siguiente rango
            pro.NextRankReceived(SatBrowserHide, SATProgress);

            //Si ya no se busco en el SAT el rango
            if (!Classes.CLS_SATProcess.ExpiredNumClickSearchReceived)
            {
                Classes.CLS_SATProcess.SetCFDITypeAsFinished(Classes.CLS_SATProcess.CFDIType.Received);
                Classes.CLS_SATProcess.CurrentStep = Classes.CLS_SATProcess.SATStep.GoToSelectCFDIType;
                Classes.CLS_SATProcess.CurrentLink = "https://portalcfdi.facturaelectronica.sat.gob.mx/";
                SatBrowserHide.Navigate("https://portalcfdi.facturaelectronica.sat.gob.mx/");
            }
        }        

        /// <summary>
        /// GetNextType chooses the type, and its query page becomes CurrentLink, which the
        /// IntoSelectCFDIType case compares on the next load.
        /// </summary>
        private void SearchCFDI()
        {
            Classes.CLS_SATProcess.CurrentCFDIType = Classes.CLS_SATProcess.GetNextType();
            if (Classes.CLS_SATProcess.CurrentCFDIType == Classes.CLS_SATProcess.CFDIType.Invoice)
                Classes.CLS_SATProcess.CurrentLink = "https://portalcfdi.facturaelectronica.sat.gob.mx/ConsultaEmisor.aspx/";

            if (Classes.CLS_SATProcess.CurrentCFDIType == Classes.CLS_SATProcess.CFDIType.Received)
                Classes.CLS_SATProcess.CurrentLink = "https://portalcfdi.facturaelectronica.sat.gob.mx/ConsultaReceptor.aspx/";

            Classes.CLS_SATProcess.CurrentStep = Classes.CLS_SATProcess.SATStep.IntoSelectCFDIType;
            SatBrowserHide.Navigate(Classes.CLS_SATProcess.CurrentLink);
        }

        /// <summary>
        /// Stores the end of the search with its comment, updates the job totals and starts the
        /// five-second poll; downloads and imports may still be running.
        /// </summary>
        private void ShowResults()
        {                        
            CLS_SATProcess_DAL.SetFinishSearchToProcces(Classes.CLS_SATProcess.CurrentSettings.Id, Classes.CLS_SATProcess.CurrentSettings.Comments);            
            CLS_ResultSATProcess_BAL.UpdateAmounts(Classes.CLS_SATProcess.CurrentSettings.Id);
            this.ResultTimer.Enabled = true;
            this.ResultTimer.Start();
        }

        #endregion

        #region "Eventos Verificar que se cierre el form"

        /// <summary>
        /// Closing is allowed only while idle, after the search ended or failed, or during
        /// keep-alive refreshes. During setup, retry or an active search step the close is
        /// cancelled.
        /// </summary>
        private void xANC210015_FormClosing(object sender, FormClosingEventArgs e)
        {
            bool bol_OK = false;
            if ((Classes.CLS_SATProcess.CurrentStep == Classes.CLS_SATProcess.SATStep.Quiet) || 
                (Classes.CLS_SATProcess.CurrentStep == Classes.CLS_SATProcess.SATStep.SearchFinished) || 
                (Classes.CLS_SATProcess.CurrentStep == Classes.CLS_SATProcess.SATStep.SearchFailed))
                bol_OK = true;

            if (Classes.CLS_SATProcess.CurrentStep == Classes.CLS_SATProcess.SATStep.OnlyRefresh)
                bol_OK = true;

            if (!bol_OK)
            {
                MessageBox.Show("No puede detener el proceso en este momento. [En ejecución]", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
            }
        }

        #endregion

        #region "Timer"

        /// <summary>
        /// On each tick, a stage counts as complete when its stored flag says finished or its
        /// in-memory running flag is false. Example: if the download and the issued import are
        /// finished but the received import is still running, polling continues.
        /// </summary>
        private void ResultTimer_Tick(object sender, EventArgs e)
        {
            bool DownCompleted = false;
            bool ImportCompleted = false;
            bool ImportReceivedCompleted = false;

            if (CLS_SATProcess_DAL.IsDownloadFinished(Classes.CLS_SATProcess.CurrentSettings.Id) || Classes.CLS_SATProcess.DownloadRunning == false)
                DownCompleted = true;

            if (CLS_SATProcess_DAL.IsImportFinished(Classes.CLS_SATProcess.CurrentSettings.Id) || Classes.CLS_SATProcess.ImportRunning == false)
                ImportCompleted = true;

            if (CLS_SATProcess_DAL.IsImportReceivedFinished(Classes.CLS_SATProcess.CurrentSettings.Id) || Classes.CLS_SATProcess.ImportReceivedRunning == false)
                ImportReceivedCompleted = true;

            // Once all three stages are done, the job is closed out, the timer stops and the form
            // closes.
            if (DownCompleted && ImportCompleted && ImportReceivedCompleted)
            {
                StartBarButtonItem.Enabled = true;
                CLS_SATProcess_DAL.SetEndTimeToProcces(Classes.CLS_SATProcess.CurrentSettings.Id, DateTime.Now);

                string strtimes500 = String.Empty;

                // Substring drops the last character of each non-empty list before the list is put
                // into the message.
                if (!string.IsNullOrEmpty(Classes.CLS_SATProcess.Times500Invoices))
                    strtimes500 = strtimes500 + "Mas de 500 comprobantes emitidos en " + Classes.CLS_SATProcess.Times500Invoices.Substring(0, Classes.CLS_SATProcess.Times500Invoices.Length - 1) + ". No se pueden importar.";

                if (!string.IsNullOrEmpty(Classes.CLS_SATProcess.Times500Received))
                    strtimes500 = strtimes500 + " Mas de 500 comprobantes recibidos en " + Classes.CLS_SATProcess.Times500Received.Substring(0, Classes.CLS_SATProcess.Times500Received.Length - 1) + ". No se pueden importar.";

                // The over-500 note is stored only when the job has no other comment, so a failure
                // or user-stop comment is kept as it is.
                if (!string.IsNullOrEmpty(strtimes500))
                    if (string.IsNullOrEmpty(Classes.CLS_SATProcess.CurrentSettings.Comments))
                        CLS_SATProcess_DAL.AddMssgToProcess(Classes.CLS_SATProcess.CurrentSettings.Id, strtimes500);

                // The downloaded XML folders belong to this job and are named by its Id under each
                // configured folder.
                if (!Classes.CLS_SATProcess.CurrentSettings.KeepFiles)
                {
                    try
                    {
                        string o_folderinvoices = System.IO.Path.Combine(System.IO.Path.GetFullPath(Classes.CLS_SATProcess.GeneralConfig.FolderFacturasEmitidas), Classes.CLS_SATProcess.CurrentSettings.Id.ToString());
                        string o_folderreceived = System.IO.Path.Combine(System.IO.Path.GetFullPath(Classes.CLS_SATProcess.GeneralConfig.FolderFacturasRecibidas), Classes.CLS_SATProcess.CurrentSettings.Id.ToString());

                        // The folders stay whenever CanRetryProcess is true. Directory.Delete
                        // without the recursive flag removes only an empty folder; a non-empty one
                        // throws, and the empty catch leaves it in place.
                        if (!CLS_SATProcess_DAL.CanRetryProcess(Classes.CLS_SATProcess.CurrentSettings.Id))
                        {
                            if (System.IO.Directory.Exists(o_folderinvoices))
                                System.IO.Directory.Delete(o_folderinvoices);

                            if (System.IO.Directory.Exists(o_folderreceived))
                                System.IO.Directory.Delete(o_folderreceived);
                        }
                    }
                    catch
                    {
                    }
                }


                Classes.CLS_SATProcess.LaunchReport();

                ResultTimer.Stop();

                // A resumed job returns to Quiet so that the Close below passes FormClosing; a
                // normal job is already in an allowed step.
                if (this.RetryProcess)
                    Classes.CLS_SATProcess.CurrentStep = Classes.CLS_SATProcess.SATStep.Quiet;

                this.Close();
            }
            else
            {
                // While waiting, a normal job reloads the portal home page on each tick. The
                // OnlyRefresh step makes the handler store the session cookie instead of
                // searching.
                if (!this.RetryProcess)
                {
                    Classes.CLS_SATProcess.CurrentStep = Classes.CLS_SATProcess.SATStep.OnlyRefresh;
                    SatBrowserHide.Navigate("https://portalcfdi.facturaelectronica.sat.gob.mx/");
                }
                
            }            
        }        

        #endregion

        /// <summary>
        /// Stopping ends only the search. It marks every range processed and every type finished in
        /// the shared state, and downloads and imports of what was found keep running. The
        /// user-stop comment is applied once the search reaches SearchFinished.
        /// </summary>
        private void StopBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            string stralert = "Al detener el proceso, se cancelará la búsqueda, sin embargo la descarga e importación continuará con los comprobantes encontrados hasta el momento." + "\n" + "¿Realmente desea detenerlo?";
            DialogResult result = MessageBox.Show(stralert, "Confirmar", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                Classes.CLS_SATProcess.SetAllRanksAsProcessed();
                Classes.CLS_SATProcess.SetAllCFDITypeAsFinished();
                StopBarButtonItem.Enabled = false;
                IsCancelledByUser = true;
            }
        }
    }
}
