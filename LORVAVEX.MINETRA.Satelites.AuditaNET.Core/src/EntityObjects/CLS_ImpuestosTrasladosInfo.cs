namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects
{
    /// <summary>
    /// A tax transferred by a CFDI (book Aud_ImpuestosTraslados); ImpuestoLocal marks the local taxes.
    /// </summary>
    public class CLS_ImpuestosTrasladosInfo
    {
        public string UUID { get; set; }
        public string Impuesto { get; set; }
        public string TipoFactor { get; set; }
        public decimal TasaOCuota { get; set; }
        public decimal Importe { get; set; }
        public bool ImpuestoLocal { get; set; }
    }
}
