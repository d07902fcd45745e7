namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects
{
    /// <summary>
    /// A book that the structure check builds when its table is missing: its name, its table and the
    /// T-SQL that creates it.
    /// </summary>
    public class CLS_BookStructure
    {
        public string BookName { get; set; }
        public string HeaderTableName { get; set; }
        public string Script { get; set; }
    }
}
