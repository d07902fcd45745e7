using System.Xml.Serialization;

namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects.cfdv3_3
{
    public class ComprobanteConcepto
    {
        [XmlAttribute] public string ClaveProdServ { get; set; }
        [XmlAttribute] public string NoIdentificacion { get; set; }
        [XmlAttribute] public decimal Cantidad { get; set; }
        [XmlAttribute] public string ClaveUnidad { get; set; }
        [XmlAttribute] public string Descripcion { get; set; }
        [XmlAttribute] public decimal ValorUnitario { get; set; }
        [XmlAttribute] public decimal Importe { get; set; }
        public ComprobanteImpuestos Impuestos { get; set; }
    }
}
