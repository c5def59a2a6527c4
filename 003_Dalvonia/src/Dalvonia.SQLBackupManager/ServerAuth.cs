using System.IO;
using System.Xml;

namespace Dalvonia.SQLBackupManager
{
    /// <summary>
    /// How to log on to a SQL Server. The logons are kept, as the machine's secure file
    /// SQLServerAuthenticationXmlPath, in the form
    /// &lt;Servers&gt;&lt;Server Name="..."&gt;&lt;AuthType&gt;WindowsAuthentication|SQLServerAuthentication&lt;/AuthType&gt;&lt;Username/&gt;&lt;Password/&gt;&lt;/Server&gt;&lt;/Servers&gt;.
    /// </summary>
    public class ServerAuth
    {
        public string ServerName { get; set; }

        public SharedClass.AuthenticationType AuthType { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        /// <summary>The saved logons; an empty document when there are none.</summary>
        public XmlDocument LoadXMLDocument()
        {
            XmlDocument oDoc = new XmlDocument();
            Settings oSettings = Settings.GetInstance();
            string sPath = oSettings._DalvoniaPaths.SQLServerAuthenticationXmlPath;
            string sXml = string.Empty;
            if (File.Exists(sPath) && Settings.LoadSecureFile(sPath, oSettings._MK, ref sXml) && !string.IsNullOrEmpty(sXml))
                oDoc.LoadXml(sXml);
            return oDoc;
        }

        /// <summary>Puts this logon into the document under the server's name, replacing an older one.</summary>
        public void vSaveXML(string sServer, XmlDocument oDoc)
        {
            XmlElement oRoot = oDoc.DocumentElement;
            foreach (XmlElement oOld in oRoot.SelectNodes("Server"))
                if (oOld.GetAttribute("Name") == sServer)
                    oRoot.RemoveChild(oOld);
            XmlElement oServer = oDoc.CreateElement("Server");
            oServer.SetAttribute("Name", sServer);
            oServer.AppendChild(oDoc.CreateElement("AuthType")).InnerText =
                AuthType == SharedClass.AuthenticationType.SQL_SERVER_AUTHENTICATION ? "SQLServerAuthentication" : "WindowsAuthentication";
            oServer.AppendChild(oDoc.CreateElement("Username")).InnerText = Username ?? string.Empty;
            oServer.AppendChild(oDoc.CreateElement("Password")).InnerText = Password ?? string.Empty;
            oRoot.AppendChild(oServer);
        }

        /// <summary>The saved logon of a server, or null.</summary>
        internal static ServerAuth Load(string sServer)
        {
            XmlDocument oDoc = new ServerAuth().LoadXMLDocument();
            if (oDoc.DocumentElement == null)
                return null;
            foreach (XmlElement oServer in oDoc.DocumentElement.SelectNodes("Server"))
            {
                if (oServer.GetAttribute("Name") != sServer)
                    continue;
                ServerAuth oAuth = new ServerAuth { ServerName = sServer };
                XmlNode oNode = oServer.SelectSingleNode("AuthType");
                oAuth.AuthType = oNode != null && oNode.InnerText == "SQLServerAuthentication"
                    ? SharedClass.AuthenticationType.SQL_SERVER_AUTHENTICATION : SharedClass.AuthenticationType.WINDOWS_AUTHENTICATION;
                oNode = oServer.SelectSingleNode("Username");
                oAuth.Username = oNode == null ? string.Empty : oNode.InnerText;
                oNode = oServer.SelectSingleNode("Password");
                oAuth.Password = oNode == null ? string.Empty : oNode.InnerText;
                return oAuth;
            }
            return null;
        }
    }
}
