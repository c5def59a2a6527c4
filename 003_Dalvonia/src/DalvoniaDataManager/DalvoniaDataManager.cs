using System;
using System.Collections.Generic;
using System.IO;

namespace DalvoniaDataManager
{
    /// <summary>
    /// Says where each kind of data (DalvoniaData) lies in a user's profile: the folders and
    /// files, and the extensions its files have.
    /// </summary>
    public class DalvoniaDataManager
    {
        #region Masks
        const string OFFICE_MASK = "*.doc;*.docx;*.docm;*.dot;*.dotx;*.xls;*.xlsx;*.xlsm;*.xlt;*.ppt;*.pptx;*.pps;*.ppsx;*.pub;*.vsd;*.vsdx;*.one;*.mdb;*.accdb;*.odt;*.ods;*.odp;*.rtf;*.pdf";
        const string FINANCE_MASK = "*.qdf;*.qbw;*.qbb;*.qba;*.qbx;*.ofx;*.qfx;*.qif;*.mny;*.tax;*.iif";
        const string BOOKS_MASK = "*.epub;*.mobi;*.azw;*.azw3;*.fb2;*.djvu;*.ibooks;*.lit;*.cbr;*.cbz";
        const string MISC_MASK = "*.txt;*.csv;*.xml;*.zip;*.rar;*.7z";
        const string ARCHIVE_MASK = "*.pst";
        const string OUTLOOK_MASK = "*.pst;*.ost";
        const string OUTLOOK_SETTINGS_MASK = "*.xml;*.srs;*.nk2;*.dat;*.rwz;*.otm";
        const string THUNDERBIRD_FOLDERS_MASK = "*.msf;*.dat;*.json";
        #endregion

        /// <summary>
        /// The places of every kind set in eData, for the given user profile folder (the current
        /// user's when null).
        /// </summary>
        public List<ZDataObj> GetDataObject(DalvoniaData eData, string sUserProfile = null)
        {
            string sProfile = string.IsNullOrEmpty(sUserProfile) ? Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) : sUserProfile;
            string sRoaming = Path.Combine(sProfile, "AppData", "Roaming");
            string sLocal = Path.Combine(sProfile, "AppData", "Local");
            string sDocuments = Path.Combine(sProfile, "Documents");
            List<ZDataObj> oResult = new List<ZDataObj>();
            HashSet<DalvoniaData> oDone = new HashSet<DalvoniaData>();
            foreach (DalvoniaData eKind in Enum.GetValues(typeof(DalvoniaData)))
            {
                if (eKind == DalvoniaData.None || (eData & eKind) != eKind || !oDone.Add(eKind))
                    continue;
                ZDataObj oData;
                switch (eKind)
                {
                    case DalvoniaData.Desktop: oData = Folders(null, Path.Combine(sProfile, "Desktop")); break;
                    case DalvoniaData.Documents: oData = Folders(null, sDocuments); break;
                    case DalvoniaData.Pictures: oData = Folders(null, Path.Combine(sProfile, "Pictures")); break;
                    case DalvoniaData.Music: oData = Folders(null, Path.Combine(sProfile, "Music")); break;
                    case DalvoniaData.Video: oData = Folders(null, Path.Combine(sProfile, "Videos")); break;
                    case DalvoniaData.Office: oData = Folders(OFFICE_MASK, sProfile); break;
                    case DalvoniaData.FinanceData: oData = Folders(FINANCE_MASK, sProfile); break;
                    case DalvoniaData.Books: oData = Folders(BOOKS_MASK, sProfile); break;
                    case DalvoniaData.MISCELLANEOUS: oData = Folders(MISC_MASK, sDocuments, Path.Combine(sProfile, "Desktop")); break;
                    case DalvoniaData.Favourites:
                        oData = Folders(null, Path.Combine(sProfile, "Favorites"));
                        AddFile(oData, Path.Combine(sLocal, "Google", "Chrome", "User Data", "Default", "Bookmarks"));
                        AddFile(oData, Path.Combine(sLocal, "Microsoft", "Edge", "User Data", "Default", "Bookmarks"));
                        break;
                    case DalvoniaData.Email:
                        oData = Folders(OUTLOOK_MASK, Path.Combine(sLocal, "Microsoft", "Outlook"), Path.Combine(sDocuments, "Outlook Files"));
                        break;
                    case DalvoniaData.EmailArchives: oData = Folders(ARCHIVE_MASK, Path.Combine(sDocuments, "Outlook Files")); break;
                    case DalvoniaData.OutlookProfile: oData = Folders(OUTLOOK_MASK, Path.Combine(sLocal, "Microsoft", "Outlook")); break;
                    case DalvoniaData.OutlookMailFoldersSettings: oData = Folders(OUTLOOK_SETTINGS_MASK, Path.Combine(sRoaming, "Microsoft", "Outlook")); break;
                    case DalvoniaData.OutlookRecentMailSettings: oData = Folders(null, Path.Combine(sLocal, "Microsoft", "Outlook", "RoamCache")); break;
                    case DalvoniaData.OfflineMailAttachments: oData = Folders(null, Path.Combine(sLocal, "Microsoft", "Windows", "INetCache", "Content.Outlook")); break;
                    case DalvoniaData.ThunderbirdProfile: oData = Folders(null, Path.Combine(sRoaming, "Thunderbird", "Profiles")); break;
                    case DalvoniaData.ThunderbirdMailFoldersSettings: oData = Folders(THUNDERBIRD_FOLDERS_MASK, Path.Combine(sRoaming, "Thunderbird", "Profiles")); break;
                    case DalvoniaData.ThunderbirdRecentMailSettings:
                        oData = new ZDataObj();
                        AddFile(oData, Path.Combine(sRoaming, "Thunderbird", "profiles.ini"));
                        break;
                    case DalvoniaData.WLMail: oData = Folders(null, Path.Combine(sLocal, "Microsoft", "Windows Live Mail")); break;
                    case DalvoniaData.OfflineFiles: oData = Folders(null, Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "CSC")); break;
                    case DalvoniaData.Sync: oData = Folders(null, Dalvonia.Settings.GetInstance()._DalvoniaPaths.SyncedFolderPath); break;
                    default: continue;
                }
                SmartDataOverrides.Apply(eKind, new List<ZDataObj> { oData });
                oResult.Add(oData);
            }
            return oResult;
        }

        private static ZDataObj Folders(string sMask, params string[] sFolders)
        {
            ZDataObj oData = new ZDataObj();
            foreach (string sFolder in sFolders)
                oData.DataPaths.Add(new ZDataObj.ZPath { stPath = sFolder, type = ZDataObj.ZPath.PathType.Directory, bIncludeSub = true });
            if (!string.IsNullOrEmpty(sMask))
            {
                oData.Mask.stMask = sMask;
                oData.Mask.type = ZDataObj.ZMask.MaskType.Mask;
            }
            return oData;
        }

        private static void AddFile(ZDataObj oData, string sFile)
        {
            oData.DataPaths.Add(new ZDataObj.ZPath { stPath = sFile, type = ZDataObj.ZPath.PathType.File, bIncludeSub = false });
        }
    }
}
