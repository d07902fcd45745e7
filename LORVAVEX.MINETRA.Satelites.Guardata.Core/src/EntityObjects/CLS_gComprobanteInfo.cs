using System;
using System.Collections.Generic;

namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects
{
    /// <summary>
    /// A CFDI of the book gComprobanteSATENC: its header and its concepts (the detail rows, by column of the
    /// detail table) and the taxes of each concept (book Aud_ImpuestoProducto).
    /// </summary>
    public class CLS_gComprobanteInfo
    {
        public string UUID { get; set; }
        public string Version { get; set; }
        public string Serie { get; set; }
        public string Folio { get; set; }
        public DateTime Fecha { get; set; }
        public string TipoDeComprobante { get; set; }
        public string RfcEmisor { get; set; }
        public string NombreEmisor { get; set; }
        public string RfcReceptor { get; set; }
        public string NombreReceptor { get; set; }
        public string MetodoPago { get; set; }
        public string FormaPago { get; set; }
        public string Moneda { get; set; }
        public decimal TipoCambio { get; set; }
        public decimal SubTotal { get; set; }
        public decimal Total { get; set; }
        public string Origen { get; set; }
        public List<Dictionary<string, object>> Conceptos { get; set; }
        public List<Dictionary<string, object>> ImpuestosConceptos { get; set; }
    }
}
