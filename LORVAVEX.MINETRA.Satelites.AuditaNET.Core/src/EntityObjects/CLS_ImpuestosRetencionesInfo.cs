namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects
{
    /// <summary>
    /// A tax withheld by a CFDI (book Aud_ImpuestosRetenciones); ImpuestoLocal marks the local taxes.
    /// </summary>
    public class CLS_ImpuestosRetencionesInfo
    {
        public string UUID { get; set; }
        public string Impuesto { get; set; }
        public decimal TasaOCuota { get; set; }
        public decimal Importe { get; set; }
        public bool ImpuestoLocal { get; set; }
    }
}
