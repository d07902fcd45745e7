using System.Xml.Serialization;

namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects.cfdv3_2
{
    /// <summary>
    /// One tax transferred or withheld (Traslado or Retencion; a withholding has no tasa).
    /// </summary>
    public class ComprobanteImpuestosTraslado
    {
        [XmlAttribute] public string impuesto { get; set; }
        [XmlAttribute] public decimal tasa { get; set; }
        [XmlAttribute] public decimal importe { get; set; }
    }
}
