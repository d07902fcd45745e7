using System.Windows.Forms;

namespace AuditaNET.Forms.SATProcess
{
    /// <summary>
    /// Automatic login of the unattended runs (xANC100012), repeated by the caller up to three times.
    /// A repeated attempt first ends whatever session the failed one left in the shared cookie
    /// store, so that it starts again from the portal's login page.
    /// </summary>
    public class xANC100013 : xANC100012
    {
        private bool LoggingOut;

        /// <summary>Number of the attempt (1 for the first).</summary>
        public int AttemptLogin { get; set; } = 1;

        public xANC100013()
        {
            this.Name = "xANC100013";
        }

        protected override void StartLogin()
        {
            Text = string.Format("Inicio de sesión SAT (intento {0})", AttemptLogin);
            if (AttemptLogin > 1)
            {
                LoggingOut = true;
                SATWebBrowser.Navigate(LogoutLink);
            }
            else
                base.StartLogin();
        }

        protected override void SATWebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (LoggingOut)
            {
                LoggingOut = false;
                base.StartLogin();
                return;
            }
            base.SATWebBrowser_DocumentCompleted(sender, e);
        }
    }
}
