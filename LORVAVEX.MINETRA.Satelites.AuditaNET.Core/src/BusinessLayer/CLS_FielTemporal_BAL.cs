using System;
using System.Data;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer
{
    /// <summary>
    /// Reads the company's e.firma from the book Aud_FielTemporal.
    /// </summary>
    public class CLS_FielTemporal_BAL
    {
        public string ConnectionString { get; set; } = CONFIG.CONN_STRING_BOOK;

        /// <summary>
        /// The last e.firma saved, or null when none is saved.
        /// </summary>
        public CLS_FielTemporalInfo GetFIELInfo()
        {
            try
            {
                DataTable Table = SqlHelper.ExecuteDatatable("SELECT TOP 1 Id, RFC, ClavePrivada FROM Aud_FielTemporal ORDER BY Id DESC", ConnectionString);
                if (Table.Rows.Count == 0)
                    return null;
                return new CLS_FielTemporalInfo
                {
                    Id = Convert.ToInt32(Table.Rows[0]["Id"]),
                    RFC = Table.Rows[0]["RFC"].ToString(),
                    ClavePrivada = Table.Rows[0]["ClavePrivada"].ToString()
                };
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetFIELInfo: {0}", ex.Message));
            }
        }
    }
}
