namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects
{
    /// <summary>
    /// A grouping of the SAT import (book AgrupacionesSAT): the Origen given to the CFDIs of a type.
    /// </summary>
    public class CLS_AgrupacionesInfo
    {
        public int Id { get; set; }
        public string TipoDeComprobante { get; set; }
        public string Origen { get; set; }
    }
}
