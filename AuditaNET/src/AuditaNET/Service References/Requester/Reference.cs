// Service reference of the SAT bulk-download request service (SolicitaDescargaService.svc); endpoint in App.config.
using System.Xml.Serialization;

namespace AuditaNET.Requester
{
    [System.ServiceModel.ServiceContract(Namespace = "http://DescargaMasivaTerceros.sat.gob.mx", ConfigurationName = "Requester.ISolicitaDescargaService")]
    public interface ISolicitaDescargaService
    {
        [System.ServiceModel.OperationContract(Action = "http://DescargaMasivaTerceros.sat.gob.mx/ISolicitaDescargaService/SolicitaDescarga", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat]
        RespuestaSolicitudDescMasTercero SolicitaDescarga(SolicitudDescargaMasivaTercero solicitud);
    }

    public partial class SolicitaDescargaServiceClient : System.ServiceModel.ClientBase<ISolicitaDescargaService>, ISolicitaDescargaService
    {
        public SolicitaDescargaServiceClient() { }

        public RespuestaSolicitudDescMasTercero SolicitaDescarga(SolicitudDescargaMasivaTercero solicitud)
        {
            return base.Channel.SolicitaDescarga(solicitud);
        }
    }

    public enum TipoDescargaMasivaTerceros { CFDI, Metadata }

    [XmlType(Namespace = "http://DescargaMasivaTerceros.sat.gob.mx")]
    public partial class SolicitudDescargaMasivaTercero
    {
        [XmlElement(Namespace = "http://www.w3.org/2000/09/xmldsig#")] public SignatureType Signature { get; set; }
        [XmlAttribute] public string RfcEmisor { get; set; }
        [XmlAttribute] public string RfcReceptor { get; set; }
        [XmlAttribute] public string RfcSolicitante { get; set; }
        [XmlAttribute] public System.DateTime FechaInicial { get; set; }
        [XmlAttribute] public System.DateTime FechaFinal { get; set; }
        [XmlAttribute] public TipoDescargaMasivaTerceros TipoSolicitud { get; set; }
    }

    [XmlType(Namespace = "http://DescargaMasivaTerceros.sat.gob.mx")]
    public partial class RespuestaSolicitudDescMasTercero
    {
        [XmlAttribute] public string IdSolicitud { get; set; }
        [XmlAttribute] public string CodEstatus { get; set; }
        [XmlAttribute] public string Mensaje { get; set; }
    }

    [XmlType(Namespace = "http://www.w3.org/2000/09/xmldsig#")] public partial class SignatureType { public SignedInfoType SignedInfo; public byte[] SignatureValue; public KeyInfoType KeyInfo; }
    [XmlType(Namespace = "http://www.w3.org/2000/09/xmldsig#")] public partial class SignedInfoType { public CanonicalizationMethodType CanonicalizationMethod; public SignatureMethodType SignatureMethod; public ReferenceType Reference; }
    [XmlType(Namespace = "http://www.w3.org/2000/09/xmldsig#")] public partial class CanonicalizationMethodType { [XmlAttribute] public string Algorithm; }
    [XmlType(Namespace = "http://www.w3.org/2000/09/xmldsig#")] public partial class SignatureMethodType { [XmlAttribute] public string Algorithm; }
    [XmlType(Namespace = "http://www.w3.org/2000/09/xmldsig#")] public partial class ReferenceType { public DigestMethodType DigestMethod; public byte[] DigestValue; }
    [XmlType(Namespace = "http://www.w3.org/2000/09/xmldsig#")] public partial class DigestMethodType { [XmlAttribute] public string Algorithm; }
    [XmlType(Namespace = "http://www.w3.org/2000/09/xmldsig#")] public partial class KeyInfoType { public X509DataType X509Data; }
    [XmlType(Namespace = "http://www.w3.org/2000/09/xmldsig#")] public partial class X509DataType { public X509IssuerSerialType X509IssuerSerial; public byte[] X509Certificate; }
    [XmlType(Namespace = "http://www.w3.org/2000/09/xmldsig#")] public partial class X509IssuerSerialType { public string X509IssuerName; public string X509SerialNumber; }
}
