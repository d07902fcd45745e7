using System.Collections.Generic;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.Complementos.ComercioExterior
{
    /// <summary>
    /// The foreign-trade complement of a CFDI (book ComercioExteriorSAT), its goods
    /// (ComercioExteriorMercanciaSAT) and their specific descriptions (MercanciaDescripcionEspecificaSAT),
    /// each by column of its book.
    /// </summary>
    public class CLS_ComercioExteriorSATInfo
    {
        public Dictionary<string, object> Campos { get; set; }
        public List<Dictionary<string, object>> Mercancias { get; set; } = new List<Dictionary<string, object>>();
        public List<Dictionary<string, object>> Descripciones { get; set; } = new List<Dictionary<string, object>>();
    }
}
