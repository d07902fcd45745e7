using System;
using System.Data;
using System.Data.SqlClient;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.BusinessLayer
{
    /// <summary>
    /// Business layer of the invoice book gComprobanteSATENC (the imported CFDI headers).
    /// </summary>
    public class CLS_ComprobanteBAL
    {
        /// <summary>
        /// The counterparts found in the imported invoices, one row per RFC (columns RFC and Nombre,
        /// ordered by RFC): "Clientes" the receivers of the issued invoices other than payroll,
        /// "Recibos de Nómina" the receivers (workers) of the issued payroll receipts, "Proveedores"
        /// the issuers of the received invoices.
        /// </summary>
        public DataTable GetRFCs(string SourceType)
        {
            try
            {
                string TableName = new CLS_MAESTRA().GetHeaderTableName("gComprobanteSATENC");
                string Query;
                switch (SourceType)
                {
                    case "Clientes":
                        Query = "SELECT RfcReceptor AS RFC, MAX(NombreReceptor) AS Nombre FROM {0} WHERE Origen = @Origen AND TipoDeComprobante <> @Nomina AND RfcReceptor IS NOT NULL GROUP BY RfcReceptor ORDER BY RfcReceptor";
                        break;
                    case "Recibos de Nómina":
                        Query = "SELECT RfcReceptor AS RFC, MAX(NombreReceptor) AS Nombre FROM {0} WHERE Origen = @Origen AND TipoDeComprobante = @Nomina AND RfcReceptor IS NOT NULL GROUP BY RfcReceptor ORDER BY RfcReceptor";
                        break;
                    case "Proveedores":
                        Query = "SELECT RfcEmisor AS RFC, MAX(NombreEmisor) AS Nombre FROM {0} WHERE Origen = @Origen AND RfcEmisor IS NOT NULL GROUP BY RfcEmisor ORDER BY RfcEmisor";
                        break;
                    default:
                        throw new Exception(string.Format("Origen no válido: {0}", SourceType));
                }
                return SqlHelper.ExecuteDatatable(string.Format(Query, TableName), CONFIG.CONN_STRING_BOOK,
                                                  new SqlParameter("@Origen", SourceType == "Proveedores" ? "Proveedores" : "Clientes"),
                                                  new SqlParameter("@Nomina", "N"));
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetRFCs: {0}", ex.Message));
            }
        }
    }
}
