using System;
using System.Data;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.ERP;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.ERP
{
    /// <summary>
    /// Reads the configuration of the ERP payments import from the book ConfigERP.
    /// </summary>
    public class CLS_ConfigERP_BAL
    {
        public string ConnectionString { get; set; } = CONFIG.SystemConnectionString;

        /// <summary>
        /// The first configuration row of the project, or null when none is entered.
        /// </summary>
        public CLS_ConfigERPInfo GetEntityObjectTopOne()
        {
            try
            {
                DataTable Table = SqlHelper.ExecuteDatatable("SELECT TOP 1 TxtPath, ExitososPath, ErroresPath FROM ConfigERP ORDER BY NUM_DOC", ConnectionString);
                if (Table.Rows.Count == 0)
                    return null;
                return new CLS_ConfigERPInfo
                {
                    TxtPath = Table.Rows[0]["TxtPath"].ToString(),
                    ExitososPath = Table.Rows[0]["ExitososPath"].ToString(),
                    ErroresPath = Table.Rows[0]["ErroresPath"].ToString()
                };
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetEntityObjectTopOne: {0}", ex.Message));
            }
        }
    }
}
