using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.ERP
{
    /// <summary>
    /// Stores loaded ERP payments in the book PagosERP.
    /// </summary>
    public class CLS_PagosERP_BAL
    {
        public string ConnectionString { get; set; } = CONFIG.SystemConnectionString;

        /// <summary>
        /// Saves the rows of a payments layout that have no error (HasError false), each column under
        /// its own name except the row number, the error flag, the observations and NUM_DOC; returns
        /// how many were saved.
        /// </summary>
        public int Save(DataTable Pagos)
        {
            try
            {
                string[] Columnas = Pagos.Columns.Cast<DataColumn>().Select(x => x.ColumnName).Except(new[] { "No", "HasError", "Observaciones", "NUM_DOC" }).ToArray();
                string Query = string.Format("INSERT INTO PagosERP ({0}) VALUES (@{1})", string.Join(", ", Columnas), string.Join(", @", Columnas));
                int Guardados = 0;
                foreach (DataRow Row in Pagos.Select("HasError = false"))
                    Guardados += SqlHelper.ExecuteNonQuery(Query, ConnectionString, Columnas.Select(x => new SqlParameter("@" + x, Row[x])).ToArray());
                return Guardados;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Save: {0}", ex.Message));
            }
        }
    }
}
