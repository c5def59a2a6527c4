using System;

namespace DalvoniaSharedLib
{
    /// <summary>
    /// Path and window helpers in the manner of the Windows shell functions.
    /// </summary>
    public static class SharedWin32
    {
        /// <summary>
        /// True for a network (UNC) path: \\server\share..., also in its long form \\?\UNC\...
        /// A local long path (\\?\C:\...) and a device path (\\.\...) are not UNC.
        /// </summary>
        public static bool PathIsUNC(string path)
        {
            if (String.IsNullOrEmpty(path))
                return false;
            if (path.StartsWith(@"\\?\", StringComparison.Ordinal))
                return path.StartsWith(@"\\?\UNC\", StringComparison.OrdinalIgnoreCase);
            if (path.StartsWith(@"\\.\", StringComparison.Ordinal))
                return false;
            return path.StartsWith(@"\\", StringComparison.Ordinal);
        }
    }
}
