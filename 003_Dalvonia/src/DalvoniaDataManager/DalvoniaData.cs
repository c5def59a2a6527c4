using System;

namespace DalvoniaDataManager
{
    /// <summary>
    /// The kinds of data the smart selection knows, one bit each. The spellings of one kind
    /// (Pictures, PHOTOS ...) share its bit.
    /// </summary>
    [Flags]
    public enum DalvoniaData
    {
        None = 0,
        Desktop = 1 << 0,
        DESKTOP = Desktop,
        Documents = 1 << 1,
        DOCUMENTS = Documents,
        Pictures = 1 << 2,
        PHOTOS = Pictures,
        Music = 1 << 3,
        MUSIC = Music,
        Video = 1 << 4,
        VIDEOS = Video,
        Office = 1 << 5,
        OFFICE = Office,
        FinanceData = 1 << 6,
        FINANCIAL = FinanceData,
        Books = 1 << 7,
        BOOKS = Books,
        Favourites = 1 << 8,
        BOOKMARKS = Favourites,
        Email = 1 << 9,
        MAIL = Email,
        MISCELLANEOUS = 1 << 10,
        EmailArchives = 1 << 11,
        OfflineFiles = 1 << 12,
        OfflineMailAttachments = 1 << 13,
        OutlookProfile = 1 << 14,
        OutlookMailFoldersSettings = 1 << 15,
        OutlookRecentMailSettings = 1 << 16,
        ThunderbirdProfile = 1 << 17,
        ThunderbirdMailFoldersSettings = 1 << 18,
        ThunderbirdRecentMailSettings = 1 << 19,
        WLMail = 1 << 20,
        Sync = 1 << 21
    }
}
