using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects.cfdv3_3
{
    /// <summary>
    /// A CFDI 3.3 (namespace http://www.sat.gob.mx/cfd/3, attribute Version="3.3") as XmlSerializer reads it.
    /// </summary>
    [XmlRoot(Namespace = "http://www.sat.gob.mx/cfd/3")]
    public class Comprobante
    {
        [XmlAttribute] public string Version { get; set; }
        [XmlAttribute] public string Serie { get; set; }
        [XmlAttribute] public string Folio { get; set; }
        [XmlAttribute] public string Fecha { get; set; }
        [XmlAttribute] public string FormaPago { get; set; }
        [XmlAttribute] public string CondicionesDePago { get; set; }
        [XmlAttribute] public decimal SubTotal { get; set; }
        [XmlAttribute] public string Moneda { get; set; }
        [XmlAttribute] public decimal TipoCambio { get; set; }
        [XmlAttribute] public decimal Total { get; set; }
        [XmlAttribute] public string TipoDeComprobante { get; set; }
        [XmlAttribute] public string MetodoPago { get; set; }
        public ComprobanteEmisor Emisor { get; set; }
        public ComprobanteReceptor Receptor { get; set; }
        [XmlArrayItem("Concepto")] public List<ComprobanteConcepto> Conceptos { get; set; }
        public ComprobanteImpuestos Impuestos { get; set; }
        public ComprobanteComplemento Complemento { get; set; }

        public static Comprobante LoadFromFile(string FileName)
        {
            using (FileStream Stream = File.OpenRead(FileName))
                return (Comprobante)new XmlSerializer(typeof(Comprobante)).Deserialize(Stream);
        }
    }
}
