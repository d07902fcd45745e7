namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects
{
    /// <summary>
    /// The order number of a CFDI's addenda (book AddendaNumOrdenSAT).
    /// </summary>
    public class CLS_AddendaNumOrden_Info
    {
        public string UUID { get; set; }
        public string NumOrden { get; set; }
    }
}
