using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;

namespace Dalvonia
{
    /// <summary>
    /// Opens the product's web pages in the default browser. A page is named by a link id; its
    /// address is the link base address (feature Links:BaseURL) with the id, the installation's
    /// source id and the caller's query text; a branded build may give its own address per id
    /// (<see cref="LoadLinkIdsFromFile"/>).
    /// </summary>
    public class LinkBuilder
    {
        public enum LinkAdress
        {
            share_ZZS = 380
        }

        public enum AppLinks
        {
            UpgradeAccount = 381
        }

        public static class LinkLabel
        {
            public const int BackupAndRecover = 382;
            public const int DalvoniaFreeUploadBackupResults = 383;
        }

        static LinkBuilder s_oInstance;
        static readonly object s_oLock = new object();
        readonly Dictionary<int, string> m_oBrandedLinks = new Dictionary<int, string>();

        public static LinkBuilder GetInstance()
        {
            lock (s_oLock)
            {
                if (s_oInstance == null)
                    s_oInstance = new LinkBuilder();
                return s_oInstance;
            }
        }

        /// <summary>
        /// Reads the branded addresses: &lt;Links&gt;&lt;Link id="308"&gt;https://...&lt;/Link&gt;&lt;/Links&gt;.
        /// A missing file leaves none.
        /// </summary>
        public void LoadLinkIdsFromFile(string sPath)
        {
            m_oBrandedLinks.Clear();
            if (string.IsNullOrEmpty(sPath) || !File.Exists(sPath))
                return;
            XmlDocument oDoc = new XmlDocument();
            oDoc.Load(sPath);
            foreach (XmlNode oNode in oDoc.SelectNodes("//Link[@id]"))
            {
                int nId;
                if (int.TryParse(oNode.Attributes["id"].Value, out nId) && !string.IsNullOrEmpty(oNode.InnerText.Trim()))
                    m_oBrandedLinks[nId] = oNode.InnerText.Trim();
            }
        }

        /// <summary>The branded address of the link id, or an empty text when the brand gives none.</summary>
        public string GetBrandedLink(int nLinkId)
        {
            string sUrl;
            return m_oBrandedLinks.TryGetValue(nLinkId, out sUrl) ? sUrl : string.Empty;
        }

        /// <summary>The address of a link id with the caller's query text (e.g. "p=1&amp;m=2").</summary>
        string GetLinkURL(int nLinkId, string sArgs = "")
        {
            Settings oSettings = Settings.GetInstance();
            string sUrl = GetBrandedLink(nLinkId);
            if (string.IsNullOrEmpty(sUrl))
            {
                sUrl = oSettings.GetValue("Links:BaseURL") + "?id=" + nLinkId;
                if (!string.IsNullOrEmpty(oSettings._Configurations.LinkSourceID))
                    sUrl += "&src=" + Uri.EscapeDataString(oSettings._Configurations.LinkSourceID);
            }
            if (!string.IsNullOrEmpty(sArgs))
                sUrl += (sUrl.Contains("?") ? "&" : "?") + sArgs;
            return sUrl;
        }

        public void GoLinkId(int nLinkId, string sArgs = "")
        {
            GoURL(GetLinkURL(nLinkId, sArgs));
        }

        /// <summary>
        /// Opens the address in the default browser. Off Windows (macOS aside) that is xdg-open, started
        /// directly: mono's shell start looks the opener up but starts nothing for an address.
        /// </summary>
        public void GoURL(string sUrl)
        {
            if (Platforms.Platform.IsNixRunning() && !Platforms.Platform.IsMacRunning())
                Process.Start(new ProcessStartInfo("xdg-open", "\"" + sUrl + "\"") { UseShellExecute = false });
            else
                Process.Start(new ProcessStartInfo(sUrl) { UseShellExecute = true });
        }
    }
}
