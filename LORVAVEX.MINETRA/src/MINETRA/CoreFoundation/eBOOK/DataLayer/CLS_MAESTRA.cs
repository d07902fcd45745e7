using System;
using System.Data.SqlClient;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer
{
    /// <summary>
    /// Book catalogue of the project database (table Books).
    /// </summary>
    public class CLS_MAESTRA
    {
        public string ConnectionString { get; set; } = CONFIG.CONN_STRING_BOOK;

        /// <summary>
        /// The table that holds the rows of the book; fails when the book is not in the catalogue.
        /// </summary>
        public string GetHeaderTableName(string BookName)
        {
            object TableName = SqlHelper.ExecuteScalar("SELECT HeaderTableName FROM Books WHERE Name = @Name", ConnectionString, new SqlParameter("@Name", BookName));
            if (TableName == null || TableName == DBNull.Value)
                throw new Exception(string.Format("GetHeaderTableName: No existe el book [{0}].", BookName));
            return TableName.ToString();
        }

        /// <summary>
        /// The table that holds the detail rows of the book: the one of its detail book "&lt;Book&gt;_D".
        /// </summary>
        public string GetDetailTableName(string BookName)
        {
            return GetHeaderTableName(BookName + "_D");
        }
    }
}
