namespace Dalvonia.FileBrowser.Helpers
{
    /// <summary>
    /// Path helpers for the selection data the file browser writes.
    /// </summary>
    public static class DataXMLGenerator
    {
        /// <summary>
        /// The path with one trailing backslash: "Z:" gives "Z:\", "C:\Data\" stays as it is.
        /// </summary>
        public static string AddBS(string sPath)
        {
            if (string.IsNullOrEmpty(sPath) || sPath.EndsWith("\\"))
            {
                return sPath;
            }
            return sPath + "\\";
        }
    }
}
