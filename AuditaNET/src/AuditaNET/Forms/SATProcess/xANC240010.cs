/*
 * Searches the SAT portal for cancelled vouchers through a hidden WebBrowser, run as a state
 * machine held in the static CLS_SATProcess.CurrentStep and CurrentLink. Load checks the company
 * record, loads the general config and logs in. In automatic mode it retries a silent login, then
 * copies the saved settings into the editors and clicks Start; otherwise it shows the certificate
 * dialog. Start builds CurrentSettings, queues the chosen CFDI types and opens the portal root.
 * Each DocumentCompleted then moves one step: pick the next type, query its date ranges, return to
 * the root, log out, and finally show results, launch a child process or exit. Because the handler
 * reads the shared static step and link, both must be set before every Navigate call.
 */
using System;
using DevExpress.XtraSplashScreen;
using LORVAVEX.PROCNASA.GLOBAL;
using LORVAVEX.MINETRA.WinForms;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.SATProcess;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.SATProcess;
using System.Data;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
using System.Windows.Forms;
using LORVAVEX.PROCNASA.BusinessLayer;
using System.Collections.Generic;
using LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer;
using AuditaNET.Classes;
using LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects;
using System.Diagnostics;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.DefaultBooks;

namespace AuditaNET.Forms.SATProcess
{
    public partial class xANC240010 : eBookGeneralRibbonForm
    {

        #region fields
        /// <summary>
        /// Loaded in Start only when SolicitudId is above zero. At the end of a run the completion
        /// handler reads it to choose between launching the download report and exiting the
        /// application.
        /// </summary>
        private LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.SATWSProcess.CLS_SolicitudInfo Solicitud;

        /// <summary>
        /// When true, Load retries the silent login up to three times, copies the saved settings
        /// into the editors and starts the search itself. ShowResults then skips its message box
        /// and its report.
        /// </summary>
        public bool IsAuto { get; set; }
        /// <summary>
        /// The constructor sets this to true. When it is true, a finished or failed run ends in
        /// ShowResults; when false, the loaded Solicitud decides what happens.
        /// </summary>
        public bool showResult { get; set; }
        /// <summary>
        /// Only values above zero load a request in Start or start the child process in
        /// ShowResultsByDownload.
        /// </summary>
        public int SolicitudId { get; set; }

        /// <summary>
        /// Created in Load and never added to the form. All portal navigation goes through it, and
        /// its DocumentCompleted event drives every step of the run.
        /// </summary>
        public WebBrowser SatBrowserHide;

        /// <summary>
        /// Created by Start on the first pass only and passed to NextRankInvoice and
        /// NextRankReceived so they can report progress.
        /// </summary>
        public Controls.ctrlProgress SATProgress;

        /// <summary>
        /// Created lazily by MessageToSplash and disposed by CloseSplash.
        /// </summary>
        private SplashScreenManager splash;

        /// <summary>
        /// Chooses the size of the login dialog: 800x600 when true, 5x5 otherwise.
        /// </summary>
        public bool TestMode { get; set; }

        /// <summary>
        /// Asks for a second pass. It is passed to the progress control, and it makes ShowResults
        /// run CancellValidInProcess.
        /// </summary>
        public bool SearchCancelledInProcess { get; set; }
        /// <summary>
        /// Set to true by the completion handler when the first pass reaches the root with no types
        /// left. Start then clears the shared tables instead of adding a new progress control.
        /// </summary>
        public bool SearchingCancelledInProcess { get; set; }

        #endregion


        #region initial
        /// <summary>
        /// showResult defaults to true, so a caller that never sets it gets the interactive result
        /// path.
        /// </summary>
        public xANC240010()
        {
            InitializeComponent();
            showResult = true;
        }

        /// <summary>
        /// Any exception here, including the one thrown after the third failed login, lands in the
        /// catch, which closes the form.
        /// </summary>
        private void xANC240010_Load(object sender, EventArgs e)
        {
            try
            {
                FormNameBarStaticItem.Caption = this.Name;
                // Setting the step to Quiet lets FormClosing allow the close if Load aborts early.
                CLS_SATProcess.CurrentStep = CLS_SATProcess.SATStep.Quiet;
                CLS_CompaniaBAL companiaBAL = new CLS_CompaniaBAL();
                CLS_CompaniaInfo companiaInfo = companiaBAL.GetCompaniaInfo();

                // A missing company, or one whose Id is zero or less, closes the form before any
                // login is tried.
                if (!(companiaInfo != null && companiaInfo.Id > 0))
                {
                    MessageBox.Show("Falta configurar datos de esta Empresa", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.Close();
                    return;
                }

                // The label text holds {0} and {1}, which are replaced by the RFC and the company
                // name. The placeholders are gone after this, so formatting a second time would
                // change nothing.
                CompanyLabelControl.Text = string.Format(CompanyLabelControl.Text, companiaInfo.Rfc, companiaInfo.RazonSocial);

                LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.CLS_GeneralConfig_BAL generalConfig_BAL = new LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.CLS_GeneralConfig_BAL();

                // Stored statically so the search code can read it. Start later overwrites
                // IntervalDays, TryMonth and both PartDay values.
                CLS_SATProcess.GeneralConfig = generalConfig_BAL.GetGeneralConfigInfo();

                // Both dates default to today. Start later stretches the final date to the last
                // second of that day.
                InitialDateEdit.EditValue = DateTime.Today;
                FinalDateEdit.EditValue = DateTime.Today;

                CLS_SATProcess.VerifyComplementsTable(ComplementsComboBoxEdit);
                // Index 0 is selected first. Start maps a combo value of "0" to an empty
                // complement, meaning no filter, and rejects "-1".
                ComplementsComboBoxEdit.SelectedIndex = 0;

                #region eFirma

                
                // Each pass creates a new login dialog and gives it the attempt number. The loop
                // leaves on the first success, or by throwing on the third failure.
                if (IsAuto)
                {
                    int attempt = 0;
                    bool flag = true; //get out of the loop
                    while (flag)
                    {
                        attempt = attempt + 1;

                        bool IniciarSesionSAT = true;
                        
                        xANC100013 login = new xANC100013();

                        if (TestMode)
                            login.Size = new System.Drawing.Size(800, 600);
                        else
                            login.Size = new System.Drawing.Size(5, 5);


                        login.AttemptLogin = attempt;
                        login.ShowDialog();

                        // A login counts as failed on any of these: an error message, no browser,
                        // a browser not at the portal root, or a browser at the root whose page
                        // lacks the element with id ctl00_MainContent_UpnlBusqueda. The last check
                        // applies because the trailing else binds to the URL comparison.
                        if (!string.IsNullOrEmpty(login.ErrorMessage))
                        {
                            IniciarSesionSAT = false;
                        }
                        else if (login.WebBrowserSAT == null)
                            IniciarSesionSAT = false;
                        else if (login.WebBrowserSAT != null)
                            if (login.WebBrowserSAT.Url.ToString() != "https://portalcfdi.facturaelectronica.sat.gob.mx/")
                                IniciarSesionSAT = false;
                        else if (login.WebBrowserSAT != null)
                            if (login.WebBrowserSAT.Document != null)
                                if (login.WebBrowserSAT.Document.GetElementById("ctl00_MainContent_UpnlBusqueda") == null)
                                    IniciarSesionSAT = false;
                        // The dialog is disposed on every attempt. The next attempt builds a fresh
                        // one.
                        login.Dispose();


                        // Trace: attempts 1 and 2 fail and the loop repeats; attempt 3 fails, so
                        // the error is mailed and the exception goes to Load's catch, which closes
                        // the form.
                        if ((!IniciarSesionSAT) && attempt == 3)
                        {
                            SendMailLoginFail(login.ErrorMessage);
                            throw new Exception("No se pudo iniciar sesión en SAT");
                        }

                        if (IniciarSesionSAT)
                            flag = false;
                    }

                    
                }
                else
                {
                    // Interactive mode shows the certificate dialog once. If the static WebSAT is
                    // still null afterwards, the form is asked to close.
                    xANC490010 cerConfigSAT = new xANC490010();
                    cerConfigSAT.ShowDialog();

                    if (xANC490010.WebSAT == null)
                        this.Close();
                }

                #endregion


                Control.CheckForIllegalCrossThreadCalls = false;
                // The browser suppresses script errors, so portal scripts raise no dialogs. Every
                // completed page is routed to SATWebBrowser_DocumentCompleted2.
                SatBrowserHide = new WebBrowser();
                SatBrowserHide.ScriptErrorsSuppressed = true;
                SatBrowserHide.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(SATWebBrowser_DocumentCompleted2);

                if (IsAuto)
                {

                    // The saved settings go into the editors because Start rebuilds
                    // CurrentSettings from the editors, not from the old settings object.
                    // PerformClick then runs Start directly.
                    InvoicesCheckEdit.Checked = CLS_SATProcess.CurrentSettings.SaveInvoice;
                    ReceivedCheckEdit.Checked = CLS_SATProcess.CurrentSettings.SaveReceived;
                    InitialDateEdit.DateTime = CLS_SATProcess.CurrentSettings.InitialDate;
                    FinalDateEdit.DateTime = CLS_SATProcess.CurrentSettings.FinalDate;
                    StartBarButtonItem.PerformClick();

                   
                }

            }
            catch (Exception)
            {
                this.Close();
            }
        }

        #endregion


        #region Inicio
        /// <summary>
        /// CurrentSettings and the GeneralConfig overrides are replaced before any validation, so
        /// even a click that is then rejected leaves new settings behind.
        /// </summary>
        private void StartBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

            CLS_SATProcess.CurrentSettings = new CLS_SATProcess_Info();
            CLS_SATProcess.CurrentSettings.SaveInvoice = InvoicesCheckEdit.Checked;
            CLS_SATProcess.CurrentSettings.SaveReceived = ReceivedCheckEdit.Checked;
            CLS_SATProcess.CurrentSettings.InitialDate = InitialDateEdit.DateTime;
            // Makes the final date inclusive: a day at 00:00:00 plus one day minus one second
            // becomes 23:59:59 of that same day.
            CLS_SATProcess.CurrentSettings.FinalDate = FinalDateEdit.DateTime.AddDays(1).AddSeconds(-1);
            CLS_SATProcess.CurrentSettings.StartOn = DateTime.Now;
            CLS_SATProcess.CurrentSettings.EndOn = DateTime.Now;
            CLS_SATProcess.CurrentSettings.Complement = string.Empty;
            CLS_SATProcess.CurrentSettings.ProcessUser = gUsuario.Iniciales;
            // These four values are forced on every click and replace whatever Load read from the
            // stored general config.
            CLS_SATProcess.GeneralConfig.IntervalDays = 31;
            CLS_SATProcess.GeneralConfig.TryMonth = true;
            CLS_SATProcess.GeneralConfig.PartDay1 = 1;
            CLS_SATProcess.GeneralConfig.PartDay2 = 1;

            // Checks run in order: at least one type, then the start date not after the end date,
            // then the complement. Each failure only shows a message.
            if ((!InvoicesCheckEdit.Checked) &&
                (!ReceivedCheckEdit.Checked))
            {
                MessageBox.Show("Seleccione el tipo de comprobante", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (InitialDateEdit.DateTime > FinalDateEdit.DateTime)
            {
                MessageBox.Show("La fecha inicial no puede ser mayor a la fecha final", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                //Complementos
                CLS_SATProcess.CurrentSettings.Complement = CLS_SATProcess.GetValueFromCombo(ComplementsComboBoxEdit, ComplementsComboBoxEdit.Text);
                // A value of "-1" means no valid complement was chosen. A value of "0" means no
                // filter and is turned into an empty string below.
                if (CLS_SATProcess.CurrentSettings.Complement == "-1")
                {
                    MessageBox.Show("Seleccione el complemento a buscar o seleccione NO APLICA para encontrar todos", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    if (CLS_SATProcess.CurrentSettings.Complement == "0")
                        CLS_SATProcess.CurrentSettings.Complement = string.Empty;

                    // Set whatever types are checked, because this form only searches cancelled
                    // vouchers.
                    CLS_SATProcess.SearchCancelled = true;//No importa Facturas o Recibidos Solo Cancelados

                    // Checks the three column tables before any navigation.
                    CLS_SATProcess.VerifySATProcessCFDIColumns();
                    CLS_SATProcess.VerifySATProcessCANCColumns();
                    CLS_SATProcess.VerifyCANCEnProcesoColumns();

                    // Cleared so that ShowResults reports only the ranges from this run that went
                    // over 500 results.
                    CLS_SATProcess.Times500Invoices = string.Empty;
                    CLS_SATProcess.Times500Received = string.Empty;

                    // The first pass adds a progress control. SearchBothCFDIType is true when both
                    // boxes have the same checked state; validation already rejected both
                    // unchecked. A second pass keeps the existing control and only clears the
                    // shared tables.
                    if (!SearchingCancelledInProcess)
                    {
                        SATProgress = new Controls.ctrlProgress(CLS_SATProcess.CurrentSettings.Id, CLS_SATProcess.CurrentSettings.InitialDate, CLS_SATProcess.CurrentSettings.FinalDate);
                        SATProgress.SearchCancelled = true; //No importa Facturas o Recibidos Solo Cancelados
                        SATProgress.SearchBothCFDIType = InvoicesCheckEdit.Checked == ReceivedCheckEdit.Checked;
                        SATProgress.SearchCancelledInProcess = SearchCancelledInProcess;
                        SATProgress.Dock = DockStyle.Top;
                        ProgressPanelControl.Controls.Add(SATProgress);
                    }
                    else
                    {
                        CLS_SATProcess.CFDITypeSelected.Rows.Clear();
                        CLS_SATProcess.AllRanks.Rows.Clear();
                        if (CLS_SATProcess.MonthsOfReceived != null && CLS_SATProcess.MonthsOfReceived.Rows.Count > 0)
                            CLS_SATProcess.MonthsOfReceived.Rows.Clear();
                    }

                    // Both stay disabled while the browser works. Only the completion handler
                    // enables the button again, and only to start the second pass.
                    StartBarButtonItem.Enabled = false;
                    ParamsNavigationPane.Enabled = false;

                    // Queues the types that GetNextType later hands out, one per visit to the
                    // portal root.
                    if (InvoicesCheckEdit.Checked)
                        CLS_SATProcess.AddCFDIType(CLS_SATProcess.CFDIType.Invoice);

                    if (ReceivedCheckEdit.Checked)
                        CLS_SATProcess.AddCFDIType(CLS_SATProcess.CFDIType.Received);

                    //Inicio de proceso: Primero seleccionar tipo de CFDI
                    CLS_SATProcess.CurrentStep = CLS_SATProcess.SATStep.GoToSelectCFDIType;
                    // The link is set before Navigate because the completion handler compares
                    // CurrentLink, not the browser URL.
                    CLS_SATProcess.CurrentLink = "https://portalcfdi.facturaelectronica.sat.gob.mx/";
                    SatBrowserHide.Navigate("https://portalcfdi.facturaelectronica.sat.gob.mx/");


                    try
                    {
                        // If loading the request fails, Solicitud stays null, so the end of the
                        // run neither launches the download nor exits the application.
                        if (this.SolicitudId > 0)
                            Solicitud = new LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.SATWSProcess.CLS_Solicitud_BAL().GetEntityObject(this.SolicitudId);
                    }
                    catch (Exception)
                    {
                        //Error al recuperar datos de la solicitud
                    }
                }
            }

        }
        #endregion



        #region Event
        /// <summary>
        /// Runs once per completed page and acts on the current step. Each branch either navigates
        /// again or sets a step that the finally block turns into results.
        /// </summary>
        private void SATWebBrowser_DocumentCompleted2(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                // Does nothing while the browser has no document.
                if (SatBrowserHide.Document == null)
                    return;

                switch (CLS_SATProcess.CurrentStep)
                {
                    case CLS_SATProcess.SATStep.GoToSelectCFDIType: //Se inicio el proceso pero todavia no escoge ningun tipo de CFDI 

                        // At the root with a type still to do, it starts that type. When none are
                        // left, the first pass of a two-pass run marks itself finished without
                        // logging out; any other run logs out.
                        if (CLS_SATProcess.CurrentLink == "https://portalcfdi.facturaelectronica.sat.gob.mx/" && CLS_SATProcess.CanFindCFDIType())
                        {
                            SearchCFDI();
                        }
                        else
                        {
                            //cerrar sesion i lanzar modificado y cancelado 
                            if (SearchCancelledInProcess && (!SearchingCancelledInProcess))
                            {
                                // CurrentLink is still the root here, so the finally block takes
                                // its second-pass branch and clicks Start again.
                                CLS_SATProcess.CurrentStep = CLS_SATProcess.SATStep.SearchFinished;
                                SearchingCancelledInProcess = true;
                            }
                            else
                                CloseSessionSAT();
                        }
                        break;
                    case CLS_SATProcess.SATStep.IntoSelectCFDIType: //Ya escogio el tipo de CFDI (Emitido or Recibido)

                        // Each link must match the current type. A link without a matching type
                        // does nothing.
                        if (CLS_SATProcess.CurrentLink == "https://portalcfdi.facturaelectronica.sat.gob.mx/ConsultaEmisor.aspx/" && CLS_SATProcess.CurrentCFDIType == CLS_SATProcess.CFDIType.Invoice) //si es de emitidos
                        {
                            GetInvoices();
                        }


                        if (CLS_SATProcess.CurrentLink == "https://portalcfdi.facturaelectronica.sat.gob.mx/ConsultaReceptor.aspx/" && CLS_SATProcess.CurrentCFDIType == CLS_SATProcess.CFDIType.Received) //si es de recibidos
                        {
                            GetReceived();
                        }
                        break;

                    // CloseSessionSAT sets CurrentLink to this value before navigating, so this
                    // check passes on the completion that follows it.
                    case CLS_SATProcess.SATStep.Logout: //Cerrar sesion

                        if (CLS_SATProcess.CurrentLink == "https://cfdiau.sat.gob.mx/nidp/lofc.jsp")
                            CLS_SATProcess.CurrentStep = CLS_SATProcess.SATStep.SearchFinished;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes a failed step, and its message goes into Comments so the
                // finally block can show it.
                CLS_SATProcess.CurrentStep = CLS_SATProcess.SATStep.SearchFailed;
                CLS_SATProcess.CurrentSettings.Comments = ex.Message;
            }
            finally
            {
                // A finished step after logout ends the run. A finished step still at the root,
                // with the second pass flagged, sets the static flag, enables Start again and
                // clicks it.
                if (CLS_SATProcess.CurrentStep == CLS_SATProcess.SATStep.SearchFinished)
                {
                    CLS_SATProcess.CurrentSettings.Comments = string.Empty;
                    if (CLS_SATProcess.CurrentLink == "https://cfdiau.sat.gob.mx/nidp/lofc.jsp")
                    {
                        if (showResult)
                            ShowResults();
                        else if (Solicitud != null && Solicitud.VerReporte)
                            ShowResultsByDownload(this.SolicitudId);
                        else if (Solicitud != null && Solicitud.Id > 0)
                        {
                            // Reached when showResult is false and the request exists with
                            // VerReporte false.
                            Application.Exit();
                        }
                    }
                    else
                    {
                        if (SearchingCancelledInProcess)
                        {
                            CLS_SATProcess.SearchCancelledInProcess = true;
                            StartBarButtonItem.Enabled = true;
                            StartBarButtonItem.PerformClick();
                        }


                    }
                }
                // {1} is filled with "\n", so the error text appears on its own line. The run then
                // ends through the same result paths as a finished run, except that it never exits
                // the application.
                if (CLS_SATProcess.CurrentStep == CLS_SATProcess.SATStep.SearchFailed)
                {
                    MessageBox.Show(string.Format("Error durante la búsqueda, el proceso se detendrá.{1}Error: {0}", CLS_SATProcess.CurrentSettings.Comments, "\n"), "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    if (showResult)
                        ShowResults();
                    else if (Solicitud != null && Solicitud.VerReporte)
                        ShowResultsByDownload(this.SolicitudId);
                }
            }
        }

        /// <summary>
        /// Runs when the issued-vouchers page completes. A non-empty return from SelectByDate ends
        /// the call without changing the step or the link.
        /// </summary>
        private void GetInvoices()
        {
            //Aqui se creo la busqueda secuencial
            CLS_SATProcess.CurrentCFDIType = CLS_SATProcess.CFDIType.Invoice;
            // A new instance is needed because NextRankInvoice is an instance method.
            CLS_SATProcess cls_sat_web = new CLS_SATProcess();

            //Seleccionar los comprobantes que no están en la tabla
            if (!string.IsNullOrEmpty(CLS_SATProcess.SelectByDate(SatBrowserHide)))
                return;

            // Ranges are rebuilt from the settings only when the click limit has not expired. When
            // it has expired, NextRankInvoice goes on with the ranges already stored.
            if (!CLS_SATProcess.ExpiredNumClickSearch)
                CLS_SATProcess.SetInitialsRanksInvoice(CLS_SATProcess.CurrentSettings.InitialDate, CLS_SATProcess.CurrentSettings.FinalDate, CLS_SATProcess.CFDIType.Invoice);
             
            cls_sat_web.NextRankInvoice(SatBrowserHide, SATProgress);

            // Once the limit has not expired, the type is marked finished and the browser returns
            // to the root, where the handler picks the next type or logs out.
            if (!CLS_SATProcess.ExpiredNumClickSearch)
            {
                CLS_SATProcess.SetCFDITypeAsFinished(CLS_SATProcess.CFDIType.Invoice);
                CLS_SATProcess.CurrentStep = CLS_SATProcess.SATStep.GoToSelectCFDIType;
                CLS_SATProcess.CurrentLink = "https://portalcfdi.facturaelectronica.sat.gob.mx/";
                SatBrowserHide.Navigate("https://portalcfdi.facturaelectronica.sat.gob.mx/");
            }
        }

        /// <summary>
        /// Does the same as GetInvoices for received vouchers, using the received flags and ranges.
        /// </summary>
        private void GetReceived()
        {
            CLS_SATProcess.CurrentCFDIType = CLS_SATProcess.CFDIType.Received;
            CLS_SATProcess cls_sat_web = new CLS_SATProcess();


            //Seleccionar los comprobantes que no están en la tabla
            if (!string.IsNullOrEmpty(CLS_SATProcess.SelectByDate(SatBrowserHide)))
                return;


            if (!CLS_SATProcess.ExpiredNumClickSearchReceived)
                CLS_SATProcess.SetInitialsRanksReceived(CLS_SATProcess.CurrentSettings.InitialDate, CLS_SATProcess.CurrentSettings.FinalDate, CLS_SATProcess.CFDIType.Received);

            cls_sat_web.NextRankReceived(SatBrowserHide, SATProgress);

            if (!CLS_SATProcess.ExpiredNumClickSearchReceived)
            {
                CLS_SATProcess.SetCFDITypeAsFinished(CLS_SATProcess.CFDIType.Received);
                CLS_SATProcess.CurrentStep = CLS_SATProcess.SATStep.GoToSelectCFDIType;
                CLS_SATProcess.CurrentLink = "https://portalcfdi.facturaelectronica.sat.gob.mx/";
                SatBrowserHide.Navigate("https://portalcfdi.facturaelectronica.sat.gob.mx/");
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// The order matters: pick the type, set its link, set the step, then navigate. The
        /// completion handler checks both the step and the link.
        /// </summary>
        private void SearchCFDI()
        {
            //Una vez hecho Login y escogido previamente el tipo de CFDI se Realiza la Busqueda
            CLS_SATProcess.CurrentCFDIType = CLS_SATProcess.GetNextType();
            if (CLS_SATProcess.CurrentCFDIType == CLS_SATProcess.CFDIType.Invoice)
                CLS_SATProcess.CurrentLink = "https://portalcfdi.facturaelectronica.sat.gob.mx/ConsultaEmisor.aspx/";
            if (CLS_SATProcess.CurrentCFDIType == CLS_SATProcess.CFDIType.Received)
                CLS_SATProcess.CurrentLink = "https://portalcfdi.facturaelectronica.sat.gob.mx/ConsultaReceptor.aspx/";

            CLS_SATProcess.CurrentStep = CLS_SATProcess.SATStep.IntoSelectCFDIType;
            SatBrowserHide.Navigate(CLS_SATProcess.CurrentLink);
        }

        /// <summary>
        /// CurrentLink is set to the page expected after logout, not to the URL opened here. The
        /// Logout case and the finally block compare against that value.
        /// </summary>
        private void CloseSessionSAT()
        {
            CLS_SATProcess.CurrentStep = CLS_SATProcess.SATStep.Logout;
            CLS_SATProcess.CurrentLink = "https://cfdiau.sat.gob.mx/nidp/lofc.jsp";
            SatBrowserHide.Navigate(string.Format("{0}{1}", "https://portalcfdi.facturaelectronica.sat.gob.mx/", "/logout.aspx?salir=y"));
        }

        /// <summary>
        /// Each 500-result list loses its last character before it is shown, so a list like "A,B,"
        /// becomes "A,B". Empty lists are skipped, so Substring never runs on an empty string.
        /// </summary>
        private void ShowResults()
        {
           
            string Message_Times500Invoices = string.Empty;
            string Message_Times500Received = string.Empty;


            if (!string.IsNullOrEmpty(CLS_SATProcess.Times500Invoices))
                Message_Times500Invoices += "Mas de 500 comprobantes emitidos en " + CLS_SATProcess.Times500Invoices.Substring(0, CLS_SATProcess.Times500Invoices.Length - 1) + " .No se pueden verificar.";
            if (!string.IsNullOrEmpty(CLS_SATProcess.Times500Received))
                Message_Times500Received += " Mas de 500 comprobantes recibidos en " + CLS_SATProcess.Times500Received.Substring(0, CLS_SATProcess.Times500Received.Length - 1) + " .No se pueden verificar.";

            // Only runs when a second pass was requested.
            if (SearchCancelledInProcess)
                CancellValidInProcess();

            // Ranges with more than 500 results could not be verified; an interactive run says so.
            if (!IsAuto && !string.IsNullOrEmpty(Message_Times500Invoices + Message_Times500Received))
                MessageBox.Show((Message_Times500Invoices + Message_Times500Received).Trim(), "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            // Only interactive runs launch the report. Its statistics string carries the period,
            // the start and end times, and the cancelled counts.
            if (!IsAuto)
                CLS_SATProcess.LaunchReportCancelled(StadisticsString(CLS_SATProcess.CurrentSettings.InitialDate, CLS_SATProcess.CurrentSettings.FinalDate, CLS_SATProcess.CurrentSettings.StartOn, DateTime.Now, CLS_SATProcess.AmountUUIDsCancelled, CLS_SATProcess.AmountUUIDsInvoicesCancelled, CLS_SATProcess.AmountUUIDsReceivedCancelled));

            // FormClosing allows this close because the step is SearchFinished or SearchFailed by
            // now.
            this.Close();
        }

        /// <summary>
        /// Walks the in-process table and shows a splash with a running count, then passes the
        /// collected UUIDs to SetStatusByUUIDs with a fixed comment. Any error is ignored, and the
        /// splash is always closed.
        /// </summary>
        private void CancellValidInProcess()
        {
            try
            {
                //Codigo para comprobar si se cancelo algún comprobante que esta en proceso de verificación.
                if (CLS_SATProcess.CANCEnProceso != null && CLS_SATProcess.CANCEnProceso.Rows.Count > 0)
                {
                    this.MessageToSplash("Vigentes-EnProceso...", "");

                    CLS_ComprobanteBAL comprobanteBAL = new CLS_ComprobanteBAL();
                    List<string[]> uuidEstatus = new List<string[]>();

                    int cont = 0;
                    foreach (DataRow dr in CLS_SATProcess.CANCEnProceso.Rows)
                    {
                        // The counter is increased before display, so the text runs from
                        // "Comprobante 1 de N" to "Comprobante N de N".
                        this.MessageToSplash("Vigentes-EnProceso...", string.Format("Comprobante {0} de {1}", ++cont, CLS_SATProcess.CANCEnProceso.Rows.Count));
                        // Lets the splash repaint while the loop runs on the UI thread.
                        Application.DoEvents();
                        string status = "";
                        if (status == "CANCELADO")
                        {
                            uuidEstatus.Add(new string[] { dr["UUID"].ToString(), "" });
                        }
                    }

                    this.MessageToSplash("Actualizando Estatus...", "Espere un momento...");
                    LORVAVEX.MINETRA.Satelites.AuditaNET.Core.DataLayer.SATProcess.CLS_SATProcess_DAL.SetStatusByUUIDs(uuidEstatus, "Estatus inconsistente por SAT");
                }
            }
            catch
            {
                //ignored
            }
            finally
            {
                CloseSplash();
            }
        }

        /// <summary>
        /// Creates the wait form manager on first use and shows the form only if it is hidden. It
        /// then updates the caption and the description.
        /// </summary>
        private void MessageToSplash(string _caption, string _description)
        {
            if (splash == null)
                splash = new SplashScreenManager(this, typeof(WaitForm1), false, false);

            if (!splash.IsSplashFormVisible)
            {
                splash.ShowWaitForm();
            }
            splash.SetWaitFormCaption(_caption);
            splash.SetWaitFormDescription(_description);
        }


        /// <summary>
        /// Closes the wait form if it is visible and disposes the manager.
        /// </summary>
        private void CloseSplash()
        {
            if (splash != null)
            {
                if (splash.IsSplashFormVisible)
                    splash.CloseWaitForm();

                splash.Dispose();
            }
        }

        /// <summary>
        /// Starts AuditaNET.exe from the startup folder without the shell, then closes this form. A
        /// request id of zero or less does nothing.
        /// </summary>
        private void ShowResultsByDownload(int num_doc)
        {

            if (num_doc > 0)
            {
                Process p = new Process();
                p.StartInfo.FileName = System.IO.Path.Combine(Application.StartupPath, "AuditaNET.exe");
                // The receiving program reads its arguments by position: login, password, the
                // fixed "ANCP" marker, then the request id. Keep this order. The password stays
                // empty here: the child takes it from the environment (Program).
                string parametros = string.Format("{0} {1} {2} {3}", QuoteArgument(gUsuario.Login), QuoteArgument(string.Empty), "ANCP", num_doc);
                p.StartInfo.Arguments = parametros;
                p.StartInfo.UseShellExecute = false;
                p.Start();
                this.Close();
            }
        }

        /// <summary>
        /// Quotes one argument for the Windows command-line parser. Backslashes are doubled only
        /// before a quote or at the end, and each quote gets one more backslash. Trace: a\"b gives
        /// "a\\\"b"; c:\d\ gives "c:\d\\"; an empty value gives "" so its position is kept.
        /// </summary>
        internal static string QuoteArgument(string value)
        {
            if (string.IsNullOrEmpty(value))
                return "\"\"";

            System.Text.StringBuilder sb = new System.Text.StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in value)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                sb.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
                backslashes = 0;
                sb.Append(c);
            }
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }

        /// <summary>
        /// Joins seven fields with '*', then turns spaces into '_' and '/' into '-'. The time part
        /// "yyyy-MM-dd H:mm:ss" becomes "yyyy-MM-dd_H:mm:ss". The short date follows the current
        /// culture.
        /// </summary>
        string StadisticsString(DateTime StartDate, DateTime EndDate, DateTime StartTime, DateTime EndTime, int FoundTotal, int FoundIssued, int FoundReceived)
        {
            try
            {
                return string.Format("{0}*{1}*{2}*{3}*{4}*{5}*{6}",
                        StartDate.ToShortDateString(), EndDate.ToShortDateString(), StartTime.ToString("yyyy-MM-dd H:mm:ss"), EndTime.ToString("yyyy-MM-dd H:mm:ss"),
                        FoundTotal.ToString(),
                        FoundIssued.ToString(),
                        FoundReceived.ToString()).Replace(" ", "_").Replace("/", "-").Trim();
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("StadisticsString: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Trace: the negated condition is true only when the step is Quiet or SearchFinished, and
        /// SearchFailed is added by the OR. Any other step, such as Logout or IntoSelectCFDIType,
        /// cancels the close and shows a message.
        /// </summary>
        private void xANC240010_FormClosing(object sender, FormClosingEventArgs e)
        {
            bool canClose = false;

            if (!(CLS_SATProcess.CurrentStep != CLS_SATProcess.SATStep.Quiet && CLS_SATProcess.CurrentStep != CLS_SATProcess.SATStep.SearchFinished) ||
                CLS_SATProcess.CurrentStep == CLS_SATProcess.SATStep.SearchFailed)
                canClose = true;

            if (!canClose)
            {
                MessageBox.Show("No puede detener el proceso en este momento. [En ejecución]", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Sends only when SmtpLogin is non-empty and differs from a fixed placeholder login. The
        /// recipients are SmtpLogin plus each entry of AdministratorEmail split on ',' or ';'.
        /// Errors are rethrown with a prefix, and Load's catch closes the form.
        /// </summary>
        private void SendMailLoginFail(string msg)
        {
            try
            {
                CLS_EstuderConfigurationInfo estuderConfig = new CLS_EstuderConfigurationInfo();
                CLS_ClientConfiguration configurationBAL = new CLS_ClientConfiguration();
                estuderConfig = configurationBAL.GetConfig();
                if (estuderConfig.SmtpLogin != "soporte@correo.example" && !string.IsNullOrEmpty(estuderConfig.SmtpLogin))
                {
                    char[] separadores = new char[] { ',', ';' };
                    List<string> lstEmail = new List<string>();
                    lstEmail.Add(estuderConfig.SmtpLogin);
                    if (estuderConfig.AdministratorEmail.Split(separadores).Length > 0)
                    {
                        foreach (string str in estuderConfig.AdministratorEmail.Split(separadores))
                            lstEmail.Add(str);
                    }

                    // SmtpLogin is both the account and the sender. The subject carries
                    // CONFIG.ProjectName.
                    CLS_Email.SendEmailMessage(
                        estuderConfig.SmtpServer,
                        estuderConfig.SmtpPort,
                        estuderConfig.SmtpLogin,
                        estuderConfig.SmtpPass,
                        estuderConfig.SmtpLogin,
                        string.Format("AuditaNet - {0}",CONFIG.ProjectName),
                        lstEmail,
                        "Proceso Automático",
                        msg,
                        false, true, null, estuderConfig.SmtpSSL);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("SendMailLoginFail: {0}", ex.Message));
            }
        }
        #endregion

    }
}
