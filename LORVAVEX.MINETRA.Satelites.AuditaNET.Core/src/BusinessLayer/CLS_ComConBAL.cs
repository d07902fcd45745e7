using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer
{
    /// <summary>
    /// Complements the import reads (book ComplementosConceptos): a CFDI carrying one gets its Nombre as Origen.
    /// </summary>
    public class CLS_ComConBAL
    {
        public string ConnectionString { get; set; } = CONFIG.CONN_STRING_BOOK;

        public List<CLS_CompConInfo> GetEntityObjects()
        {
            try
            {
                return SqlHelper.ExecuteDatatable("SELECT Elemento, Nombre FROM ComplementosConceptos ORDER BY Id", ConnectionString).Rows.Cast<DataRow>()
                                .Select(x => new CLS_CompConInfo { Elemento = x["Elemento"].ToString(), Nombre = x["Nombre"].ToString() }).ToList();
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetEntityObjects: {0}", ex.Message));
            }
        }
    }
}
