using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using DalvoniaSharedLib;

namespace Dalvonia.CommonTypes
{
    /// <summary>
    /// One request to the account server: the fields are posted as a form to
    /// "&lt;server&gt;api/&lt;action&gt;" and the answer is the XML
    /// &lt;OnlineApi&gt;&lt;Response&gt;&lt;ErrorCode/&gt;&lt;Message/&gt;&lt;/Response&gt;&lt;/OnlineApi&gt;,
    /// ErrorCode being a <see cref="DalvoniaErrorCodes"/> value (0 for success).
    /// </summary>
    public class OnlineRequest
    {
        public const int TIMEOUT_MS = 60000;

        HttpWebRequest m_oRequest;
        bool m_bAborted;

        /// <summary>The answer's XML text, after <see cref="Send"/>.</summary>
        public string ResponseXML { get; private set; }

        /// <summary>The answer, after <see cref="Send"/>.</summary>
        public XmlDocument Response { get; private set; }

        /// <summary>
        /// Posts the fields and reads the answer. Returns the answer's code: the server's ErrorCode,
        /// ERROR_CANNOT_CONNECT_SERVER when the server cannot be reached (or the request was
        /// aborted), Access_END_POINT_INVALID when the answer is not the server's XML.
        /// </summary>
        public DalvoniaErrorCodes Send(Settings oSettings, string sAction, IDictionary<string, string> oFields)
        {
            ResponseXML = null;
            Response = null;
            StringBuilder oBody = new StringBuilder();
            foreach (KeyValuePair<string, string> oField in oFields)
            {
                if (oBody.Length > 0)
                    oBody.Append('&');
                oBody.Append(Uri.EscapeDataString(oField.Key)).Append('=').Append(Uri.EscapeDataString(oField.Value ?? string.Empty));
            }
            byte[] aBody = Encoding.UTF8.GetBytes(oBody.ToString());
            try
            {
                HttpWebRequest oRequest = (HttpWebRequest)WebRequest.Create((oSettings ?? Settings.GetInstance()).GetOnlineServiceURL() + "api/" + sAction);
                oRequest.Method = "POST";
                oRequest.ContentType = "application/x-www-form-urlencoded";
                oRequest.Timeout = TIMEOUT_MS;
                oRequest.Proxy = null;
                lock (this)
                {
                    if (m_bAborted)
                        return DalvoniaErrorCodes.ERROR_CANNOT_CONNECT_SERVER;
                    m_oRequest = oRequest;
                }
                using (Stream oStream = oRequest.GetRequestStream())
                    oStream.Write(aBody, 0, aBody.Length);
                using (HttpWebResponse oResponse = (HttpWebResponse)oRequest.GetResponse())
                using (StreamReader oReader = new StreamReader(oResponse.GetResponseStream(), Encoding.UTF8))
                    ResponseXML = oReader.ReadToEnd();
            }
            catch (WebException ex)
            {
                CoreStaticMembers.ologger.LogError("Online request " + sAction + " failed: " + ex.Message);
                return DalvoniaErrorCodes.ERROR_CANNOT_CONNECT_SERVER;
            }
            finally
            {
                lock (this)
                    m_oRequest = null;
            }

            try
            {
                XmlDocument oDoc = new XmlDocument();
                oDoc.XmlResolver = null;
                oDoc.LoadXml(ResponseXML);
                XmlNode oCode = oDoc.SelectSingleNode("OnlineApi/Response/ErrorCode");
                if (oCode == null)
                    return DalvoniaErrorCodes.Access_END_POINT_INVALID;
                Response = oDoc;
                return (DalvoniaErrorCodes)Convert.ToInt32(oCode.InnerText);
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogError("Online request " + sAction + " answered no XML: " + ex.Message);
                return DalvoniaErrorCodes.Access_END_POINT_INVALID;
            }
        }

        /// <summary>Stops the request under way, and any later one on this object.</summary>
        public void Abort()
        {
            lock (this)
            {
                m_bAborted = true;
                if (m_oRequest != null)
                    m_oRequest.Abort();
            }
        }

        /// <summary>The text of the node under OnlineApi/Response/Message, or "" when there is none.</summary>
        public string GetMessageValue(string sPath)
        {
            XmlNode oNode = Response == null ? null : Response.SelectSingleNode("OnlineApi/Response/Message/" + sPath);
            return oNode == null ? string.Empty : oNode.InnerText;
        }

        /// <summary>The fields that name the account and this computer, from the machine info.</summary>
        public static Dictionary<string, string> MachineFields(MachineInfo oMachineInfo)
        {
            Dictionary<string, string> oFields = new Dictionary<string, string>();
            if (oMachineInfo == null)
                return oFields;
            oFields["Email"] = oMachineInfo.AccountEmail;
            oFields["Password"] = oMachineInfo.AccountPassWord;
            oFields["MachineGUID"] = oMachineInfo.MachineGUID;
            oFields["MachineName"] = oMachineInfo.MachineName;
            oFields["Email3"] = oMachineInfo.Email3;
            return oFields;
        }

        /// <summary>The saved machine info, or null when the computer was never activated.</summary>
        public static MachineInfo LoadMachineInfo()
        {
            MachineInfo oMachineInfo = new MachineInfo();
            return oMachineInfo.bloadMachineInfoFromDisk() ? oMachineInfo : null;
        }
    }
}
