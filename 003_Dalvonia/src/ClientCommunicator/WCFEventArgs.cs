using System;
using System.Xml;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ClientCommunicator
{
    /// <summary>
    /// One request to the local service and its answer. The service handlers read Action and
    /// Request and set Response; both travel as XML inside the program, and a JSON message is
    /// translated with TranslateJSON (request) and TranslateXML (answer).
    /// </summary>
    public class WCFEventArgs : EventArgs
    {
        public CommActions Action { get; set; }

        public CommFormat MessageFormat { get; set; }

        public string Request { get; set; }

        public string Response { get; set; }

        /// <summary>Set when forwarding the request to another process failed.</summary>
        public bool CommException { get; set; }

        public WCFEventArgs()
        {
            MessageFormat = CommFormat.XML;
            Request = "";
            Response = "";
        }

        /// <summary>
        /// Turns an XML answer into JSON, the root element becoming the outer property
        /// ({"root":{...}}).
        /// </summary>
        public string TranslateXML(string xml)
        {
            if (String.IsNullOrEmpty(xml))
                return xml;

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return JsonConvert.SerializeXmlNode(doc.DocumentElement, Newtonsoft.Json.Formatting.None, false);
        }

        /// <summary>
        /// Turns a JSON request into the XML the handlers read (root/...). A JSON object whose only
        /// property is "root" gives that element; any other object is wrapped in a root element.
        /// </summary>
        public string TranslateJSON(string json)
        {
            if (String.IsNullOrEmpty(json))
                return json;

            JObject obj = JObject.Parse(json);
            XmlDocument doc;
            if (obj.Count == 1 && obj.Property("root") != null)
                doc = JsonConvert.DeserializeXmlNode(json);
            else
                doc = JsonConvert.DeserializeXmlNode(json, "root");
            return doc.OuterXml;
        }
    }
}
