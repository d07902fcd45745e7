namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks
{
    /// <summary>
    /// Server, database and credentials of a book database.
    /// </summary>
    public class CLS_DatabaseConnectionInfo
    {
        public string Server { get; set; }
        public string Database { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
