using System;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.SATWSProcess
{
    /// <summary>
    /// A bulk-download request to the SAT web services (book Solicitud).
    /// </summary>
    public class CLS_SolicitudInfo
    {
        /// <summary>The service's request states (EstadoSolicitud), with its numbers.</summary>
        public enum Estatus { Aceptada = 1, EnProceso = 2, Terminada = 3, Error = 4, Rechazada = 5, Vencida = 6 }

        /// <summary>Column names of the book.</summary>
        public static class ColumnsMap
        {
            public const string IdSolicitud = "IdSolicitud";
        }

        public int Id { get; set; }
        public bool VerReporte { get; set; }
        public string RFCSolicitante { get; set; }
        public string RFCEmisor { get; set; }
        public string RFCReceptor { get; set; }
        public DateTime FechaInicial { get; set; }
        public DateTime FechaFinal { get; set; }
        public string IdSolicitud { get; set; }
        public string CodEstatus { get; set; }
        public string Mensaje { get; set; }
        public Estatus EstatusAuditaNET { get; set; }
        public string DescEstatusAuditaNET { get; set; }
    }
}
