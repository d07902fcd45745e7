using System;
using System.Data;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;

namespace AuditaNET.Classes
{
    /// <summary>
    /// Maps the rows of the SAT portal's invoice list (CLS_ImportSAT.TablaResultados) into master records.
    /// </summary>
    internal static class CLS_SATBot
    {
        /// <summary>
        /// The portal columns of the row, its month and year by the configured date type ("Fecha de
        /// Timbrado" or empty: the stamping date; otherwise the issue date) and its origin ("Clientes" when
        /// the company issued it, else "Proveedores").
        /// </summary>
        public static CLS_gMaestraInfo GetgMaestraInfoFromData(CLS_gMaestraInfo Info, DataRow Row, CLS_GeneralConfig_Info Config, CLS_CompaniaInfo Company)
        {
            try
            {
                Info.uuid = Row["UUID"].ToString();
                Info.RFCEmisor = Row["RFC Emisor"].ToString();
                Info.RFCReceptor = Row["RFC Receptor"].ToString();
                Info.RazonSocialEmisor = Row["Razón Social Emisor"].ToString();
                Info.RazonSocialReceptor = Row["Razón Social Receptor"].ToString();
                Info.FechaFacturacion = Convert.ToDateTime(Row["Fecha de Emisión"]);
                Info.FechaTimbrado = Convert.ToDateTime(Row["Fecha de Timbrado"]);
                Info.TipoComprobante = Row["Tipo Comprobante"].ToString().ToUpper();
                Info.Cancelado = Row["Estado"].ToString().ToUpper() == "CANCELADO";
                DateTime Fecha = string.IsNullOrEmpty(Config.TipoFecha) || Config.TipoFecha == "Fecha de Timbrado" ? Info.FechaTimbrado : Info.FechaFacturacion;
                Info.Mes = CLS_ImportSAT.getMonthName(Fecha.Month);
                Info.Año = Fecha.Year;
                Info.Origen = string.Equals(Info.RFCEmisor, Company.Rfc, StringComparison.OrdinalIgnoreCase) ? "Clientes" : "Proveedores";
                return Info;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetgMaestraInfoFromData: {0}", ex.Message));
            }
        }
    }
}
