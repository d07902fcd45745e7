using System.Xml.Serialization;

namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects.cfdv3_3
{
    public class ComprobanteEmisor
    {
        [XmlAttribute] public string Rfc { get; set; }
        [XmlAttribute] public string Nombre { get; set; }
    }
}
