using System;
using System.Data;
using System.Data.SqlClient;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.SATWSProcess;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.SATWSProcess
{
    /// <summary>
    /// Reads and updates the bulk-download requests of the book Solicitud.
    /// </summary>
    public class CLS_Solicitud_BAL
    {
        public string ConnectionString { get; set; } = CONFIG.SystemConnectionString;

        /// <summary>
        /// The request with that Id, or null when there is none.
        /// </summary>
        public CLS_SolicitudInfo GetEntityObject(int Id)
        {
            try
            {
                DataTable Table = SqlHelper.ExecuteDatatable("SELECT * FROM Solicitud WHERE Id = @Id", ConnectionString, new SqlParameter("@Id", Id));
                if (Table.Rows.Count == 0)
                    return null;
                DataRow Row = Table.Rows[0];
                return new CLS_SolicitudInfo
                {
                    Id = Convert.ToInt32(Row["Id"]),
                    VerReporte = Convert.ToBoolean(Row["VerReporte"]),
                    RFCSolicitante = Row["RFCSolicitante"].ToString(),
                    RFCEmisor = Row["RFCEmisor"] == DBNull.Value ? null : Row["RFCEmisor"].ToString(),
                    RFCReceptor = Row["RFCReceptor"] == DBNull.Value ? null : Row["RFCReceptor"].ToString(),
                    FechaInicial = Convert.ToDateTime(Row["FechaInicial"]),
                    FechaFinal = Convert.ToDateTime(Row["FechaFinal"]),
                    IdSolicitud = Row["IdSolicitud"].ToString(),
                    CodEstatus = Row["CodEstatus"].ToString(),
                    Mensaje = Row["Mensaje"].ToString(),
                    EstatusAuditaNET = Row["EstatusAuditaNET"] == DBNull.Value ? 0 : (CLS_SolicitudInfo.Estatus)Convert.ToInt32(Row["EstatusAuditaNET"]),
                    DescEstatusAuditaNET = Row["DescEstatusAuditaNET"].ToString()
                };
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetEntityObject: {0}", ex.Message));
            }
        }

        private static SqlParameter P(string Name, object Value)
        {
            return new SqlParameter(Name, Value ?? DBNull.Value);
        }

        /// <summary>
        /// Saves what the service answered: the request's id, code, message and state.
        /// </summary>
        public void Update(CLS_SolicitudInfo Info)
        {
            try
            {
                SqlHelper.ExecuteNonQuery("UPDATE Solicitud SET IdSolicitud = @IdSolicitud, CodEstatus = @CodEstatus, Mensaje = @Mensaje, EstatusAuditaNET = @EstatusAuditaNET, DescEstatusAuditaNET = @DescEstatusAuditaNET WHERE Id = @Id", ConnectionString,
                                          P("@IdSolicitud", Info.IdSolicitud), P("@CodEstatus", Info.CodEstatus),
                                          P("@Mensaje", Info.Mensaje), P("@EstatusAuditaNET", (int)Info.EstatusAuditaNET),
                                          P("@DescEstatusAuditaNET", Info.DescEstatusAuditaNET), P("@Id", Info.Id));
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Update: {0}", ex.Message));
            }
        }
    }
}
