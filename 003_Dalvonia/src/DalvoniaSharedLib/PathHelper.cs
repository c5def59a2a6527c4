using System;
using System.Collections.Generic;
using System.IO;

namespace DalvoniaSharedLib
{
    /// <summary>
    /// Path text helpers: the trailing separator, the Windows long-path form ("\\?\"), and
    /// emptying a folder.
    /// </summary>
    public static class PathHelper
    {
        public const string LONG_PATH_SYMBOL = @"\\?\";
        public const string LONG_UNC_SYMBOL = @"\\?\UNC\";

        static bool IsSeparator(char c)
        {
            return c == '\\' || c == '/';
        }

        /// <summary>The path with one separator at its end (the system's own, if it had none).</summary>
        public static string AddBS(string sPath)
        {
            if (string.IsNullOrEmpty(sPath))
                return sPath;
            return IsSeparator(sPath[sPath.Length - 1]) ? sPath : sPath + Path.DirectorySeparatorChar;
        }

        /// <summary>The path without separators at its end ("C:\" gives "C:").</summary>
        public static string RemoveBS(string sPath)
        {
            if (string.IsNullOrEmpty(sPath))
                return sPath;
            string sTrimmed = sPath.TrimEnd('\\', '/');
            return sTrimmed.Length == 0 ? sPath.Substring(0, 1) : sTrimmed;
        }

        /// <summary>
        /// The Windows long-path form of a path: "\\?\C:\..." or "\\?\UNC\server\share\...".
        /// A path already in that form is returned as it is.
        /// </summary>
        public static string GetWindowsLongPathName(string sPath)
        {
            if (string.IsNullOrEmpty(sPath) || sPath.StartsWith(LONG_PATH_SYMBOL))
                return sPath;
            if (sPath.StartsWith(@"\\"))
                return LONG_UNC_SYMBOL + sPath.Substring(2);
            return LONG_PATH_SYMBOL + sPath;
        }

        /// <summary>The path without the long-path symbol ("\\?\UNC\s\x" gives "\\s\x").</summary>
        public static string TrimLongPathSymbol(string sPath)
        {
            if (string.IsNullOrEmpty(sPath))
                return sPath;
            if (sPath.StartsWith(LONG_UNC_SYMBOL, StringComparison.OrdinalIgnoreCase))
                return @"\\" + sPath.Substring(LONG_UNC_SYMBOL.Length);
            if (sPath.StartsWith(LONG_PATH_SYMBOL))
                return sPath.Substring(LONG_PATH_SYMBOL.Length);
            return sPath;
        }

        /// <summary>
        /// The path on the disk that holds it: a mapped drive at its start is replaced by the share
        /// it maps to (from the given map of drive to share; null for none).
        /// </summary>
        public static string GetWindowsPhysicalPath(string sPath, Dictionary<string, string> oMappedDrives)
        {
            string sResult = TrimLongPathSymbol(sPath);
            if (oMappedDrives != null && !string.IsNullOrEmpty(sResult))
            {
                foreach (KeyValuePair<string, string> oPair in oMappedDrives)
                {
                    string sDrive = RemoveBS(oPair.Key);
                    if (sResult.StartsWith(sDrive, StringComparison.OrdinalIgnoreCase))
                        return RemoveBS(oPair.Value) + sResult.Substring(sDrive.Length);
                }
            }
            return sResult;
        }

        /// <summary>Deletes everything inside the folder and keeps the folder. Nothing happens when it does not exist.</summary>
        public static void EmptyDirectory(string sPath)
        {
            if (string.IsNullOrEmpty(sPath) || !Directory.Exists(sPath))
                return;
            DirectoryInfo oDir = new DirectoryInfo(sPath);
            foreach (FileInfo oFile in oDir.GetFiles())
            {
                oFile.Attributes = FileAttributes.Normal;
                oFile.Delete();
            }
            foreach (DirectoryInfo oSub in oDir.GetDirectories())
            {
                EmptyDirectory(oSub.FullName);
                oSub.Delete(false);
            }
        }

        /// <summary><see cref="EmptyDirectory"/> for a folder given in long-path form or not.</summary>
        public static void ZetaEmptyDirectory(string sPath)
        {
            EmptyDirectory(Path.DirectorySeparatorChar == '\\' ? sPath : TrimLongPathSymbol(sPath));
        }
    }
}
