using System.Xml;

using QuavaNix;

namespace ClientCommunicator
{
    /// <summary>
    /// Progress of a restore, and the XML status the service answers with when asked for it.
    /// </summary>
    public class RestoreProgress
    {
        public RestoreProgressState progressState { get; set; }

        /// <summary>
        /// Builds the restore status answer: root/response/progress_state holding the state's
        /// number, the node callers look for to tell whether a restore runs.
        /// </summary>
        public static string BuildRestoreStatus(RestoreProgress progress)
        {
            XmlDocument xdoc = new XmlDocument();
            XmlElement root = xdoc.CreateElement(string.Empty, "root", string.Empty);
            xdoc.AppendChild(root);
            XmlElement response = xdoc.CreateElement("response");
            root.AppendChild(response);

            XmlElement progressState = xdoc.CreateElement("progress_state");
            progressState.InnerText = ((int)progress.progressState).ToString();
            response.AppendChild(progressState);

            return xdoc.InnerXml;
        }
    }
}
