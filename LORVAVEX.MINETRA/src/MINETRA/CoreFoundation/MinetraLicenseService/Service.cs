using System.Configuration;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService
{
    /// <summary>
    /// SOAP client of the licence service. Its address is the appSettings entry
    /// "MinetraLicenseService" of the program's .config file.
    /// </summary>
    [WebServiceBinding(Name = "ServiceSoap", Namespace = Service.ServiceNamespace)]
    public class Service : SoapHttpClientProtocol
    {
        public const string ServiceNamespace = "http://tempuri.org/";

        public AuthSoapHd AuthSoapHdValue;

        public Service()
        {
            Url = ConfigurationManager.AppSettings["MinetraLicenseService"];
        }

        /// <summary>
        /// The project with that id, or null when the service knows none.
        /// </summary>
        [SoapHeader("AuthSoapHdValue")]
        [SoapDocumentMethod(ServiceNamespace + "GetProject", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
                            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public CLS_ProjectInfo GetProject(int ProjectId)
        {
            object[] Results = Invoke("GetProject", new object[] { ProjectId });
            return (CLS_ProjectInfo)Results[0];
        }
    }

    [System.Xml.Serialization.XmlRoot(Namespace = Service.ServiceNamespace, IsNullable = false)]
    public class AuthSoapHd : SoapHeader
    {
        public string UserName;
        public string Password;
    }

    [System.Xml.Serialization.XmlType(Namespace = Service.ServiceNamespace)]
    public class CLS_ProjectInfo
    {
        public int Id;
        public string ConfigurationName;
        public string PasswordServer;
        public string PasswordUser;
        public string PasswordPassword;
        public string PasswordDatabase;
        public string EbookDatabase;
        public string EstuderDatabsase;
        public int LicenseObjectId;
    }
}
