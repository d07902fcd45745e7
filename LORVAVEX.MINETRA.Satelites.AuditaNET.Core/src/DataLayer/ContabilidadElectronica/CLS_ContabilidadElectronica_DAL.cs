using System;
using System.Data.SqlClient;
using System.Linq;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.DataLayer.ContabilidadElectronica
{
    /// <summary>
    /// The books of the electronic accounting filings: a header table of one filing per year and month
    /// and its accounts in the table of the same name ending in "Ctas" (HeaderId).
    /// </summary>
    internal static class CLS_ContabilidadElectronica_DAL
    {
        public static void Delete(string Table, int Anio, string Mes)
        {
            SqlHelper.ExecuteNonQuery(string.Format("DELETE FROM {0}Ctas WHERE HeaderId IN (SELECT Id FROM {0} WHERE Anio = @Anio AND Mes = @Mes); DELETE FROM {0} WHERE Anio = @Anio AND Mes = @Mes", Table),
                                      CONFIG.CONN_STRING_BOOK, new SqlParameter("@Anio", Anio), new SqlParameter("@Mes", Mes));
        }

        /// <summary>
        /// Inserts a row with the properties of Row as its columns; returns its Id.
        /// </summary>
        public static int Insert(string Table, object Row)
        {
            var Values = Row.GetType().GetProperties().Select(x => new SqlParameter("@" + x.Name, x.GetValue(Row) ?? DBNull.Value)).ToArray();
            string Query = string.Format("INSERT INTO {0} ({1}) VALUES ({2}); SELECT SCOPE_IDENTITY()", Table,
                                         string.Join(", ", Values.Select(x => "[" + x.ParameterName.Substring(1) + "]")), string.Join(", ", Values.Select(x => x.ParameterName)));
            return Convert.ToInt32(SqlHelper.ExecuteScalar(Query, CONFIG.CONN_STRING_BOOK, Values));
        }
    }
}
