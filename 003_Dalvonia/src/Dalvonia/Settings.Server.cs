namespace Dalvonia
{
    public partial class Settings
    {
        /// <summary>A server install run by the user who installed it (see <see cref="DalvoniaSharedLib.ServerCheck"/>).</summary>
        public bool IsServerAndSameUser()
        {
            return new DalvoniaSharedLib.ServerCheck().IsServerAndSameUser(false);
        }

        /// <summary>The user who installed the server install, or "".</summary>
        public string GetServerInstallerName()
        {
            string sMessage;
            return new DalvoniaSharedLib.ServerCheck().GetServerInstallerName(out sMessage);
        }
    }
}
