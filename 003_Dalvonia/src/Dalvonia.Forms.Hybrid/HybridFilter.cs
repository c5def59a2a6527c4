namespace Dalvonia.Forms.Hybrid
{
    /// <summary>Whether a filter's path is left out of the local copy or kept in it.</summary>
    public enum HybridFilterType
    {
        Exclude = 0,
        exclude = Exclude,
        Include = 1,
        include = Include
    }

    /// <summary>Whether the files a filter's mask matches are the only ones kept, or the ones left out.</summary>
    public enum HybridFilterMaskType
    {
        Exclude = 0,
        exclude = Exclude,
        Include = 1,
        include = Include
    }

    /// <summary>
    /// A filter of the local (hybrid) copy, as HybridFilters.xml keeps it: the folder it applies
    /// to ("$$ALL$$" for every selected path) and an optional mask of file names.
    /// </summary>
    public class HybridFilter
    {
        /// <summary>The path that stands for every selected path.</summary>
        public const string ALL_FILES = "$$ALL$$";

        public string Path { get; set; }

        /// <summary>Wildcards ("*.iso;*.vhd"), or a regular expression when IsRegEx.</summary>
        public string Mask { get; set; }

        public bool IsRegEx { get; set; }

        public HybridFilterMaskType MaskType { get; set; }

        public HybridFilterType Type { get; set; }

        public bool IsAllFiles
        {
            get { return Path == ALL_FILES; }
        }
    }
}
