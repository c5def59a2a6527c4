namespace Dalvonia.Infrastructure
{
    /// <summary>Names shared between the parts of the program.</summary>
    public static class Constants
    {
        public static class Contracts
        {
            /// <summary>Keys of the values a data scan reports with each kind of data.</summary>
            public static class Params
            {
                /// <summary>Files and folders found, plus one for the kind itself.</summary>
                public const string CountPlusOne = "CountPlusOne";
                public const string CountPlusOneInstant = "CountPlusOneInstant";
                public const string CountPlusOneOCR = "CountPlusOneOCR";
                /// <summary>Files whose text is to be read (OCR).</summary>
                public const string OCRCount = "OCRCount";
                /// <summary>The archive (cold storage) selection kind, as the number of its DataSelectionType.</summary>
                public const string CSSType = "CSSType";
                /// <summary>Paths both in the archive selection and in the instant one.</summary>
                public const string ConflictCount = "ConflictCount";
            }
        }
    }
}
