using System;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects
{
    /// <summary>
    /// A book of the catalogue: its name and the table that holds its rows.
    /// </summary>
    public class CLS_BookInfo
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string HeaderTableName { get; set; }
    }
}
