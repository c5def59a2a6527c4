using System;
using System.Collections.Generic;
using Dalvonia.Core.OCR;

namespace Dalvonia.Forms.OCR
{
    /// <summary>The OCR languages as the dashboard's language combo shows them.</summary>
    public static class LanguagesManager
    {
        /// <summary>One entry of the language combo: the value it stores and the name it shows.</summary>
        public class LanguageName
        {
            public Languages.LanguagesEnum LangID { get; set; }

            public string LangName { get; set; }
        }

        public static class LanguageNames
        {
            /// <summary>Every language of the engine, named as the enum names it.</summary>
            public static List<LanguageName> GetLanguages()
            {
                List<LanguageName> lstLanguages = new List<LanguageName>();
                foreach (Languages.LanguagesEnum lang in Enum.GetValues(typeof(Languages.LanguagesEnum)))
                    lstLanguages.Add(new LanguageName { LangID = lang, LangName = lang.ToString() });
                return lstLanguages;
            }

            /// <summary>The language a shown name stands for; English for a name that is none.</summary>
            public static Languages.LanguagesEnum GetLanguageFromName(string sName)
            {
                foreach (LanguageName oLang in GetLanguages())
                {
                    if (oLang.LangName == sName)
                        return oLang.LangID;
                }
                return Languages.LanguagesEnum.English;
            }
        }
    }
}
