using System.Xml.Serialization;

namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects.cfdv3_2
{
    public class ComprobanteReceptor
    {
        [XmlAttribute] public string rfc { get; set; }
        [XmlAttribute] public string nombre { get; set; }
        public t_Ubicacion Domicilio { get; set; }
    }
}
