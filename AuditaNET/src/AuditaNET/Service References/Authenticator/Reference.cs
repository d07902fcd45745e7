// Service reference of the SAT bulk-download authentication service (Autenticacion.svc); endpoint in App.config.
namespace AuditaNET.Authenticator
{
    [System.ServiceModel.ServiceContract(Namespace = "http://DescargaMasivaTerceros.gob.mx", ConfigurationName = "Authenticator.IAutenticacion")]
    public interface IAutenticacion
    {
        [System.ServiceModel.OperationContract(Action = "http://DescargaMasivaTerceros.gob.mx/IAutenticacion/Autentica", ReplyAction = "http://DescargaMasivaTerceros.gob.mx/IAutenticacion/AutenticaResponse")]
        string Autentica();
    }

    public partial class AutenticacionClient : System.ServiceModel.ClientBase<IAutenticacion>, IAutenticacion
    {
        public AutenticacionClient() { }

        public string Autentica()
        {
            return base.Channel.Autentica();
        }
    }
}
