using System.Collections.Generic;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects
{
    /// <summary>
    /// The meal-voucher complement of a CFDI (book ValesDeDespensaSAT): its header and its concepts
    /// (detail rows by column).
    /// </summary>
    public class CLS_ValesDeDespensa_Info
    {
        public string UUID { get; set; }
        public string TipoOperacion { get; set; }
        public string RegistroPatronal { get; set; }
        public string NumeroDeCuenta { get; set; }
        public decimal Total { get; set; }
        public List<Dictionary<string, object>> Conceptos { get; set; } = new List<Dictionary<string, object>>();
    }
}
