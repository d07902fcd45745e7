using System;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects
{
    /// <summary>
    /// One entry of the import log (book Bitacora).
    /// </summary>
    public class CLS_BitacoraInfo
    {
        public string Message { get; set; }
        public string Evento { get; set; }
        public string FileName { get; set; }
        public string FullFileName { get; set; }
        public DateTime FechaImportacion { get; set; }
        public string XML { get; set; }
        public string Origen { get; set; }
        public DateTime FechaDeEvento { get; set; }
        public string Usuario { get; set; }
    }
}
