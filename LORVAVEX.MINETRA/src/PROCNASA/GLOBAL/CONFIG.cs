namespace LORVAVEX.PROCNASA.GLOBAL
{
    /// <summary>
    /// Settings of the project selected at start: its databases, credentials, licence data and the
    /// connection strings built from them.
    /// </summary>
    public static class CONFIG
    {
        public static string DbEstuder { get; set; }
        public static string DbPass { get; set; }
        public static string DbSystem { get; set; }
        public static string Password { get; set; }
        public static string ProjectName { get; set; }
        public static string Server { get; set; }
        public static string Username { get; set; }
        public static string LicenseCode { get; set; }
        public static string ProjectCode { get; set; }
        public static int LicenseObjectId { get; set; }
        public static string LicenseSerial { get; set; }
        public static string SystemConnectionString { get; set; }
        public static string PassConnectionString { get; set; }
        public static string EstuderConnectionString { get; set; }
        public static string CONN_STRING_SIST { get; set; }
        public static string CONN_STRING_PASS { get; set; }
        public static string CONN_STRING_BOOK { get; set; }
        public static string CLAVE_SISTEMA { get; set; }
    }
}
