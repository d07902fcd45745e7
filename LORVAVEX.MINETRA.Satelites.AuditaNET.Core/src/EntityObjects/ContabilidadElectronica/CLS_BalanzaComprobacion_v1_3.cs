using System.Collections.Generic;
using System.Xml.Serialization;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.ContabilidadElectronica
{
    /// <summary>
    /// Balanza de Comprobación 1.3 of the electronic accounting filings, as the SAT's XML gives it.
    /// </summary>
    public class CLS_BalanzaComprobacion_v1_3
    {
        [XmlRoot("Balanza", Namespace = "http://www.sat.gob.mx/esquemas/ContabilidadE/1_3/BalanzaComprobacion")]
        public class Balanza
        {
            [XmlElement("Ctas")] public List<Ctas> Ctas { get; set; }
            [XmlAttribute] public string Version { get; set; }
            [XmlAttribute] public string RFC { get; set; }
            [XmlAttribute] public string Mes { get; set; }
            [XmlAttribute] public int Anio { get; set; }
            [XmlAttribute] public string TipoEnvio { get; set; }
            [XmlAttribute] public string Sello { get; set; }
            [XmlAttribute("noCertificado")] public string NoCertificado { get; set; }
            [XmlAttribute] public string Certificado { get; set; }
        }

        public class Ctas
        {
            [XmlAttribute] public string NumCta { get; set; }
            [XmlAttribute] public decimal SaldoIni { get; set; }
            [XmlAttribute] public decimal Debe { get; set; }
            [XmlAttribute] public decimal Haber { get; set; }
            [XmlAttribute] public decimal SaldoFin { get; set; }
        }
    }
}
