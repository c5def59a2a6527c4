using System.Collections.Generic;
using System.IO;
using System.Xml;
using Dalvonia;

namespace DalvoniaSharedLib
{
    /// <summary>
    /// The credentials of the network locations (shares) the backup reaches, sent by the web
    /// console through the local service. They are kept encrypted (machine key) in the data
    /// folder's NetworkCredentials.dat and held in memory after <see cref="ReloadCredentials"/>.
    /// </summary>
    public class NetworkCredentialsManager
    {
        public const string CREDENTIALS_FILE = "NetworkCredentials.dat";

        /// <summary>The credentials of one network location.</summary>
        public class NetCreds
        {
            public string URI { get; set; }
            public string Username { get; set; }
            public string Password { get; set; }
            public string Domain { get; set; }
        }

        static readonly NetworkCredentialsManager s_oInstance = new NetworkCredentialsManager();

        readonly List<NetCreds> m_oCredentials = new List<NetCreds>();

        public static NetworkCredentialsManager Instance
        {
            get { return s_oInstance; }
        }

        static string FilePath
        {
            get { return Settings.GetInstance()._DalvoniaPaths.DataFolderPath + CREDENTIALS_FILE; }
        }

        /// <summary>Replaces the kept credentials with these.</summary>
        public void SaveCredentials(List<NetCreds> oCredentials)
        {
            XmlDocument oDoc = new XmlDocument();
            XmlElement oRoot = oDoc.CreateElement("NetworkCredentials");
            oDoc.AppendChild(oRoot);
            foreach (NetCreds oCred in oCredentials)
            {
                XmlElement oItem = oDoc.CreateElement("Location");
                oItem.SetAttribute("uri", oCred.URI ?? string.Empty);
                oItem.SetAttribute("username", oCred.Username ?? string.Empty);
                oItem.SetAttribute("password", oCred.Password ?? string.Empty);
                oItem.SetAttribute("domain", oCred.Domain ?? string.Empty);
                oRoot.AppendChild(oItem);
            }
            Settings.SaveSecureFile(FilePath, Settings.GetInstance()._MK, oDoc.OuterXml);
        }

        /// <summary>Reads the kept credentials into memory (none when there is no file or it cannot be read).</summary>
        public void ReloadCredentials()
        {
            lock (m_oCredentials)
            {
                m_oCredentials.Clear();
                string sXml = null;
                if (!File.Exists(FilePath) || !Settings.LoadSecureFile(FilePath, Settings.GetInstance()._MK, ref sXml))
                    return;
                XmlDocument oDoc = new XmlDocument();
                oDoc.LoadXml(sXml);
                foreach (XmlElement oItem in oDoc.DocumentElement.SelectNodes("Location"))
                    m_oCredentials.Add(new NetCreds
                    {
                        URI = oItem.GetAttribute("uri"),
                        Username = oItem.GetAttribute("username"),
                        Password = oItem.GetAttribute("password"),
                        Domain = oItem.GetAttribute("domain")
                    });
            }
        }
    }
}
