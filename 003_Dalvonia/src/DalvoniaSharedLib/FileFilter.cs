using System.Collections.Generic;

namespace DalvoniaSharedLib
{
    /// <summary>
    /// A file or folder of a data selection, with the extensions (Mask) a folder is limited to;
    /// a null Mask takes every file.
    /// </summary>
    public class FileFilter
    {
        public string Path { get; set; }

        public bool bIsFolder { get; set; }

        public List<string> Mask { get; set; }
    }
}
