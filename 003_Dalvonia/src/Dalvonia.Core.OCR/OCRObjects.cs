namespace Dalvonia.Core.OCR
{
    /// <summary>The languages text is read in from pictures and scans.</summary>
    public static class Languages
    {
        /// <summary>Saved as its number (the lang attribute of Data.xml): values keep their place.</summary>
        public enum LanguagesEnum
        {
            English = 0
        }
    }

    /// <summary>A file or folder whose pictures and scans get their text read (OCR), and in which language.</summary>
    public class OCRObjects
    {
        public string Path { get; set; }

        public Languages.LanguagesEnum Language { get; set; }

        /// <summary>The path is a folder (it ends with a separator in Data.xml).</summary>
        public bool IsFolder { get; set; }
    }
}
