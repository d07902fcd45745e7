using System.Collections.Generic;
using System.Xml.Serialization;

namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects.cfdv3_2
{
    public class ComprobanteImpuestos
    {
        [XmlArrayItem("Traslado")] public List<ComprobanteImpuestosTraslado> Traslados { get; set; }
        [XmlArrayItem("Retencion")] public List<ComprobanteImpuestosTraslado> Retenciones { get; set; }
    }
}
