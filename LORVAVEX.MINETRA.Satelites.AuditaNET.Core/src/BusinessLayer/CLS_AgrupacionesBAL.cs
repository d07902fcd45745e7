using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer
{
    /// <summary>
    /// Groupings of the imported CFDIs (book Agrupaciones), by origin and CFDI type.
    /// </summary>
    public class CLS_AgrupacionesBAL
    {
        public const string SinClasificar = "Sin Clasificar";

        public string ConnectionString { get; set; } = CONFIG.CONN_STRING_BOOK;

        /// <summary>
        /// The default groupings: payroll receipts (type N).
        /// </summary>
        public List<CLS_AgrupacionesInfo> GetAgreupacionesDefault()
        {
            return new List<CLS_AgrupacionesInfo> { new CLS_AgrupacionesInfo { TipoDeComprobante = "N", Origen = "Recibos de Nómina" } };
        }

        /// <summary>
        /// The unclassified grouping of the origin and type, added the first time it is asked for.
        /// </summary>
        public CLS_AgrupacionesInfo GetAgrupacionSinClasificar(string Origen, string TipoDeComprobante)
        {
            try
            {
                string Table = new CLS_MAESTRA { ConnectionString = ConnectionString }.GetHeaderTableName("Agrupaciones");
                Func<SqlParameter[]> Parameters = () => new[] { new SqlParameter("@Nombre", SinClasificar), new SqlParameter("@Origen", Origen), new SqlParameter("@Tipo", TipoDeComprobante) };
                object Id = SqlHelper.ExecuteScalar(string.Format("SELECT Id FROM {0} WHERE Nombre = @Nombre AND Origen = @Origen AND TipoDeComprobante = @Tipo", Table), ConnectionString, Parameters());
                if (Id == null || Id == DBNull.Value)
                    Id = SqlHelper.ExecuteScalar(string.Format("INSERT INTO {0} (Nombre, Origen, TipoDeComprobante) VALUES (@Nombre, @Origen, @Tipo); SELECT SCOPE_IDENTITY()", Table), ConnectionString, Parameters());
                return new CLS_AgrupacionesInfo { Id = Convert.ToInt32(Id), Origen = Origen, TipoDeComprobante = TipoDeComprobante };
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetAgrupacionSinClasificar: {0}", ex.Message));
            }
        }
    }
}
