using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.SATWSProcess;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.SATWSProcess
{
    /// <summary>
    /// Checks of the bulk-download requests (book Verificacion) with their packages (book Paquete).
    /// </summary>
    public class CLS_Verificacion_BAL
    {
        public string ConnectionString { get; set; } = CONFIG.SystemConnectionString;

        /// <summary>
        /// The last check that meets the filter (a condition on the book's columns) with its packages,
        /// or null when there is none.
        /// </summary>
        public CLS_VerificacionInfo GetEntityObjectByFilter(string Filter)
        {
            try
            {
                DataTable Table = SqlHelper.ExecuteDatatable(string.Format("SELECT TOP 1 * FROM Verificacion WHERE {0} ORDER BY Id DESC", Filter), ConnectionString);
                if (Table.Rows.Count == 0)
                    return null;
                DataRow Row = Table.Rows[0];
                int Id = Convert.ToInt32(Row["Id"]);
                return new CLS_VerificacionInfo
                {
                    Id = Id,
                    IdSolicitud = Row["IdSolicitud"].ToString(),
                    RFCSolicitante = Row["RFCSolicitante"].ToString(),
                    EstadoSolicitud = Row["EstadoSolicitud"].ToString(),
                    CodigoEstadoSolicitud = Row["CodigoEstadoSolicitud"].ToString(),
                    CodEstatus = Row["CodEstatus"].ToString(),
                    Mensaje = Row["Mensaje"].ToString(),
                    NumeroCFDIs = Convert.ToInt32(Row["NumeroCFDIs"]),
                    IdsPaquete = Row["IdsPaquete"].ToString(),
                    EstatusAuditaNET = Convert.ToInt32(Row["EstatusAuditaNET"]),
                    Paquetes = SqlHelper.ExecuteDatatable("SELECT IdPaquete FROM Paquete WHERE IdVerificacion = @Id ORDER BY Id", ConnectionString, new SqlParameter("@Id", Id))
                                        .Rows.Cast<DataRow>().Select(x => new CLS_PaqueteInfo { IdPaquete = x["IdPaquete"].ToString() }).ToList()
                };
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetEntityObjectByFilter: {0}", ex.Message));
            }
        }

        private static SqlParameter P(string Name, object Value)
        {
            return new SqlParameter(Name, Value ?? DBNull.Value);
        }

        /// <summary>
        /// Saves a check and its packages.
        /// </summary>
        public void Save(CLS_VerificacionInfo Info)
        {
            try
            {
                Info.Id = Convert.ToInt32(SqlHelper.ExecuteScalar("INSERT INTO Verificacion (IdSolicitud, RFCSolicitante, EstadoSolicitud, CodigoEstadoSolicitud, CodEstatus, Mensaje, NumeroCFDIs, IdsPaquete, EstatusAuditaNET) " +
                                                                  "VALUES (@IdSolicitud, @RFCSolicitante, @EstadoSolicitud, @CodigoEstadoSolicitud, @CodEstatus, @Mensaje, @NumeroCFDIs, @IdsPaquete, @EstatusAuditaNET); SELECT SCOPE_IDENTITY()", ConnectionString,
                                                                  P("@IdSolicitud", Info.IdSolicitud), P("@RFCSolicitante", Info.RFCSolicitante),
                                                                  P("@EstadoSolicitud", Info.EstadoSolicitud), P("@CodigoEstadoSolicitud", Info.CodigoEstadoSolicitud),
                                                                  P("@CodEstatus", Info.CodEstatus), P("@Mensaje", Info.Mensaje),
                                                                  P("@NumeroCFDIs", Info.NumeroCFDIs), P("@IdsPaquete", Info.IdsPaquete),
                                                                  P("@EstatusAuditaNET", Info.EstatusAuditaNET)));
                foreach (CLS_PaqueteInfo Paquete in Info.Paquetes)
                    SqlHelper.ExecuteNonQuery("INSERT INTO Paquete (IdVerificacion, IdPaquete) VALUES (@IdVerificacion, @IdPaquete)", ConnectionString,
                                              P("@IdVerificacion", Info.Id), new SqlParameter("@IdPaquete", Paquete.IdPaquete));
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Save: {0}", ex.Message));
            }
        }
    }
}
