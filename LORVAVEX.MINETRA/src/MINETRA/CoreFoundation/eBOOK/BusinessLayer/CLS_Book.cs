using System;
using System.Data;
using System.Data.SqlClient;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer
{
    /// <summary>
    /// Books of the project's catalogue.
    /// </summary>
    public class CLS_Book
    {
        public string ConnectionString { get; set; } = CONFIG.CONN_STRING_BOOK;

        /// <summary>
        /// The book with that name, or null when the catalogue has none.
        /// </summary>
        public CLS_BookInfo GetBook(string BookName)
        {
            try
            {
                DataTable Table = SqlHelper.ExecuteDatatable("SELECT Id, Name, HeaderTableName FROM Books WHERE Name = @Name", ConnectionString, new SqlParameter("@Name", BookName));
                if (Table.Rows.Count == 0)
                    return null;
                return new CLS_BookInfo
                {
                    Id = new Guid(Table.Rows[0]["Id"].ToString()),
                    Name = Table.Rows[0]["Name"].ToString(),
                    HeaderTableName = Table.Rows[0]["HeaderTableName"].ToString()
                };
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetBook: {0}", ex.Message));
            }
        }
    }
}
