namespace DalvoniaSharedLib
{
    /// <summary>
    /// Kind of data a selection or a scan covers. The callers compare the names as text
    /// (ToString), so every spelling keeps a value of its own.
    /// </summary>
    public enum DataSelectionType
    {
        DESKTOP = 0,
        DOCUMENTS = 1,
        PHOTOS = 2,
        MUSIC = 3,
        VIDEOS = 4,
        FINANCIALS = 5,
        OFFICE = 6,
        BOOKS = 7,
        BOOKMARKS = 8,
        MAIL = 9,
        FILES_FOLDERS = 10,
        FILES_FOLDERS_ADDED_OCR = 11,
        COLD_STORAGE_FILES = 12,
        COLD_STORAGE_FILES_ADDED = 13,
        HashedFiles = 14,
        VirtualDrives = 15,
        Music = 16,
        Office = 17,
        Pictures = 18,
        Videos = 19,
        Finance = 20,
        Books = 21
    }
}
