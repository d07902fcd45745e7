namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks
{
    /// <summary>
    /// The company of the project (book Compania).
    /// </summary>
    public class CLS_CompaniaInfo
    {
        public int Id { get; set; }
        public string Rfc { get; set; }
        public string RazonSocial { get; set; }
    }
}
