/*
 * Compares a selection of paths against cold storage paths and, when any overlap, shows a
 * ColdStorageConflicts dialog listing them. CheckColdStorageConflicts first turns ticked category
 * names and manually listed paths into FileFilter entries in FilterList. It then makes two
 * comparison passes against that list. The first pass uses the filters GetColdStorageFilters
 * returns for the coldStorageSS argument, and the second uses manually listed cold storage paths
 * plus the categories flagged in the _coldStorageSS field. Each overlapping path is stored once in
 * a dictionary keyed by Platform.ComputeHash. The boolean result and the dialogshown out flag
 * together report whether a dialog appeared and how it was closed, and any exception yields false.
 */
using System;
using System.Collections.Generic;

using ZetaLongPaths;
using DalvoniaSharedLib;
using Platforms;

namespace Dalvonia.Forms
{
    public partial class MainSmall : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns true when nothing overlaps or when the dialog is closed with anything other than
        /// Yes, and false when it is closed with Yes or when an exception is thrown. checkBoxes
        /// maps category names to a state where only 1 counts as ticked. FilesFoldersList and
        /// FilesFoldersListColdStorage may be null. coldStorageSS is used only to fetch the cold
        /// storage filters for the first pass. ConflictFilesCount is passed through unchanged to
        /// the dialog.
        /// </summary>
        public bool CheckColdStorageConflicts(Dictionary<string, int> checkBoxes, List<string> FilesFoldersList, List<string> FilesFoldersListColdStorage, int ConflictFilesCount, DalvoniaDataManager.DalvoniaData coldStorageSS, out bool dialogshown)
        {
            // Set before the try so that every exit, including the catch, leaves the out parameter
            // assigned. It becomes true only just before the dialog is created, so a false value
            // on return means no dialog was attempted.
            dialogshown = false;
            // The whole method runs inside this try, and its catch turns any exception from file
            // system calls, data manager calls or the dialog into a false result. The caller
            // cannot tell that result apart from a Yes answer except through dialogshown.
            try
            {
                // Holds the current selection, built from ticked categories first and manual paths
                // second. Both comparison passes read it but never change it. Folder entries are
                // matched by path prefix, and file entries by exact path.
                List<FileFilter> FilterList = new List<FileFilter>();
                // Each entry is checked against fixed category names, ignoring case. A value other
                // than 1, or a key matching none of the names, adds nothing. Every matching block
                // ends with continue, so at most one block runs per entry.
                foreach (KeyValuePair<string, int> checkBoxAutoSelect in checkBoxes)
                    if (checkBoxAutoSelect.Value == 1)
                    {
                        #region AUTOSELECT
                        // Desktop category. This block sets the pattern that every later category
                        // block repeats, differing only in the DalvoniaData value it asks for.
                        if (checkBoxAutoSelect.Key.Equals("desktop", StringComparison.OrdinalIgnoreCase))
                        {
                            #region desktop
                            // A fresh DalvoniaDataManager is created for each ticked category.
                            // Nothing is kept between blocks, so the order of keys in checkBoxes
                            // does not change what is fetched.
                            DalvoniaDataManager.DalvoniaDataManager zdataMgr = new DalvoniaDataManager.DalvoniaDataManager();
                            // ToArray materializes the sequence GetDataObject returns for the
                            // DESKTOP value before the nested loops walk it.
                            DalvoniaDataManager.ZDataObj[] zDataObjs = zdataMgr.GetDataObject(DalvoniaDataManager.DalvoniaData.DESKTOP).ToArray();
                            // The nested loops flatten the data objects. Each non-empty path of
                            // each object becomes its own FileFilter, and all paths of one object
                            // share that object's mask. For example, one object with two paths and
                            // an extension mask yields two filters carrying equal extension lists.
                            foreach (DalvoniaDataManager.ZDataObj zDataObj in zDataObjs)
                                foreach (DalvoniaDataManager.ZDataObj.ZPath zPath in zDataObj.DataPaths)
                                    if (!string.IsNullOrEmpty(zPath.stPath))
                                    {
                                        // Each path gets a new FileFilter, so entries never share
                                        // a Mask list unless GenerateExtensionsList returns a
                                        // shared one.
                                        FileFilter ansFilter = new FileFilter();
                                        // The path is lowercased. Matching later ignores case
                                        // anyway, but in some branches this lowered text is what
                                        // ends up in the dialog list.
                                        ansFilter.Path = zPath.stPath.ToLower();
                                        // Only PathType.fFolder counts as a folder, and any other
                                        // path type is treated as a file. This flag decides
                                        // between prefix matching and exact matching in both
                                        // passes.
                                        ansFilter.bIsFolder = (zPath.type == DalvoniaDataManager.ZDataObj.ZPath.PathType.fFolder);
                                        // Only folder paths go through PathHelper.AddBS, so file
                                        // paths keep their exact text for the equality test used
                                        // on file filters.
                                        if (ansFilter.bIsFolder) ansFilter.Path = PathHelper.AddBS(ansFilter.Path);
                                        // A mask is attached only when the object's mask type is
                                        // enExtension and its text is non-empty. Otherwise Mask
                                        // keeps whatever FileFilter starts with, and the
                                        // comparison code handles a null or empty Mask as no
                                        // restriction.
                                        if (zDataObj.Mask.type == DalvoniaDataManager.ZDataObj.ZMask.MaskType.enExtension && !string.IsNullOrEmpty(zDataObj.Mask.stMask))
                                            ansFilter.Mask = Scanner.ScanOptions.GenerateExtensionsList(zDataObj.Mask.stMask);
                                        // Entries are appended without removing duplicates. Two
                                        // categories naming the same path produce two filters,
                                        // which only causes the same result key to be written
                                        // twice.
                                        FilterList.Add(ansFilter);
                                    }
                            #endregion
                            // Skips the remaining name checks for this checkbox entry.
                            continue;
                        }
                        // Mail category, matched case-insensitively against the key "mail". It
                        // builds filters exactly like the desktop block, but from the MAIL data
                        // objects.
                        if (checkBoxAutoSelect.Key.Equals("mail", StringComparison.OrdinalIgnoreCase))
                        {
                            #region mail
                            DalvoniaDataManager.DalvoniaDataManager zdataMgr = new DalvoniaDataManager.DalvoniaDataManager();
                            // Fetches the MAIL data objects. Each of their non-empty paths becomes
                            // a filter with the object's extension mask, if it has one.
                            DalvoniaDataManager.ZDataObj[] zDataObjs = zdataMgr.GetDataObject(DalvoniaDataManager.DalvoniaData.MAIL).ToArray();
                            foreach (DalvoniaDataManager.ZDataObj zDataObj in zDataObjs)
                                foreach (DalvoniaDataManager.ZDataObj.ZPath zPath in zDataObj.DataPaths)
                                    if (!string.IsNullOrEmpty(zPath.stPath))
                                    {
                                        FileFilter ansFilter = new FileFilter();
                                        ansFilter.Path = zPath.stPath.ToLower();
                                        ansFilter.bIsFolder = (zPath.type == DalvoniaDataManager.ZDataObj.ZPath.PathType.fFolder);
                                        if (ansFilter.bIsFolder) ansFilter.Path = PathHelper.AddBS(ansFilter.Path);
                                        if (zDataObj.Mask.type == DalvoniaDataManager.ZDataObj.ZMask.MaskType.enExtension && !string.IsNullOrEmpty(zDataObj.Mask.stMask))
                                            ansFilter.Mask = Scanner.ScanOptions.GenerateExtensionsList(zDataObj.Mask.stMask);
                                        FilterList.Add(ansFilter);
                                    }
                            #endregion
                            continue;
                        }
                        // Documents category. It builds filters from the DOCUMENTS data objects in
                        // the same way as the desktop block.
                        if (checkBoxAutoSelect.Key.Equals("documents", StringComparison.OrdinalIgnoreCase))
                        {
                            #region Documents
                            DalvoniaDataManager.DalvoniaDataManager zdataMgr = new DalvoniaDataManager.DalvoniaDataManager();
                            // Fetches the DOCUMENTS data objects. Paths are lowercased, and folder
                            // paths pass through PathHelper.AddBS before they are added.
                            DalvoniaDataManager.ZDataObj[] zDataObjs = zdataMgr.GetDataObject(DalvoniaDataManager.DalvoniaData.DOCUMENTS).ToArray();
                            foreach (DalvoniaDataManager.ZDataObj zDataObj in zDataObjs)
                                foreach (DalvoniaDataManager.ZDataObj.ZPath zPath in zDataObj.DataPaths)
                                    if (!string.IsNullOrEmpty(zPath.stPath))
                                    {
                                        FileFilter ansFilter = new FileFilter();
                                        ansFilter.Path = zPath.stPath.ToLower();
                                        ansFilter.bIsFolder = (zPath.type == DalvoniaDataManager.ZDataObj.ZPath.PathType.fFolder);
                                        if (ansFilter.bIsFolder) ansFilter.Path = PathHelper.AddBS(ansFilter.Path);
                                        if (zDataObj.Mask.type == DalvoniaDataManager.ZDataObj.ZMask.MaskType.enExtension && !string.IsNullOrEmpty(zDataObj.Mask.stMask))
                                            ansFilter.Mask = Scanner.ScanOptions.GenerateExtensionsList(zDataObj.Mask.stMask);
                                        FilterList.Add(ansFilter);
                                    }
                            #endregion
                            continue;
                        }
                        // Bookmarks category. It builds filters from the BOOKMARKS data objects
                        // with the same path, folder and mask rules as the desktop block.
                        if (checkBoxAutoSelect.Key.Equals("bookmarks", StringComparison.OrdinalIgnoreCase))
                        {
                            #region BookMarks
                            DalvoniaDataManager.DalvoniaDataManager zdataMgr = new DalvoniaDataManager.DalvoniaDataManager();
                            DalvoniaDataManager.ZDataObj[] zDataObjs = zdataMgr.GetDataObject(DalvoniaDataManager.DalvoniaData.BOOKMARKS).ToArray();
                            foreach (DalvoniaDataManager.ZDataObj zDataObj in zDataObjs)
                                foreach (DalvoniaDataManager.ZDataObj.ZPath zPath in zDataObj.DataPaths)
                                    if (!string.IsNullOrEmpty(zPath.stPath))
                                    {
                                        FileFilter ansFilter = new FileFilter();
                                        ansFilter.Path = zPath.stPath.ToLower();
                                        ansFilter.bIsFolder = (zPath.type == DalvoniaDataManager.ZDataObj.ZPath.PathType.fFolder);
                                        if (ansFilter.bIsFolder) ansFilter.Path = PathHelper.AddBS(ansFilter.Path);
                                        if (zDataObj.Mask.type == DalvoniaDataManager.ZDataObj.ZMask.MaskType.enExtension && !string.IsNullOrEmpty(zDataObj.Mask.stMask))
                                            ansFilter.Mask = Scanner.ScanOptions.GenerateExtensionsList(zDataObj.Mask.stMask);
                                        FilterList.Add(ansFilter);
                                    }
                            #endregion
                            continue;
                        }
                        // Photos category. The name "Photos" is compared ignoring case, so a key
                        // of "photos" also selects it.
                        if (checkBoxAutoSelect.Key.Equals("Photos", StringComparison.OrdinalIgnoreCase))
                        {
                            #region Photos
                            DalvoniaDataManager.DalvoniaDataManager zdataMgr = new DalvoniaDataManager.DalvoniaDataManager();
                            // Fetches the PHOTOS data objects and flattens their paths into
                            // FilterList.
                            DalvoniaDataManager.ZDataObj[] zDataObjs = zdataMgr.GetDataObject(DalvoniaDataManager.DalvoniaData.PHOTOS).ToArray();
                            foreach (DalvoniaDataManager.ZDataObj zDataObj in zDataObjs)
                                foreach (DalvoniaDataManager.ZDataObj.ZPath zPath in zDataObj.DataPaths)
                                    if (!string.IsNullOrEmpty(zPath.stPath))
                                    {
                                        FileFilter ansFilter = new FileFilter();
                                        ansFilter.Path = zPath.stPath.ToLower();
                                        ansFilter.bIsFolder = (zPath.type == DalvoniaDataManager.ZDataObj.ZPath.PathType.fFolder);
                                        if (ansFilter.bIsFolder) ansFilter.Path = PathHelper.AddBS(ansFilter.Path);
                                        if (zDataObj.Mask.type == DalvoniaDataManager.ZDataObj.ZMask.MaskType.enExtension && !string.IsNullOrEmpty(zDataObj.Mask.stMask))
                                            ansFilter.Mask = Scanner.ScanOptions.GenerateExtensionsList(zDataObj.Mask.stMask);
                                        FilterList.Add(ansFilter);
                                    }
                            #endregion
                            continue;
                        }
                        // Music category. It builds filters from the MUSIC data objects in the
                        // same way as the desktop block.
                        if (checkBoxAutoSelect.Key.Equals("Music", StringComparison.OrdinalIgnoreCase))
                        {
                            #region Music
                            DalvoniaDataManager.DalvoniaDataManager zdataMgr = new DalvoniaDataManager.DalvoniaDataManager();
                            DalvoniaDataManager.ZDataObj[] zDataObjs = zdataMgr.GetDataObject(DalvoniaDataManager.DalvoniaData.MUSIC).ToArray();
                            foreach (DalvoniaDataManager.ZDataObj zDataObj in zDataObjs)
                                foreach (DalvoniaDataManager.ZDataObj.ZPath zPath in zDataObj.DataPaths)
                                    if (!string.IsNullOrEmpty(zPath.stPath))
                                    {
                                        FileFilter ansFilter = new FileFilter();
                                        ansFilter.Path = zPath.stPath.ToLower();
                                        ansFilter.bIsFolder = (zPath.type == DalvoniaDataManager.ZDataObj.ZPath.PathType.fFolder);
                                        if (ansFilter.bIsFolder) ansFilter.Path = PathHelper.AddBS(ansFilter.Path);
                                        if (zDataObj.Mask.type == DalvoniaDataManager.ZDataObj.ZMask.MaskType.enExtension && !string.IsNullOrEmpty(zDataObj.Mask.stMask))
                                            ansFilter.Mask = Scanner.ScanOptions.GenerateExtensionsList(zDataObj.Mask.stMask);
                                        FilterList.Add(ansFilter);
                                    }
                            #endregion
                            continue;
                        }
                        // Videos category. It builds filters from the VIDEOS data objects in the
                        // same way as the desktop block.
                        if (checkBoxAutoSelect.Key.Equals("Videos", StringComparison.OrdinalIgnoreCase))
                        {
                            #region Videos
                            DalvoniaDataManager.DalvoniaDataManager zdataMgr = new DalvoniaDataManager.DalvoniaDataManager();
                            DalvoniaDataManager.ZDataObj[] zDataObjs = zdataMgr.GetDataObject(DalvoniaDataManager.DalvoniaData.VIDEOS).ToArray();
                            foreach (DalvoniaDataManager.ZDataObj zDataObj in zDataObjs)
                                foreach (DalvoniaDataManager.ZDataObj.ZPath zPath in zDataObj.DataPaths)
                                    if (!string.IsNullOrEmpty(zPath.stPath))
                                    {
                                        FileFilter ansFilter = new FileFilter();
                                        ansFilter.Path = zPath.stPath.ToLower();
                                        ansFilter.bIsFolder = (zPath.type == DalvoniaDataManager.ZDataObj.ZPath.PathType.fFolder);
                                        if (ansFilter.bIsFolder) ansFilter.Path = PathHelper.AddBS(ansFilter.Path);
                                        if (zDataObj.Mask.type == DalvoniaDataManager.ZDataObj.ZMask.MaskType.enExtension && !string.IsNullOrEmpty(zDataObj.Mask.stMask))
                                            ansFilter.Mask = Scanner.ScanOptions.GenerateExtensionsList(zDataObj.Mask.stMask);
                                        FilterList.Add(ansFilter);
                                    }
                            #endregion
                            continue;
                        }
                        // Office category. It builds filters from the OFFICE data objects in the
                        // same way as the desktop block.
                        if (checkBoxAutoSelect.Key.Equals("Office", StringComparison.OrdinalIgnoreCase))
                        {
                            #region Office
                            DalvoniaDataManager.DalvoniaDataManager zdataMgr = new DalvoniaDataManager.DalvoniaDataManager();
                            DalvoniaDataManager.ZDataObj[] zDataObjs = zdataMgr.GetDataObject(DalvoniaDataManager.DalvoniaData.OFFICE).ToArray();
                            foreach (DalvoniaDataManager.ZDataObj zDataObj in zDataObjs)
                                foreach (DalvoniaDataManager.ZDataObj.ZPath zPath in zDataObj.DataPaths)
                                    if (!string.IsNullOrEmpty(zPath.stPath))
                                    {
                                        FileFilter ansFilter = new FileFilter();
                                        ansFilter.Path = zPath.stPath.ToLower();
                                        ansFilter.bIsFolder = (zPath.type == DalvoniaDataManager.ZDataObj.ZPath.PathType.fFolder);
                                        if (ansFilter.bIsFolder) ansFilter.Path = PathHelper.AddBS(ansFilter.Path);
                                        if (zDataObj.Mask.type == DalvoniaDataManager.ZDataObj.ZMask.MaskType.enExtension && !string.IsNullOrEmpty(zDataObj.Mask.stMask))
                                            ansFilter.Mask = Scanner.ScanOptions.GenerateExtensionsList(zDataObj.Mask.stMask);
                                        FilterList.Add(ansFilter);
                                    }
                            #endregion
                            continue;
                        }
                        // Financial category. It builds filters from the FINANCIAL data objects in
                        // the same way as the desktop block.
                        if (checkBoxAutoSelect.Key.Equals("Financial", StringComparison.OrdinalIgnoreCase))
                        {
                            #region Financial
                            DalvoniaDataManager.DalvoniaDataManager zdataMgr = new DalvoniaDataManager.DalvoniaDataManager();
                            DalvoniaDataManager.ZDataObj[] zDataObjs = zdataMgr.GetDataObject(DalvoniaDataManager.DalvoniaData.FINANCIAL).ToArray();
                            foreach (DalvoniaDataManager.ZDataObj zDataObj in zDataObjs)
                                foreach (DalvoniaDataManager.ZDataObj.ZPath zPath in zDataObj.DataPaths)
                                    if (!string.IsNullOrEmpty(zPath.stPath))
                                    {
                                        FileFilter ansFilter = new FileFilter();
                                        ansFilter.Path = zPath.stPath.ToLower();
                                        ansFilter.bIsFolder = (zPath.type == DalvoniaDataManager.ZDataObj.ZPath.PathType.fFolder);
                                        if (ansFilter.bIsFolder) ansFilter.Path = PathHelper.AddBS(ansFilter.Path);
                                        if (zDataObj.Mask.type == DalvoniaDataManager.ZDataObj.ZMask.MaskType.enExtension && !string.IsNullOrEmpty(zDataObj.Mask.stMask))
                                            ansFilter.Mask = Scanner.ScanOptions.GenerateExtensionsList(zDataObj.Mask.stMask);
                                        FilterList.Add(ansFilter);
                                    }
                            #endregion
                            continue;
                        }
                        // Books category. It builds filters from the BOOKS data objects in the
                        // same way as the desktop block.
                        if (checkBoxAutoSelect.Key.Equals("Books", StringComparison.OrdinalIgnoreCase))
                        {
                            #region Books
                            DalvoniaDataManager.DalvoniaDataManager zdataMgr = new DalvoniaDataManager.DalvoniaDataManager();
                            DalvoniaDataManager.ZDataObj[] zDataObjs = zdataMgr.GetDataObject(DalvoniaDataManager.DalvoniaData.BOOKS).ToArray();
                            foreach (DalvoniaDataManager.ZDataObj zDataObj in zDataObjs)
                                foreach (DalvoniaDataManager.ZDataObj.ZPath zPath in zDataObj.DataPaths)
                                    if (!string.IsNullOrEmpty(zPath.stPath))
                                    {
                                        FileFilter ansFilter = new FileFilter();
                                        ansFilter.Path = zPath.stPath.ToLower();
                                        ansFilter.bIsFolder = (zPath.type == DalvoniaDataManager.ZDataObj.ZPath.PathType.fFolder);
                                        if (ansFilter.bIsFolder) ansFilter.Path = PathHelper.AddBS(ansFilter.Path);
                                        if (zDataObj.Mask.type == DalvoniaDataManager.ZDataObj.ZMask.MaskType.enExtension && !string.IsNullOrEmpty(zDataObj.Mask.stMask))
                                            ansFilter.Mask = Scanner.ScanOptions.GenerateExtensionsList(zDataObj.Mask.stMask);
                                        FilterList.Add(ansFilter);
                                    }
                            #endregion
                            continue;
                        }
                        // Miscellaneous category, the last name tested. An entry that reaches past
                        // this block matched no name and contributes nothing.
                        if (checkBoxAutoSelect.Key.Equals("Miscellaneous", StringComparison.OrdinalIgnoreCase))
                        {
                            #region Miscelaneous
                            DalvoniaDataManager.DalvoniaDataManager zdataMgr = new DalvoniaDataManager.DalvoniaDataManager();
                            DalvoniaDataManager.ZDataObj[] zDataObjs = zdataMgr.GetDataObject(DalvoniaDataManager.DalvoniaData.MISCELLANEOUS).ToArray();
                            foreach (DalvoniaDataManager.ZDataObj zDataObj in zDataObjs)
                                foreach (DalvoniaDataManager.ZDataObj.ZPath zPath in zDataObj.DataPaths)
                                    if (!string.IsNullOrEmpty(zPath.stPath))
                                    {
                                        FileFilter ansFilter = new FileFilter();
                                        ansFilter.Path = zPath.stPath.ToLower();
                                        ansFilter.bIsFolder = (zPath.type == DalvoniaDataManager.ZDataObj.ZPath.PathType.fFolder);
                                        if (ansFilter.bIsFolder) ansFilter.Path = PathHelper.AddBS(ansFilter.Path);
                                        if (zDataObj.Mask.type == DalvoniaDataManager.ZDataObj.ZMask.MaskType.enExtension && !string.IsNullOrEmpty(zDataObj.Mask.stMask))
                                            ansFilter.Mask = Scanner.ScanOptions.GenerateExtensionsList(zDataObj.Mask.stMask);
                                        FilterList.Add(ansFilter);
                                    }
                            #endregion
                            continue;
                        }
                        #endregion
                    }

                #region Manual Select

                // A null manual list is skipped entirely. These entries are appended after all
                // category entries, so FilterList order is categories first, then manual paths.
                if (FilesFoldersList != null)
                    foreach (string s in FilesFoldersList)
                    {

                        // Folder detection rules. A path ending in either separator character is a
                        // folder without any disk access. Otherwise an existing file is a file, an
                        // existing directory is a folder, and a path that exists as neither stays
                        // a file. For example, "c:\a\" is a folder and a missing "c:\a\b" is a
                        // file.
                        bool isFolder = false;
                        if (s.EndsWith(System.IO.Path.AltDirectorySeparatorChar.ToString()) || s.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                            isFolder = true;
                        else
                        {
                            if (ZlpIOHelper.FileExists(s))
                                isFolder = false;
                            else if (ZlpIOHelper.DirectoryExists(s))
                                isFolder = true;
                        }
                        
                        // Empty entries are not turned into filters, so an empty string never ends
                        // up as a prefix that would match every cold storage path.
                        if (!string.IsNullOrEmpty(s))
                        {
                            // No Mask is assigned to manual entries, so the comparison passes
                            // treat them through their branches for a missing or empty mask.
                            FileFilter fileFilter = new FileFilter();
                            // The path is lowercased like the category paths. The folder flag is
                            // the one computed above, not one read from data objects.
                            fileFilter.Path = s.ToLower();
                            if (isFolder)
                                fileFilter.Path = PathHelper.AddBS(fileFilter.Path);
                            fileFilter.bIsFolder = isFolder;
                            FilterList.Add(fileFilter);
                        }
                    }

                #endregion

                #region COLDSTORAGE
                // Collects overlapping paths keyed by Platform.ComputeHash of the path. Assignment
                // through the indexer replaces an existing entry instead of throwing, which
                // matters because the mask loops below can record the same path several times.
                Dictionary<ulong, string> sameFilesInColdStorage = new Dictionary<ulong, string>();
                // This is the only use of the coldStorageSS parameter. A null or empty result
                // skips the whole first pass, leaving only the second pass to find overlaps.
                List<FileFilter> lstColdStorage = GetColdStorageFilters(coldStorageSS);
                //Check with previously done coldstorage
                if (lstColdStorage != null && lstColdStorage.Count > 0)
                {
                    // First pass: each cold storage filter is tested against every selection
                    // filter in order. A break in the branch for a missing mask, the branch for
                    // empty masks on both sides, or the exact-match branch stops scanning
                    // FilterList for this cold storage entry.
                    foreach (FileFilter colStorage in lstColdStorage)
                    {
                        foreach (FileFilter filter in FilterList)
                        {
                            // A folder filter is matched by prefix in either direction: the cold
                            // storage path lies under it, or it lies under the cold storage path.
                            // A file filter needs an exact case-insensitive path match.
                            if (filter.bIsFolder)//start path contained in filterlist path
                            {
                                if (string.Compare(filter.Path, 0, colStorage.Path, 0, filter.Path.Length, true) == 0)
                                {
                                    // Mask comparison is done only when both sides have non-empty
                                    // masks. If either side has no mask, the else branch records
                                    // the cold storage path unconditionally.
                                    if (filter.Mask != null && filter.Mask.Count > 0 && colStorage.Mask != null && colStorage.Mask.Count > 0)
                                    {
                                        // A cold storage file overlaps when its extension equals,
                                        // ignoring case, any non-empty entry in the selected
                                        // folder's mask.
                                        if (!colStorage.bIsFolder)//file to file
                                        {
                                            foreach (string s in filter.Mask)
                                            {
                                                if (!string.IsNullOrEmpty(s))
                                                {
                                                    // The extension is read from the cold storage path.
                                                    // A match requires the mask entry to have the same
                                                    // form as the text ZlpPathHelper.GetExtension
                                                    // returns.
                                                    string sss = ZlpPathHelper.GetExtension(colStorage.Path);
                                                    if (string.Compare(s, sss, true) == 0)
                                                    {
                                                        ulong h = Platform.ComputeHash(colStorage.Path);
                                                        sameFilesInColdStorage[h] = colStorage.Path;
                                                        // This break leaves only the mask loop. The
                                                        // FilterList loop goes on, so later filters may
                                                        // record the same path again under the same key.
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        else//Folder to folder
                                        {
                                            // For a cold storage folder, one shared mask entry,
                                            // compared ignoring case, is enough to record the
                                            // whole cold storage folder path.
                                            foreach (string s in filter.Mask)
                                            {
                                                if (!string.IsNullOrEmpty(s))
                                                {
                                                    foreach (string orgFilter in colStorage.Mask)
                                                        if (string.Compare(s, orgFilter, true) == 0)
                                                        {
                                                            ulong h = Platform.ComputeHash(colStorage.Path);
                                                            sameFilesInColdStorage[h] = colStorage.Path;
                                                            // This break leaves only the inner loop over
                                                            // colStorage.Mask. The outer loop over filter.Mask
                                                            // keeps running and may write the same key again.
                                                            break;
                                                        }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // With no mask to narrow it, a cold storage path under the
                                        // selected folder always counts as an overlap.
                                        ulong h = Platform.ComputeHash(colStorage.Path);
                                        sameFilesInColdStorage[h] = colStorage.Path;
                                        // Once recorded, there is no need to test the remaining
                                        // selection filters for this cold storage entry.
                                        break;
                                    }
                                }
                                else if (string.Compare(filter.Path, 0, colStorage.Path, 0, colStorage.Path.Length, true) == 0)//folder to folder
                                {
                                    // Reached when the reversed prefix test holds: the cold
                                    // storage path is a prefix of the selected folder path. For
                                    // example, cold storage "c:\data\" (8 characters) against
                                    // filter "c:\data\photos\" (15 characters) fails the first
                                    // test but passes this one.
                                    if (filter.Mask != null && filter.Mask.Count > 0)
                                    {
                                        // A cold storage file path that is a prefix of the
                                        // selected folder path is checked by extension against the
                                        // selected folder's mask, just as in the first branch.
                                        if (!colStorage.bIsFolder)//file to file
                                        {
                                            foreach (string s in filter.Mask)
                                            {
                                                if (!string.IsNullOrEmpty(s))
                                                {
                                                    string sss = ZlpPathHelper.GetExtension(colStorage.Path);
                                                    if (string.Compare(s, sss, true) == 0)
                                                    {
                                                        // Here the recorded path is the FullName ZlpFileInfo
                                                        // reports for the selected folder path, not the cold
                                                        // storage path.
                                                        ZlpFileInfo fi = new ZlpFileInfo(filter.Path);
                                                        string filePath = fi != null ? fi.FullName : colStorage.Path;
                                                        ulong h = Platform.ComputeHash(filePath);
                                                        sameFilesInColdStorage[h] = filePath;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        else//Folder to folder
                                        {
                                            // Folder against folder: a shared mask entry, compared
                                            // ignoring case, records the cold storage folder path.
                                            // The null check above covers filter.Mask only, and
                                            // colStorage.Mask is iterated directly.
                                            foreach (string s in filter.Mask)
                                            {
                                                if (!string.IsNullOrEmpty(s))
                                                {
                                                    foreach (string orgFilter in colStorage.Mask)
                                                        if (string.Compare(s, orgFilter, true) == 0)
                                                        {
                                                            ulong h = Platform.ComputeHash(colStorage.Path);
                                                            sameFilesInColdStorage[h] = colStorage.Path;
                                                            break;
                                                        }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // With no mask on the selected folder, an overlap is
                                        // recorded only when the cold storage entry has an empty
                                        // mask as well. A cold storage entry that has a mask adds
                                        // nothing here.
                                        if (colStorage.Mask.Count == 0)
                                        {
                                            string folderpath;
                                            // filter.Path was lowercased, so the recorded path is
                                            // taken from GHelper.GetFileSystemCasing instead. When
                                            // the directory exists, the result also goes through
                                            // GHelper.AddBS, as long as it is non-empty.
                                            if (ZlpIOHelper.DirectoryExists(filter.Path))
                                            {
                                                folderpath = GHelper.GetFileSystemCasing(filter.Path);
                                                if (!string.IsNullOrEmpty(folderpath))
                                                    folderpath = GHelper.AddBS(folderpath);
                                            }
                                            else
                                                folderpath = GHelper.GetFileSystemCasing(filter.Path);
                                            // If GetFileSystemCasing gave null or empty, the cold
                                            // storage path is recorded instead, so this branch
                                            // always records some path.
                                            string sameFilesInColdStoragePath = !string.IsNullOrEmpty(folderpath) ? folderpath : colStorage.Path;
                                            ulong h = Platform.ComputeHash(sameFilesInColdStoragePath);
                                            sameFilesInColdStorage[h] = sameFilesInColdStoragePath;
                                            // Ends the FilterList scan for this cold storage entry
                                            // after recording it.
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (string.Compare(filter.Path, colStorage.Path, true) == 0)//if first time there are files that are the same
                            {
                                // For a file filter, only an exact case-insensitive path match
                                // counts, and the cold storage path is recorded.
                                ulong h = Platform.ComputeHash(colStorage.Path);
                                sameFilesInColdStorage[h] = colStorage.Path;
                                break;
                            }
                        }
                    }
                }
                #endregion

                #region COLD STORAGE MANUAL SELECT

                // Inputs for the second pass. Manually listed cold storage paths are added first,
                // then the categories flagged in _coldStorageSS.
                List<FileFilter> lst = new List<FileFilter>();
                // A null or empty manual cold storage list adds nothing.
                if (FilesFoldersListColdStorage != null && FilesFoldersListColdStorage.Count > 0)
                    foreach (string s in FilesFoldersListColdStorage)
                    {
                        // The folder flag comes only from a trailing "\" or "/", and the path
                        // keeps its original casing. Mask is an explicit empty list, so these
                        // entries always take the second pass's branches for an empty mask.
                        FileFilter fileFilter = new FileFilter { bIsFolder = s.EndsWith(@"\") || s.EndsWith(@"/"), Mask = new List<string>(), Path = s };
                        lst.Add(fileFilter);
                    }
                #endregion
                
                #region Cold Storage AUTOSELECT
                // _coldStorageSS is used as a bit set of DalvoniaData categories, and each test
                // checks one flag. A value of zero adds no category items.
                if (_coldStorageSS != 0)
                {DalvoniaDataManager.DalvoniaDataManager zdataMgr;
                    #region Desktop
                    // Reads the _coldStorageSS field, not the coldStorageSS parameter. Several
                    // flags may be set at once; for example, with both DESKTOP and MAIL set, this
                    // block and the mail block both add entries to lst.
                    if ((_coldStorageSS & DalvoniaDataManager.DalvoniaData.DESKTOP) == DalvoniaDataManager.DalvoniaData.DESKTOP)
                    {
                        
                        // zdataMgr is declared once before the blocks and reassigned with a new
                        // manager in each block that runs.
                        zdataMgr = new DalvoniaDataManager.DalvoniaDataManager();
                        // The DESKTOP data objects are flattened exactly as in the selection's
                        // desktop block: lowercased paths, the folder flag from fFolder, and an
                        // extension mask when one is given.
                        DalvoniaDataManager.ZDataObj[] zDataObjs = zdataMgr.GetDataObject(DalvoniaDataManager.DalvoniaData.DESKTOP).ToArray();
                        foreach (DalvoniaDataManager.ZDataObj zDataObj in zDataObjs)
                            foreach (DalvoniaDataManager.ZDataObj.ZPath zPath in zDataObj.DataPaths)
                                if (!string.IsNullOrEmpty(zPath.stPath))
                                {
                                    FileFilter ansFilter = new FileFilter();
                                    ansFilter.Path = zPath.stPath.ToLower();
                                    ansFilter.bIsFolder = (zPath.type == DalvoniaDataManager.ZDataObj.ZPath.PathType.fFolder);
                                    if (ansFilter.bIsFolder) ansFilter.Path = PathHelper.AddBS(ansFilter.Path);
                                    if (zDataObj.Mask.type == DalvoniaDataManager.ZDataObj.ZMask.MaskType.enExtension && !string.IsNullOrEmpty(zDataObj.Mask.stMask))
                                        ansFilter.Mask = Scanner.ScanOptions.GenerateExtensionsList(zDataObj.Mask.stMask);
                                    // Category entries here go to lst, not FilterList, so they are
                                    // compared against the selection rather than becoming part of
                                    // it.
                                    lst.Add(ansFilter);
                                }
                    }
                    #endregion
        #region EMAIL
                        // Mail flag. It adds the MAIL data object paths to lst using the same
                        // filter construction.
                        if ((_coldStorageSS & DalvoniaDataManager.DalvoniaData.MAIL) == DalvoniaDataManager.DalvoniaData.MAIL)
                    {
                            
                            zdataMgr = new DalvoniaDataManager.DalvoniaDataManager();
                            DalvoniaDataManager.ZDataObj[] zDataObjs = zdataMgr.GetDataObject(DalvoniaDataManager.DalvoniaData.MAIL).ToArray();
                            foreach (DalvoniaDataManager.ZDataObj zDataObj in zDataObjs)
                                foreach (DalvoniaDataManager.ZDataObj.ZPath zPath in zDataObj.DataPaths)
                                    if (!string.IsNullOrEmpty(zPath.stPath))
                                    {
                                        FileFilter ansFilter = new FileFilter();
                                        ansFilter.Path = zPath.stPath.ToLower();
                                        ansFilter.bIsFolder = (zPath.type == DalvoniaDataManager.ZDataObj.ZPath.PathType.fFolder);
                                        if (ansFilter.bIsFolder) ansFilter.Path = PathHelper.AddBS(ansFilter.Path);
                                        if (zDataObj.Mask.type == DalvoniaDataManager.ZDataObj.ZMask.MaskType.enExtension && !string.IsNullOrEmpty(zDataObj.Mask.stMask))
                                            ansFilter.Mask = Scanner.ScanOptions.GenerateExtensionsList(zDataObj.Mask.stMask);
                                        lst.Add(ansFilter);
                                    }
                    }
                    #endregion
        #region Documnets
                        // Documents flag. It adds the DOCUMENTS data object paths to lst.
                        if ((_coldStorageSS & DalvoniaDataManager.DalvoniaData.DOCUMENTS) == DalvoniaDataManager.DalvoniaData.DOCUMENTS)
                    {
                            
                            zdataMgr = new DalvoniaDataManager.DalvoniaDataManager();
                            DalvoniaDataManager.ZDataObj[] zDataObjs = zdataMgr.GetDataObject(DalvoniaDataManager.DalvoniaData.DOCUMENTS).ToArray();
                            foreach (DalvoniaDataManager.ZDataObj zDataObj in zDataObjs)
                                foreach (DalvoniaDataManager.ZDataObj.ZPath zPath in zDataObj.DataPaths)
                                    if (!string.IsNullOrEmpty(zPath.stPath))
                                    {
                                        FileFilter ansFilter = new FileFilter();
                                        ansFilter.Path = zPath.stPath.ToLower();
                                        ansFilter.bIsFolder = (zPath.type == DalvoniaDataManager.ZDataObj.ZPath.PathType.fFolder);
                                        if (ansFilter.bIsFolder) ansFilter.Path = PathHelper.AddBS(ansFilter.Path);
                                        if (zDataObj.Mask.type == DalvoniaDataManager.ZDataObj.ZMask.MaskType.enExtension && !string.IsNullOrEmpty(zDataObj.Mask.stMask))
                                            ansFilter.Mask = Scanner.ScanOptions.GenerateExtensionsList(zDataObj.Mask.stMask);
                                        lst.Add(ansFilter);
                                    }
                    }
                    #endregion
        #region BookMarks
                        // Bookmarks flag. It adds the BOOKMARKS data object paths to lst.
                        if ((_coldStorageSS & DalvoniaDataManager.DalvoniaData.BOOKMARKS) == DalvoniaDataManager.DalvoniaData.BOOKMARKS)
                    {
                            
                            zdataMgr = new DalvoniaDataManager.DalvoniaDataManager();
                            DalvoniaDataManager.ZDataObj[] zDataObjs = zdataMgr.GetDataObject(DalvoniaDataManager.DalvoniaData.BOOKMARKS).ToArray();
                            foreach (DalvoniaDataManager.ZDataObj zDataObj in zDataObjs)
                                foreach (DalvoniaDataManager.ZDataObj.ZPath zPath in zDataObj.DataPaths)
                                    if (!string.IsNullOrEmpty(zPath.stPath))
                                    {
                                        FileFilter ansFilter = new FileFilter();
                                        ansFilter.Path = zPath.stPath.ToLower();
                                        ansFilter.bIsFolder = (zPath.type == DalvoniaDataManager.ZDataObj.ZPath.PathType.fFolder);
                                        if (ansFilter.bIsFolder) ansFilter.Path = PathHelper.AddBS(ansFilter.Path);
                                        if (zDataObj.Mask.type == DalvoniaDataManager.ZDataObj.ZMask.MaskType.enExtension && !string.IsNullOrEmpty(zDataObj.Mask.stMask))
                                            ansFilter.Mask = Scanner.ScanOptions.GenerateExtensionsList(zDataObj.Mask.stMask);
                                        lst.Add(ansFilter);
                                    }
                    }
                    #endregion
        #region Photos
                        // Photos flag. It adds the PHOTOS data object paths to lst.
                        if ((_coldStorageSS & DalvoniaDataManager.DalvoniaData.PHOTOS) == DalvoniaDataManager.DalvoniaData.PHOTOS)
                    {
                            
                            zdataMgr = new DalvoniaDataManager.DalvoniaDataManager();
                            DalvoniaDataManager.ZDataObj[] zDataObjs = zdataMgr.GetDataObject(DalvoniaDataManager.DalvoniaData.PHOTOS).ToArray();
                            foreach (DalvoniaDataManager.ZDataObj zDataObj in zDataObjs)
                                foreach (DalvoniaDataManager.ZDataObj.ZPath zPath in zDataObj.DataPaths)
                                    if (!string.IsNullOrEmpty(zPath.stPath))
                                    {
                                        FileFilter ansFilter = new FileFilter();
                                        ansFilter.Path = zPath.stPath.ToLower();
                                        ansFilter.bIsFolder = (zPath.type == DalvoniaDataManager.ZDataObj.ZPath.PathType.fFolder);
                                        if (ansFilter.bIsFolder) ansFilter.Path = PathHelper.AddBS(ansFilter.Path);
                                        if (zDataObj.Mask.type == DalvoniaDataManager.ZDataObj.ZMask.MaskType.enExtension && !string.IsNullOrEmpty(zDataObj.Mask.stMask))
                                            ansFilter.Mask = Scanner.ScanOptions.GenerateExtensionsList(zDataObj.Mask.stMask);
                                        lst.Add(ansFilter);
                                    }
                    }
                    #endregion
        #region Music
                        // Music flag. It adds the MUSIC data object paths to lst.
                        if ((_coldStorageSS & DalvoniaDataManager.DalvoniaData.MUSIC) == DalvoniaDataManager.DalvoniaData.MUSIC)
                    {
                            
                            zdataMgr = new DalvoniaDataManager.DalvoniaDataManager();
                            DalvoniaDataManager.ZDataObj[] zDataObjs = zdataMgr.GetDataObject(DalvoniaDataManager.DalvoniaData.MUSIC).ToArray();
                            foreach (DalvoniaDataManager.ZDataObj zDataObj in zDataObjs)
                                foreach (DalvoniaDataManager.ZDataObj.ZPath zPath in zDataObj.DataPaths)
                                    if (!string.IsNullOrEmpty(zPath.stPath))
                                    {
                                        FileFilter ansFilter = new FileFilter();
                                        ansFilter.Path = zPath.stPath.ToLower();
                                        ansFilter.bIsFolder = (zPath.type == DalvoniaDataManager.ZDataObj.ZPath.PathType.fFolder);
                                        if (ansFilter.bIsFolder) ansFilter.Path = PathHelper.AddBS(ansFilter.Path);
                                        if (zDataObj.Mask.type == DalvoniaDataManager.ZDataObj.ZMask.MaskType.enExtension && !string.IsNullOrEmpty(zDataObj.Mask.stMask))
                                            ansFilter.Mask = Scanner.ScanOptions.GenerateExtensionsList(zDataObj.Mask.stMask);
                                        lst.Add(ansFilter);
                                    }
                    }
                    #endregion
        #region Videos
                        // Videos flag. It adds the VIDEOS data object paths to lst.
                        if ((_coldStorageSS & DalvoniaDataManager.DalvoniaData.VIDEOS) == DalvoniaDataManager.DalvoniaData.VIDEOS)
                    {
                            
                            zdataMgr = new DalvoniaDataManager.DalvoniaDataManager();
                            DalvoniaDataManager.ZDataObj[] zDataObjs = zdataMgr.GetDataObject(DalvoniaDataManager.DalvoniaData.VIDEOS).ToArray();
                            foreach (DalvoniaDataManager.ZDataObj zDataObj in zDataObjs)
                                foreach (DalvoniaDataManager.ZDataObj.ZPath zPath in zDataObj.DataPaths)
                                    if (!string.IsNullOrEmpty(zPath.stPath))
                                    {
                                        FileFilter ansFilter = new FileFilter();
                                        ansFilter.Path = zPath.stPath.ToLower();
                                        ansFilter.bIsFolder = (zPath.type == DalvoniaDataManager.ZDataObj.ZPath.PathType.fFolder);
                                        if (ansFilter.bIsFolder) ansFilter.Path = PathHelper.AddBS(ansFilter.Path);
                                        if (zDataObj.Mask.type == DalvoniaDataManager.ZDataObj.ZMask.MaskType.enExtension && !string.IsNullOrEmpty(zDataObj.Mask.stMask))
                                            ansFilter.Mask = Scanner.ScanOptions.GenerateExtensionsList(zDataObj.Mask.stMask);
                                        lst.Add(ansFilter);
                                    }
                    }
                    #endregion
        #region Office
                        // Office flag. It adds the OFFICE data object paths to lst.
                        if ((_coldStorageSS & DalvoniaDataManager.DalvoniaData.OFFICE) == DalvoniaDataManager.DalvoniaData.OFFICE)
                    {
                            
                            zdataMgr = new DalvoniaDataManager.DalvoniaDataManager();
                            DalvoniaDataManager.ZDataObj[] zDataObjs = zdataMgr.GetDataObject(DalvoniaDataManager.DalvoniaData.OFFICE).ToArray();
                            foreach (DalvoniaDataManager.ZDataObj zDataObj in zDataObjs)
                                foreach (DalvoniaDataManager.ZDataObj.ZPath zPath in zDataObj.DataPaths)
                                    if (!string.IsNullOrEmpty(zPath.stPath))
                                    {
                                        FileFilter ansFilter = new FileFilter();
                                        ansFilter.Path = zPath.stPath.ToLower();
                                        ansFilter.bIsFolder = (zPath.type == DalvoniaDataManager.ZDataObj.ZPath.PathType.fFolder);
                                        if (ansFilter.bIsFolder) ansFilter.Path = PathHelper.AddBS(ansFilter.Path);
                                        if (zDataObj.Mask.type == DalvoniaDataManager.ZDataObj.ZMask.MaskType.enExtension && !string.IsNullOrEmpty(zDataObj.Mask.stMask))
                                            ansFilter.Mask = Scanner.ScanOptions.GenerateExtensionsList(zDataObj.Mask.stMask);
                                        lst.Add(ansFilter);
                                    }
                    }
                    #endregion
        #region Financial
                        // Financial flag. It adds the FINANCIAL data object paths to lst.
                        if ((_coldStorageSS & DalvoniaDataManager.DalvoniaData.FINANCIAL) == DalvoniaDataManager.DalvoniaData.FINANCIAL)
                    {
                            
                            zdataMgr = new DalvoniaDataManager.DalvoniaDataManager();
                            DalvoniaDataManager.ZDataObj[] zDataObjs = zdataMgr.GetDataObject(DalvoniaDataManager.DalvoniaData.FINANCIAL).ToArray();
                            foreach (DalvoniaDataManager.ZDataObj zDataObj in zDataObjs)
                                foreach (DalvoniaDataManager.ZDataObj.ZPath zPath in zDataObj.DataPaths)
                                    if (!string.IsNullOrEmpty(zPath.stPath))
                                    {
                                        FileFilter ansFilter = new FileFilter();
                                        ansFilter.Path = zPath.stPath.ToLower();
                                        ansFilter.bIsFolder = (zPath.type == DalvoniaDataManager.ZDataObj.ZPath.PathType.fFolder);
                                        if (ansFilter.bIsFolder) ansFilter.Path = PathHelper.AddBS(ansFilter.Path);
                                        if (zDataObj.Mask.type == DalvoniaDataManager.ZDataObj.ZMask.MaskType.enExtension && !string.IsNullOrEmpty(zDataObj.Mask.stMask))
                                            ansFilter.Mask = Scanner.ScanOptions.GenerateExtensionsList(zDataObj.Mask.stMask);
                                        lst.Add(ansFilter);
                                    }
                    }
                    #endregion
        #region Books
                        // Books flag. It adds the BOOKS data object paths to lst.
                        if ((_coldStorageSS & DalvoniaDataManager.DalvoniaData.BOOKS) == DalvoniaDataManager.DalvoniaData.BOOKS)
                    {
                            
                            zdataMgr = new DalvoniaDataManager.DalvoniaDataManager();
                            DalvoniaDataManager.ZDataObj[] zDataObjs = zdataMgr.GetDataObject(DalvoniaDataManager.DalvoniaData.BOOKS).ToArray();
                            foreach (DalvoniaDataManager.ZDataObj zDataObj in zDataObjs)
                                foreach (DalvoniaDataManager.ZDataObj.ZPath zPath in zDataObj.DataPaths)
                                    if (!string.IsNullOrEmpty(zPath.stPath))
                                    {
                                        FileFilter ansFilter = new FileFilter();
                                        ansFilter.Path = zPath.stPath.ToLower();
                                        ansFilter.bIsFolder = (zPath.type == DalvoniaDataManager.ZDataObj.ZPath.PathType.fFolder);
                                        if (ansFilter.bIsFolder) ansFilter.Path = PathHelper.AddBS(ansFilter.Path);
                                        if (zDataObj.Mask.type == DalvoniaDataManager.ZDataObj.ZMask.MaskType.enExtension && !string.IsNullOrEmpty(zDataObj.Mask.stMask))
                                            ansFilter.Mask = Scanner.ScanOptions.GenerateExtensionsList(zDataObj.Mask.stMask);
                                        lst.Add(ansFilter);
                                    }
                    }
                    #endregion
        #region Miscellaneous
                        // Miscellaneous flag, the last category tested. After it, lst holds every
                        // input for the second pass.
                        if ((_coldStorageSS & DalvoniaDataManager.DalvoniaData.MISCELLANEOUS) == DalvoniaDataManager.DalvoniaData.MISCELLANEOUS)
                    {
                            
                            zdataMgr = new DalvoniaDataManager.DalvoniaDataManager();
                            DalvoniaDataManager.ZDataObj[] zDataObjs = zdataMgr.GetDataObject(DalvoniaDataManager.DalvoniaData.MISCELLANEOUS).ToArray();
                            foreach (DalvoniaDataManager.ZDataObj zDataObj in zDataObjs)
                                foreach (DalvoniaDataManager.ZDataObj.ZPath zPath in zDataObj.DataPaths)
                                    if (!string.IsNullOrEmpty(zPath.stPath))
                                    {
                                        FileFilter ansFilter = new FileFilter();
                                        ansFilter.Path = zPath.stPath.ToLower();
                                        ansFilter.bIsFolder = (zPath.type == DalvoniaDataManager.ZDataObj.ZPath.PathType.fFolder);
                                        if (ansFilter.bIsFolder) ansFilter.Path = PathHelper.AddBS(ansFilter.Path);
                                        if (zDataObj.Mask.type == DalvoniaDataManager.ZDataObj.ZMask.MaskType.enExtension && !string.IsNullOrEmpty(zDataObj.Mask.stMask))
                                            ansFilter.Mask = Scanner.ScanOptions.GenerateExtensionsList(zDataObj.Mask.stMask);
                                        lst.Add(ansFilter);
                                    }
                    }
                        #endregion
                }
                    
                    
                    #endregion
                
                //second time
                foreach (FileFilter lstfileFilter in lst)
                {
                    // Entries with an empty path are skipped before any comparison.
                    if (string.IsNullOrEmpty(lstfileFilter.Path)) continue;
                    // The path is copied into a local string, so PathHelper.AddBS below changes
                    // only the copy and never the entry stored in lst.
                    string fileFilter = lstfileFilter.Path;
                    bool isFolder = false;
                    // The folder flag is recomputed from the path text and the disk using the same
                    // rules as for manual selections. lstfileFilter.bIsFolder is not read in this
                    // pass.
                    if (fileFilter.EndsWith(System.IO.Path.AltDirectorySeparatorChar.ToString()) || fileFilter.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                        isFolder = true;
                    else
                    {
                        if (ZlpIOHelper.FileExists(fileFilter))
                            isFolder = false;
                        else if (ZlpIOHelper.DirectoryExists(fileFilter))
                            isFolder = true;
                    }

                    // Only paths found to be folders go through PathHelper.AddBS before the prefix
                    // tests.
                    if (isFolder) fileFilter = PathHelper.AddBS(fileFilter);
                    // Scans the selection for this cold storage entry. Breaks in the branches for
                    // a missing mask, an empty mask and an exact match end the scan early.
                    foreach (FileFilter filter in FilterList)
                    {
                        
                        if (filter.bIsFolder)//start path contained in filterlist path
                        {
                            // True when the cold storage path starts with the selected folder
                            // path, ignoring case. This is the same prefix test as the first pass,
                            // applied to the local string.
                            if (string.Compare(filter.Path, 0, fileFilter, 0, filter.Path.Length, true) == 0)
                            {
                                // Unlike the first pass, only the selected folder's mask has to be
                                // non-empty to enter the mask checks.
                                if (filter.Mask != null && filter.Mask.Count > 0)
                                {
                                    // A cold storage file overlaps when its extension equals,
                                    // ignoring case, any non-empty entry of the selected folder's
                                    // mask.
                                    if (!isFolder)//file to file
                                    {
                                        foreach (string s in filter.Mask)
                                        {
                                            if (!string.IsNullOrEmpty(s))
                                            {
                                                string sss = ZlpPathHelper.GetExtension(fileFilter);
                                                if (string.Compare(s, sss, true) == 0)
                                                {
                                                    ulong h = Platform.ComputeHash(fileFilter);
                                                    // The cold storage path is recorded as held in the
                                                    // local string, after any PathHelper.AddBS.
                                                    sameFilesInColdStorage[h] = fileFilter;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    else//Folder to folder
                                    {
                                        // A cold storage folder with an empty mask is never
                                        // recorded in this branch. That includes every manually
                                        // listed cold storage path, since those always get an
                                        // empty Mask.
                                        if (lstfileFilter.Mask.Count > 0)
                                        {
                                            foreach (string s in lstfileFilter.Mask)
                                            {
                                                // List.Contains uses ordinal, case-sensitive string
                                                // equality. Mask entries must therefore match
                                                // exactly here, unlike the case-insensitive
                                                // comparison in the first pass.
                                                if ((!string.IsNullOrEmpty(s)) && filter.Mask.Contains(s))
                                                {
                                                    ulong h = Platform.ComputeHash(fileFilter);
                                                    sameFilesInColdStorage[h] = fileFilter;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // With no mask on the selected folder, a cold storage path
                                    // under it always counts as an overlap. The FilterList scan
                                    // then stops for this entry.
                                    ulong h = Platform.ComputeHash(fileFilter);
                                    sameFilesInColdStorage[h] = fileFilter;
                                    break;
                                }
                            }
                            else if (string.Compare(filter.Path, 0, fileFilter, 0, fileFilter.Length, true) == 0)//folder to folder
                            {
                                // Reversed prefix test: the cold storage path is a prefix of the
                                // selected folder path, as in the first pass's "c:\data\" against
                                // "c:\data\photos\" example.
                                if (filter.Mask != null && filter.Mask.Count > 0)
                                {
                                    // A cold storage file that is a prefix of the selected folder
                                    // is checked by extension against the selected folder's mask.
                                    if (!isFolder)//file to file
                                    {
                                        foreach (string s in filter.Mask)
                                        {
                                            if (!string.IsNullOrEmpty(s))
                                            {
                                                string sss = ZlpPathHelper.GetExtension(fileFilter);
                                                if (string.Compare(s, sss, true) == 0)
                                                {
                                                    // The recorded path is the FullName ZlpFileInfo
                                                    // reports for the selected folder path, as in the
                                                    // matching first-pass branch.
                                                    ZlpFileInfo fi = new ZlpFileInfo(filter.Path);
                                                    string filePath = fi != null ? fi.FullName : fileFilter;
                                                    ulong h = Platform.ComputeHash(filePath);
                                                    sameFilesInColdStorage[h] = filePath;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    else//Folder to folder
                                    {
                                        // A cold storage folder needs its own non-empty mask
                                        // sharing an exact entry with the selected folder's mask.
                                        if (lstfileFilter.Mask.Count > 0)
                                        {
                                            foreach (string s in lstfileFilter.Mask)
                                            {
                                                if ((!string.IsNullOrEmpty(s)) && filter.Mask.Contains(s))
                                                {
                                                    // Again the selected folder's FullName is recorded,
                                                    // not the cold storage path. This differs from the
                                                    // first pass, which records colStorage.Path for a
                                                    // folder against a folder.
                                                    ZlpFileInfo fi = new ZlpFileInfo(filter.Path);
                                                    string filePath = fi != null ? fi.FullName : fileFilter;
                                                    ulong h = Platform.ComputeHash(filePath);
                                                    sameFilesInColdStorage[h] = filePath;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // The selected folder has no mask, so the entry is recorded
                                    // only if the cold storage entry's mask is empty too. Manually
                                    // listed cold storage folders always satisfy this.
                                    if (lstfileFilter.Mask.Count == 0)
                                    {
                                        string folderpath;
                                        // As in the first pass, the recorded text comes from
                                        // GHelper.GetFileSystemCasing for the lowercased filter
                                        // path. GHelper.AddBS is applied when the directory exists
                                        // and the result is non-empty.
                                        if (ZlpIOHelper.DirectoryExists(filter.Path))
                                        {
                                            folderpath = GHelper.GetFileSystemCasing(filter.Path);
                                            if (!string.IsNullOrEmpty(folderpath))
                                                folderpath = GHelper.AddBS(folderpath);
                                        }
                                        else
                                            folderpath = GHelper.GetFileSystemCasing(filter.Path);
                                        // Falls back to the cold storage path when no casing
                                        // result was returned.
                                        string sameFilesInColdStoragePath = !string.IsNullOrEmpty(folderpath) ? folderpath : fileFilter;
                                        ulong h = Platform.ComputeHash(sameFilesInColdStoragePath);
                                        sameFilesInColdStorage[h] = sameFilesInColdStoragePath;
                                        break;
                                    }
                                }
                            }
                        }
                        else if (string.Compare(filter.Path, fileFilter, true) == 0)//if first time there are files that are the same
                        {
                            // File filters overlap only on an exact case-insensitive path match,
                            // and the cold storage path is recorded.
                            ulong h = Platform.ComputeHash(fileFilter);
                            sameFilesInColdStorage[h] = fileFilter;
                            break;
                        }
                    }
                }

                // Any recorded path from either pass leads to the dialog. With none, the method
                // returns true without showing anything.
                if (sameFilesInColdStorage.Count > 0)
                {
                    // Set before the dialog is created, so an exception from constructing or
                    // showing it still returns with dialogshown true and a false result.
                    dialogshown = true;
                    // The dialog gets a new list holding the distinct recorded paths in the
                    // dictionary's enumeration order, plus ConflictFilesCount passed through
                    // unchanged.
                    ColdStorageConflicts cfg = new ColdStorageConflicts(new List<string>(sameFilesInColdStorage.Values), ConflictFilesCount);
                    // A Yes result returns false. Every other result, including closing the
                    // dialog, returns true.
                    if (cfg.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                        return false;
                    else
                        return true;
                }
                // No overlaps were found in either pass, and dialogshown stays false.
                return true;
            }
            catch
            {
                // Any exception in building filters, comparing them or showing the dialog ends
                // here and returns false. It gives no detail to the caller.
                return false;
            }

        }
    }
}
