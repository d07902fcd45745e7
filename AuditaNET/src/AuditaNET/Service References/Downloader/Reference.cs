// Service reference of the SAT bulk-download package service (DescargaMasivaService.svc); endpoint in App.config.
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace AuditaNET.Downloader
{
    [ServiceContract(Namespace = "http://DescargaMasivaTerceros.sat.gob.mx", ConfigurationName = "Downloader.IDescargaMasivaTercerosService")]
    public interface IDescargaMasivaTercerosService
    {
        [OperationContract(Action = "http://DescargaMasivaTerceros.sat.gob.mx/IDescargaMasivaTercerosService/Descargar", ReplyAction = "*")]
        Message Descargar(Message request);
    }

    /// <summary>
    /// The messages are written and read here: Mono's XmlSerializer formatter reads no SOAP header
    /// (the answer respuesta travels in one).
    /// </summary>
    public partial class DescargaMasivaTercerosServiceClient : ClientBase<IDescargaMasivaTercerosService>
    {
        const string Ns = "http://DescargaMasivaTerceros.sat.gob.mx";

        public DescargaMasivaTercerosServiceClient() { }

        public RespuestaDescargaMasivaTerceros Descargar(PeticionDescargaMasivaTerceros peticionDescarga, out Stream Paquete)
        {
            StringBuilder Request = new StringBuilder();
            using (XmlWriter Writer = XmlWriter.Create(Request, new XmlWriterSettings { OmitXmlDeclaration = true }))
                new XmlSerializer(typeof(PeticionDescargaMasivaTerceros), new XmlRootAttribute("peticionDescarga") { Namespace = Ns }).Serialize(Writer, peticionDescarga);
            string Body = string.Format("<PeticionDescargaMasivaTercerosEntrada xmlns=\"{0}\">{1}</PeticionDescargaMasivaTercerosEntrada>", Ns, Request);
            using (Message Reply = Channel.Descargar(Message.CreateMessage(Endpoint.Binding.MessageVersion, Ns + "/IDescargaMasivaTercerosService/Descargar", XmlReader.Create(new StringReader(Body)))))
            {
                if (Reply.IsFault)
                    throw FaultException.CreateFault(MessageFault.CreateFault(Reply, int.MaxValue));
                int Header = Reply.Headers.FindHeader("respuesta", Ns);
                string Zip = (string)((XElement)XNode.ReadFrom(Reply.GetReaderAtBodyContents())).Element(XName.Get("Paquete", Ns));
                Paquete = Zip == null ? null : new MemoryStream(Convert.FromBase64String(Zip));
                return Header < 0 ? null : (RespuestaDescargaMasivaTerceros)new XmlSerializer(typeof(RespuestaDescargaMasivaTerceros), new XmlRootAttribute("respuesta") { Namespace = Ns })
                                                                             .Deserialize(Reply.Headers.GetReaderAtHeader(Header));
            }
        }
    }

    [XmlType(Namespace = "http://DescargaMasivaTerceros.sat.gob.mx")]
    public partial class PeticionDescargaMasivaTerceros
    {
        [XmlElement(Namespace = "http://www.w3.org/2000/09/xmldsig#")] public SignatureType Signature { get; set; }
        [XmlAttribute] public string IdPaquete { get; set; }
        [XmlAttribute] public string RfcSolicitante { get; set; }
    }

    [XmlType(Namespace = "http://DescargaMasivaTerceros.sat.gob.mx")]
    public partial class RespuestaDescargaMasivaTerceros
    {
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
