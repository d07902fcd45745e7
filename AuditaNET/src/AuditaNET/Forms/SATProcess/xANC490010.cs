using System;
using System.Windows.Forms;

namespace AuditaNET.Forms.SATProcess
{
    /// <summary>
    /// Interactive login to the SAT CFDI portal with the e.firma (FIEL): the portal's login page is
    /// shown switched to e.firma, the user gives the certificate, the private key and its password
    /// there. When the portal home with its search panel is reached the dialog closes and WebSAT
    /// holds the logged-in browser (the other browsers of the process share its session cookies);
    /// closed before that, WebSAT stays null.
    /// </summary>
    public partial class xANC490010 : Form
    {
        private const string PortalLink = "https://portalcfdi.facturaelectronica.sat.gob.mx/";

        /// <summary>The browser of the last successful login; null while there is none.</summary>
        public static WebBrowser WebSAT { get; private set; }

        private bool FielSelected;

        public xANC490010()
        {
            InitializeComponent();
        }

        private void xANC490010_Load(object sender, EventArgs e)
        {
            WebSAT = null;
            SATWebBrowser.Navigate(PortalLink);
        }

        /// <summary>
        /// On the login page the e.firma option is chosen once; on the portal home with its search
        /// panel the login is complete.
        /// </summary>
        private void SATWebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                if (SATWebBrowser.Document == null || SATWebBrowser.Url == null)
                    return;

                if (SATWebBrowser.Url.ToString() == PortalLink && SATWebBrowser.Document.GetElementById("ctl00_MainContent_UpnlBusqueda") != null)
                {
                    WebSAT = SATWebBrowser;
                    DialogResult = DialogResult.OK;
                    Close();
                    return;
                }

                HtmlElement FielButton = SATWebBrowser.Document.GetElementById("buttonFiel");
                if (FielButton != null && !FielSelected)
                {
                    FielSelected = true;
                    FielButton.InvokeMember("Click");
                    StatusLabel.Text = "Seleccione su certificado (.cer) y su clave privada (.key), escriba la contraseña de la clave privada y envíe.";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("SATWebBrowser_DocumentCompleted: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
