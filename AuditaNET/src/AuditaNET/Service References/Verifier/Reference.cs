// Service reference of the SAT bulk-download verification service (VerificaSolicitudDescargaService.svc); endpoint in App.config.
using System.Xml.Serialization;

namespace AuditaNET.Verifier
{
    [System.ServiceModel.ServiceContract(Namespace = "http://DescargaMasivaTerceros.sat.gob.mx", ConfigurationName = "Verifier.IVerificaSolicitudDescargaService")]
    public interface IVerificaSolicitudDescargaService
    {
        [System.ServiceModel.OperationContract(Action = "http://DescargaMasivaTerceros.sat.gob.mx/IVerificaSolicitudDescargaService/VerificaSolicitudDescarga", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat]
        RespuestaVerificaSolicitudDescMasTercero VerificaSolicitudDescarga(VerificaSolicitudDescargaMasivaTercero solicitud);
    }

    public partial class VerificaSolicitudDescargaServiceClient : System.ServiceModel.ClientBase<IVerificaSolicitudDescargaService>, IVerificaSolicitudDescargaService
    {
        public VerificaSolicitudDescargaServiceClient() { }

        public RespuestaVerificaSolicitudDescMasTercero VerificaSolicitudDescarga(VerificaSolicitudDescargaMasivaTercero solicitud)
        {
            return base.Channel.VerificaSolicitudDescarga(solicitud);
        }
    }

    [XmlType(Namespace = "http://DescargaMasivaTerceros.sat.gob.mx")]
    public partial class VerificaSolicitudDescargaMasivaTercero
    {
        [XmlElement(Namespace = "http://www.w3.org/2000/09/xmldsig#")] public SignatureType Signature { get; set; }
        [XmlAttribute] public string IdSolicitud { get; set; }
        [XmlAttribute] public string RfcSolicitante { get; set; }
    }

    [XmlType(Namespace = "http://DescargaMasivaTerceros.sat.gob.mx")]
    public partial class RespuestaVerificaSolicitudDescMasTercero
    {
        [XmlElement("IdsPaquetes")] public string[] IdsPaquetes { get; set; }
        [XmlAttribute] public string CodEstatus { get; set; }
        [XmlAttribute] public int EstadoSolicitud { get; set; }
        [XmlAttribute] public string CodigoEstadoSolicitud { get; set; }
        [XmlAttribute] public int NumeroCFDIs { get; set; }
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
