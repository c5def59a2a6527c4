using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace ClientCommunicator
{
    /// <summary>
    /// The local HTTP service of the backup client (CloudBackupService). The restore client serves
    /// the same two calls under CloudRestoreService: CloudClientFetch?action=..&amp;format=.. (GET)
    /// and CloudClientInvoke?action=..&amp;format=.. (POST, the request in the body).
    /// </summary>
    [ServiceContract]
    public interface IClientCommunicator
    {
        [OperationContract]
        [WebGet(UriTemplate = "CloudClientFetch?action={action}&format={format}")]
        Stream CloudClientFetch(string action, string format);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "CloudClientInvoke?action={action}&format={format}")]
        Stream CloudClientInvoke(string action, string format, Stream body);
    }
}
