using System.Collections.Generic;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.SATWSProcess
{
    /// <summary>
    /// A check of a bulk-download request (book Verificacion) with the packages it lists (book Paquete).
    /// </summary>
    public class CLS_VerificacionInfo
    {
        public int Id { get; set; }
        public string IdSolicitud { get; set; }
        public string RFCSolicitante { get; set; }
        public string EstadoSolicitud { get; set; }
        public string CodigoEstadoSolicitud { get; set; }
        public string CodEstatus { get; set; }
        public string Mensaje { get; set; }
        public int NumeroCFDIs { get; set; }
        public string IdsPaquete { get; set; }
        public int EstatusAuditaNET { get; set; }
        public List<CLS_PaqueteInfo> Paquetes { get; set; }
    }
}
