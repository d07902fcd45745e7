using System;
using System.Data;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer
{
    /// <summary>
    /// Reads the general configuration of AuditaNET from the book GeneralConfig.
    /// </summary>
    public class CLS_GeneralConfig_BAL
    {
        public string ConnectionString { get; set; } = CONFIG.SystemConnectionString;

        /// <summary>
        /// The saved configuration, or an empty one (Id 0) when none is saved.
        /// </summary>
        public CLS_GeneralConfig_Info GetGeneralConfigInfo()
        {
            try
            {
                DataTable Table = SqlHelper.ExecuteDatatable("SELECT TOP 1 * FROM GeneralConfig ORDER BY Id", ConnectionString);
                if (Table.Rows.Count == 0)
                    return new CLS_GeneralConfig_Info();
                DataRow Row = Table.Rows[0];
                return new CLS_GeneralConfig_Info
                {
                    Id = Convert.ToInt32(Row["Id"]),
                    ContrasenaSAT = Row["ContrasenaSAT"] == DBNull.Value ? string.Empty : Row["ContrasenaSAT"].ToString(),
                    AutoImmportClient = Convert.ToBoolean(Row["AutoImmportClient"]),
                    AutoImmportSupplier = Convert.ToBoolean(Row["AutoImmportSupplier"]),
                    AutoImmportTrabajador = Convert.ToBoolean(Row["AutoImmportTrabajador"]),
                    AutoImmportProduct = Convert.ToBoolean(Row["AutoImmportProduct"]),
                    AutoImportSupplierProduct = Convert.ToBoolean(Row["AutoImportSupplierProduct"]),
                    AutoImportTrabajadorProduct = Convert.ToBoolean(Row["AutoImportTrabajadorProduct"]),
                    IntervalDays = Convert.ToInt32(Row["IntervalDays"]),
                    TryMonth = Convert.ToBoolean(Row["TryMonth"]),
                    PartDay1 = Convert.ToInt32(Row["PartDay1"]),
                    PartDay2 = Convert.ToInt32(Row["PartDay2"]),
                    FolderFacturasEmitidas = Row["FolderFacturasEmitidas"] == DBNull.Value ? string.Empty : Row["FolderFacturasEmitidas"].ToString(),
                    FolderFacturasRecibidas = Row["FolderFacturasRecibidas"] == DBNull.Value ? string.Empty : Row["FolderFacturasRecibidas"].ToString(),
                    DownloadZipPath = Row["DownloadZipPath"] == DBNull.Value ? string.Empty : Row["DownloadZipPath"].ToString(),
                    FolderRetencionesEmitidas = Row["FolderRetencionesEmitidas"] == DBNull.Value ? string.Empty : Row["FolderRetencionesEmitidas"].ToString(),
                    FolderRetencionesRecibidas = Row["FolderRetencionesRecibidas"] == DBNull.Value ? string.Empty : Row["FolderRetencionesRecibidas"].ToString(),
                    TipoFecha = Row["TipoFecha"] == DBNull.Value ? string.Empty : Row["TipoFecha"].ToString()
                };
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetGeneralConfigInfo: {0}", ex.Message));
            }
        }
    }
}
