using System.Xml.Serialization;

namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects.cfdv3_3
{
    /// <summary>
    /// One tax transferred or withheld (Traslado or Retencion).
    /// </summary>
    public class ComprobanteImpuestosTraslado
    {
        [XmlAttribute] public decimal Base { get; set; }
        [XmlAttribute] public string Impuesto { get; set; }
        [XmlAttribute] public string TipoFactor { get; set; }
        [XmlAttribute] public decimal TasaOCuota { get; set; }
        [XmlAttribute] public decimal Importe { get; set; }
    }
}
