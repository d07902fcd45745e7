using System;
using System.Data;
using System.Data.SqlClient;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.PROCNASA.DataAccess;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer
{
    /// <summary>
    /// The header records of a book that meet a condition (a WHERE fragment with its parameters);
    /// HeaderTable is named after the book's table.
    /// </summary>
    public class CLS_BookDataset
    {
        public DataTable HeaderTable { get; private set; }

        public CLS_BookDataset(string BookName, string Where, SqlParameter[] Parameters, string ConnectionString)
        {
            try
            {
                string Table = new CLS_MAESTRA { ConnectionString = ConnectionString }.GetHeaderTableName(BookName);
                HeaderTable = SqlHelper.ExecuteDatatable(string.Format("SELECT * FROM {0} WHERE {1}", Table, Where), ConnectionString, Parameters ?? new SqlParameter[0]);
                HeaderTable.TableName = Table;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("CLS_BookDataset: {0}", ex.Message));
            }
        }
    }
}
