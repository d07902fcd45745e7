using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects.cfdv3_3
{
    /// <summary>
    /// The complements of the CFDI (timbre, pagos, nómina, impuestos locales, ...) as XML elements.
    /// </summary>
    public class ComprobanteComplemento
    {
        [XmlAnyElement] public List<XmlElement> Any { get; set; }
    }
}
