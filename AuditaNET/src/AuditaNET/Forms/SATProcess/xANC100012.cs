using System;
using System.Windows.Forms;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;

namespace AuditaNET.Forms.SATProcess
{
    /// <summary>
    /// Automatic login to the SAT CFDI portal with the company RFC and the portal password (CIEC) of
    /// the general configuration, in its own WebBrowser. It closes itself when the portal home with
    /// its search panel is reached (WebBrowserSAT then holds the logged-in browser, whose session
    /// cookies the other browsers of the process share), or with ErrorMessage set when the portal
    /// refuses the login or does not answer in time.
    /// </summary>
    public partial class xANC100012 : Form
    {
        protected const string PortalLink = "https://portalcfdi.facturaelectronica.sat.gob.mx/";
        protected const string LogoutLink = "https://portalcfdi.facturaelectronica.sat.gob.mx/logout.aspx?salir=y";

        /// <summary>Why the login failed; empty when it succeeded.</summary>
        public string ErrorMessage { get; private set; } = string.Empty;

        /// <summary>The logged-in browser, on the portal home; null until the login succeeds.</summary>
        public WebBrowser WebBrowserSAT { get; private set; }

        private string Rfc;
        private string Password;
        private bool CredentialsSent;

        public xANC100012()
        {
            InitializeComponent();
        }

        private void xANC100012_Load(object sender, EventArgs e)
        {
            try
            {
                CLS_CompaniaInfo Compania = new CLS_CompaniaBAL().GetCompaniaInfo();
                if (Compania == null || string.IsNullOrEmpty(Compania.Rfc))
                {
                    Finish("Falta configurar datos de la Empresa");
                    return;
                }
                if (AuditaNET.Classes.CLS_SATProcess.GeneralConfig == null || string.IsNullOrEmpty(AuditaNET.Classes.CLS_SATProcess.GeneralConfig.ContrasenaSAT))
                {
                    Finish("Falta guardar la configuración general");
                    return;
                }
                Rfc = Compania.Rfc.Trim().ToUpper();
                Password = AuditaNET.Classes.CLS_SATProcess.GeneralConfig.ContrasenaSAT;
                StatusLabel.Text = string.Format("Iniciando sesión en el portal del SAT: {0}", Rfc);

                LoginTimer.Start();
                StartLogin();
            }
            catch (Exception ex)
            {
                Finish(string.Format("xANC100012_Load: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Opens the portal home; without a session the portal sends the browser to its login page.
        /// </summary>
        protected virtual void StartLogin()
        {
            SATWebBrowser.Navigate(PortalLink);
        }

        /// <summary>
        /// Each loaded page moves the login on: the login page gets the RFC and password and is
        /// submitted once; the portal home with its search panel ends the login; the login page
        /// again after submitting means the portal refused the credentials.
        /// </summary>
        protected virtual void SATWebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                if (SATWebBrowser.Document == null || SATWebBrowser.Url == null)
                    return;

                if (SATWebBrowser.Url.ToString() == PortalLink)
                {
                    if (SATWebBrowser.Document.GetElementById("ctl00_MainContent_UpnlBusqueda") != null)
                    {
                        WebBrowserSAT = SATWebBrowser;
                        Finish(string.Empty);
                    }
                    return;
                }

                HtmlElement UserElement = SATWebBrowser.Document.All["Ecom_User_ID"];
                HtmlElement PasswordElement = SATWebBrowser.Document.All["Ecom_Password"];
                if (UserElement == null || PasswordElement == null)
                    return;

                if (CredentialsSent)
                {
                    Finish("El SAT no aceptó el RFC y la contraseña configurados");
                    return;
                }

                UserElement.SetAttribute("value", Rfc);
                PasswordElement.SetAttribute("value", Password);
                CredentialsSent = true;
                HtmlElement SubmitElement = SATWebBrowser.Document.GetElementById("submit");
                if (SubmitElement != null)
                    SubmitElement.InvokeMember("Click");
                else
                    UserElement.Parent.InvokeMember("submit");
            }
            catch (Exception ex)
            {
                Finish(string.Format("SATWebBrowser_DocumentCompleted: {0}", ex.Message));
            }
        }

        private void LoginTimer_Tick(object sender, EventArgs e)
        {
            Finish("El portal del SAT no respondió al iniciar sesión");
        }

        /// <summary>Stores the result and closes, so that ShowDialog returns to the caller.</summary>
        protected void Finish(string Error)
        {
            LoginTimer.Stop();
            ErrorMessage = Error;
            if (string.IsNullOrEmpty(Error))
                DialogResult = DialogResult.OK;
            Close();
        }
    }
}
