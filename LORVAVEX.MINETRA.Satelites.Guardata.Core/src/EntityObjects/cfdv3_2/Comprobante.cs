using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects.cfdv3_2
{
    /// <summary>
    /// A CFDI 3.2 (namespace http://www.sat.gob.mx/cfd/3, attribute version="3.2") as XmlSerializer reads it.
    /// </summary>
    [XmlRoot(Namespace = "http://www.sat.gob.mx/cfd/3")]
    public class Comprobante
    {
        [XmlAttribute] public string version { get; set; }
        [XmlAttribute] public string serie { get; set; }
        [XmlAttribute] public string folio { get; set; }
        [XmlAttribute] public string fecha { get; set; }
        [XmlAttribute] public string formaDePago { get; set; }
        [XmlAttribute] public string condicionesDePago { get; set; }
        [XmlAttribute] public decimal subTotal { get; set; }
        [XmlAttribute] public string TipoCambio { get; set; }
        [XmlAttribute] public string Moneda { get; set; }
        [XmlAttribute] public decimal total { get; set; }
        [XmlAttribute] public string tipoDeComprobante { get; set; }
        [XmlAttribute] public string metodoDePago { get; set; }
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
