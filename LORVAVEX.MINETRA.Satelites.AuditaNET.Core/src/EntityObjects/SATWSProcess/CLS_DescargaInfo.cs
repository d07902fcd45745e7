namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.SATWSProcess
{
    /// <summary>
    /// A downloaded package: the service's answer and the zip saved.
    /// </summary>
    public class CLS_DescargaInfo
    {
        public string CodEstatus { get; set; }
        public string Mensaje { get; set; }
        public string IdPaquete { get; set; }
        public string IdSolicitud { get; set; }
        public string RFCSolicitante { get; set; }
        public string NombreZip { get; set; }
        public string RutaZip { get; set; }
    }
}
