namespace LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects
{
    /// <summary>
    /// Configuration of the client kept in the Estuder database (book ClientConfiguration): the SMTP
    /// account that the program sends its notices from and the administrators who receive them.
    /// </summary>
    public class CLS_EstuderConfigurationInfo
    {
        public string SmtpServer { get; set; } = string.Empty;
        public int SmtpPort { get; set; }
        public string SmtpLogin { get; set; } = string.Empty;
        public string SmtpPass { get; set; } = string.Empty;
        public bool SmtpSSL { get; set; }
        /// <summary>Administrator addresses separated by ',' or ';'.</summary>
        public string AdministratorEmail { get; set; } = string.Empty;
    }
}
