using System;
using System.Collections.Generic;

namespace Scanner
{
    /// <summary>Options of the data scanner.</summary>
    public static class ScanOptions
    {
        /// <summary>
        /// The extensions a mask names, each as ".ext" in lower case: "*.doc; *.DOCX,txt" gives
        /// ".doc", ".docx", ".txt". Parts without an extension ("*", "*.*") are left out.
        /// </summary>
        public static List<string> GenerateExtensionsList(string sMask)
        {
            List<string> oResult = new List<string>();
            if (string.IsNullOrEmpty(sMask))
                return oResult;
            foreach (string sPart in sMask.Split(new[] { ';', ',', '|', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string sExtension = sPart.Trim();
                int nDot = sExtension.LastIndexOf('.');
                sExtension = nDot >= 0 ? sExtension.Substring(nDot) : "." + sExtension.TrimStart('*');
                if (sExtension.Length < 2 || sExtension.Contains("*") || sExtension.Contains("?"))
                    continue;
                sExtension = sExtension.ToLowerInvariant();
                if (!oResult.Contains(sExtension))
                    oResult.Add(sExtension);
            }
            return oResult;
        }
    }
}
