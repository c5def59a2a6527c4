using System;

namespace Dalvonia
{
    public partial class Settings
    {
        /// <summary>The account server's address when neither the config nor the features give one.</summary>
        public const string DEFAULT_ONLINE_SERVICE_URL = "http://127.0.0.1:8080/";

        /// <summary>
        /// The address of the account server that the online requests go to, ending in '/': the
        /// OnlineServiceURL of the config (the region the server gave), else the feature
        /// AppConfig:ServerPageName, else <see cref="DEFAULT_ONLINE_SERVICE_URL"/>.
        /// </summary>
        public string GetOnlineServiceURL()
        {
            string sURL = _Configurations.OnlineServiceURL;
            if (string.IsNullOrEmpty(sURL))
                sURL = GetValue("AppConfig:ServerPageName");
            if (string.IsNullOrEmpty(sURL))
                sURL = DEFAULT_ONLINE_SERVICE_URL;
            return sURL.EndsWith("/") ? sURL : sURL + "/";
        }
    }
}
