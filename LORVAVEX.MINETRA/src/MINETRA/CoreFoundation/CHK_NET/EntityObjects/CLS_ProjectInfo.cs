namespace LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects
{
    /// <summary>
    /// One project of the local list Projects.sys: its server, databases and credentials.
    /// </summary>
    public class CLS_ProjectInfo
    {
        public int Id { get; set; }
        public string ConfigurationName { get; set; }
        public string PasswordServer { get; set; }
        public string PasswordUser { get; set; }
        public string PasswordPassword { get; set; }
        public string PasswordDatabase { get; set; }
        public string EbookDatabase { get; set; }
        public string EstuderDatabase { get; set; }
        public string EbookServer { get; set; }
        public string EbookUser { get; set; }
        public string EbookPassword { get; set; }
        public int IdSerial { get; set; }
        public int LicenseObjectId { get; set; }
        public string LicenseSerial { get; set; }
    }
}
