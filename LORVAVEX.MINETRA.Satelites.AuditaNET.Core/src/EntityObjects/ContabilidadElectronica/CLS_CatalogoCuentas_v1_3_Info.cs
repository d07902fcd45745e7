using System.Collections.Generic;
using System.Xml.Serialization;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.ContabilidadElectronica
{
    /// <summary>
    /// Catálogo de Cuentas 1.3 of the electronic accounting filings, as the SAT's XML gives it.
    /// </summary>
    public class CLS_CatalogoCuentas_v1_3_Info
    {
        [XmlRoot("Catalogo", Namespace = "http://www.sat.gob.mx/esquemas/ContabilidadE/1_3/CatalogoCuentas")]
        public class Catalogo
        {
            [XmlElement("Ctas")] public List<Ctas> Ctas { get; set; }
            [XmlAttribute] public string Version { get; set; }
            [XmlAttribute] public string RFC { get; set; }
            [XmlAttribute] public string Mes { get; set; }
            [XmlAttribute] public int Anio { get; set; }
            [XmlAttribute] public string Sello { get; set; }
            [XmlAttribute("noCertificado")] public string NoCertificado { get; set; }
            [XmlAttribute] public string Certificado { get; set; }
        }

        public class Ctas
        {
            [XmlAttribute] public string CodAgrup { get; set; }
            [XmlAttribute] public string NumCta { get; set; }
            [XmlAttribute] public string Desc { get; set; }
            [XmlAttribute] public string SubCtaDe { get; set; }
            [XmlAttribute] public int Nivel { get; set; }
            [XmlAttribute] public string Natur { get; set; }
        }
    }
}
