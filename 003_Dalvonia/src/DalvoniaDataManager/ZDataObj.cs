using System.Collections.Generic;

namespace DalvoniaDataManager
{
    /// <summary>
    /// Where one kind of data lies: its paths, and the mask of extensions its files have.
    /// </summary>
    public class ZDataObj
    {
        public class ZPath
        {
            public enum PathType
            {
                Directory = 0,
                fFolder = Directory,
                File = 1
            }

            public string stPath;
            public PathType type = PathType.Directory;
            /// <summary>Folders below the path are taken too.</summary>
            public bool bIncludeSub = true;
            /// <summary>The watcher leaves the path out.</summary>
            public bool bIsSkipWatch;
        }

        public class ZMask
        {
            public enum MaskType
            {
                None = 0,
                /// <summary>stMask lists the extensions files must have ("*.doc;*.docx").</summary>
                Mask = 1,
                enExtension = Mask,
                Include_Mask = Mask
            }

            public string stMask = string.Empty;
            public MaskType type = MaskType.None;
        }

        public List<ZPath> DataPaths = new List<ZPath>();

        public ZMask Mask = new ZMask();
    }
}
