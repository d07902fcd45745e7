using System.Collections.Generic;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.Complementos.Pagos
{
    /// <summary>
    /// One payment of a payment complement as the import reads it: the payment, its related documents,
    /// its tax totals and its transferred and withheld taxes, each by attribute of the complement.
    /// </summary>
    public class CLS_PagoSATInfo
    {
        public Dictionary<string, object> Pago { get; set; }
        public List<Dictionary<string, object>> DoctosRelacionados { get; set; } = new List<Dictionary<string, object>>();
        public Dictionary<string, object> Impuestos { get; set; }
        public List<Dictionary<string, object>> Traslados { get; set; } = new List<Dictionary<string, object>>();
        public List<Dictionary<string, object>> Retenciones { get; set; } = new List<Dictionary<string, object>>();
    }
}
