using System;
using System.IO;

namespace DalvoniaSharedLib
{
    /// <summary>
    /// Locates the folders of the user's mail and contacts relative to the user's known folders.
    /// </summary>
    public class EmailPathInfo
    {
        /// <summary>
        /// The folder holding path, with a trailing separator, so a sibling's name can be
        /// appended: the parent of the desktop folder is the user's profile folder.
        /// </summary>
        public static string GetParentPath(string path)
        {
            if (String.IsNullOrEmpty(path))
                return "";

            string parent = Path.GetDirectoryName(path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
            if (String.IsNullOrEmpty(parent))
                return "";
            if (parent[parent.Length - 1] != Path.DirectorySeparatorChar)
                parent += Path.DirectorySeparatorChar;
            return parent;
        }
    }
}
