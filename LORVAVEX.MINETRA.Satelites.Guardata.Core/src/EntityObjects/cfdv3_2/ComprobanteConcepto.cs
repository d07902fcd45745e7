using System.Xml.Serialization;

namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects.cfdv3_2
{
    public class ComprobanteConcepto
    {
        [XmlAttribute] public decimal cantidad { get; set; }
        [XmlAttribute] public string unidad { get; set; }
        [XmlAttribute] public string noIdentificacion { get; set; }
        [XmlAttribute] public string descripcion { get; set; }
        [XmlAttribute] public decimal valorUnitario { get; set; }
        [XmlAttribute] public decimal importe { get; set; }
    }
}
