using System;
using System.Data;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks
{
    /// <summary>
    /// Reads the company of the project from the book Compania.
    /// </summary>
    public class CLS_CompaniaBAL
    {
        public string ConnectionString { get; set; } = CONFIG.CONN_STRING_BOOK;

        /// <summary>
        /// The configured company, or null when none is entered.
        /// </summary>
        public CLS_CompaniaInfo GetCompaniaInfo()
        {
            try
            {
                DataTable Table = SqlHelper.ExecuteDatatable("SELECT TOP 1 Id, Rfc, RazonSocial FROM Compania ORDER BY Id", ConnectionString);
                if (Table.Rows.Count == 0)
                    return null;
                return new CLS_CompaniaInfo
                {
                    Id = Convert.ToInt32(Table.Rows[0]["Id"]),
                    Rfc = Table.Rows[0]["Rfc"].ToString(),
                    RazonSocial = Table.Rows[0]["RazonSocial"].ToString()
                };
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetCompaniaInfo: {0}", ex.Message));
            }
        }
    }
}
