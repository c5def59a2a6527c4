// Stand-in for the ZetaLongPaths library (namespaces ZetaLongPaths and ZetaLongPaths.Native):
// the file and folder helpers the client calls, done over System.IO. Only the members the
// client's files call are here.
using System;
using System.IO;
using System.Linq;

namespace ZetaLongPaths
{
    /// <summary>
    /// File and folder operations on paths given as strings.
    /// </summary>
    public static class ZlpIOHelper
    {
        public static bool FileExists(string filePath)
        {
            return File.Exists(filePath);
        }

        public static bool DirectoryExists(string folderPath)
        {
            return Directory.Exists(folderPath);
        }

        public static void DeleteFile(string filePath)
        {
            File.Delete(filePath);
        }

        public static void CreateDirectory(string folderPath)
        {
            Directory.CreateDirectory(folderPath);
        }

        public static void DeleteDirectory(string folderPath, bool recursive)
        {
            Directory.Delete(folderPath, recursive);
        }

        /// <summary>
        /// The files directly inside the folder that match the pattern (e.g. "*.exe").
        /// </summary>
        public static ZlpFileInfo[] GetFiles(string folderPath, string searchPattern)
        {
            return Directory.GetFiles(folderPath, searchPattern, SearchOption.TopDirectoryOnly)
                .Select(f => new ZlpFileInfo(f)).ToArray();
        }

        /// <summary>
        /// The folders directly inside the folder that match the pattern (e.g. "*").
        /// </summary>
        public static ZlpDirectoryInfo[] GetDirectories(string folderPath, string searchPattern)
        {
            return Directory.GetDirectories(folderPath, searchPattern, SearchOption.TopDirectoryOnly)
                .Select(d => new ZlpDirectoryInfo(d)).ToArray();
        }

        public static void CopyFile(string sourceFilePath, string destinationFilePath, bool overwriteExisting)
        {
            File.Copy(sourceFilePath, destinationFilePath, overwriteExisting);
        }

        /// <summary>
        /// Moves a file. With overwriteExisting, a file already at the destination is replaced;
        /// without it, an existing destination makes the move fail.
        /// </summary>
        public static void MoveFile(string sourceFilePath, string destinationFilePath, bool overwriteExisting)
        {
            if (overwriteExisting && File.Exists(destinationFilePath))
            {
                File.Delete(destinationFilePath);
            }
            File.Move(sourceFilePath, destinationFilePath);
        }

        public static void SetFileCreationTime(string filePath, DateTime date)
        {
            File.SetCreationTime(filePath, date);
        }

        public static FileAttributes GetFileAttributes(string path)
        {
            return File.GetAttributes(path);
        }

        public static void SetFileAttributes(string path, FileAttributes attributes)
        {
            File.SetAttributes(path, attributes);
        }

        public static string ReadAllText(string filePath)
        {
            return File.ReadAllText(filePath);
        }

        public static void WriteAllText(string filePath, string text)
        {
            File.WriteAllText(filePath, text);
        }
    }

    /// <summary>
    /// Path string helpers.
    /// </summary>
    public static class ZlpPathHelper
    {
        public static string Combine(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }

        /// <summary>
        /// The root of the path without a trailing separator: "C:" for "C:\Users\x" (the callers
        /// append the separator themselves to get the drive name "C:\"), "" for "/home/x".
        /// </summary>
        public static string GetPathRoot(string path)
        {
            string root = Path.GetPathRoot(path);
            return root == null ? null : root.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        }

        public static string GetExtension(string path)
        {
            return Path.GetExtension(path);
        }

        public static string GetDirectoryPathNameFromFilePath(string filePath)
        {
            return Path.GetDirectoryName(filePath);
        }

        public static string GetFileNameFromFilePath(string filePath)
        {
            return Path.GetFileName(filePath);
        }

        public static string GetFileNameWithoutExtension(string filePath)
        {
            return Path.GetFileNameWithoutExtension(filePath);
        }

        /// <summary>
        /// The folder that holds the file or folder at path; a trailing separator is ignored, so
        /// "C:\a\b\" gives "C:\a".
        /// </summary>
        public static string GetParentPath(string path)
        {
            return Path.GetDirectoryName(path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
        }
    }

    /// <summary>
    /// A file given by its path.
    /// </summary>
    public class ZlpFileInfo
    {
        private readonly string m_sPath;

        public ZlpFileInfo(string path)
        {
            m_sPath = path;
        }

        public ZlpFileInfo(ZlpFileInfo source)
            : this(source.FullName)
        {
        }

        public string FullName
        {
            get { return string.IsNullOrEmpty(m_sPath) ? m_sPath : Path.GetFullPath(m_sPath); }
        }

        public string Name
        {
            get { return Path.GetFileName(m_sPath); }
        }

        public bool Exists
        {
            get { return File.Exists(m_sPath); }
        }

        public long Length
        {
            get { return new FileInfo(FullName).Length; }
        }

        public DateTime CreationTime
        {
            get { return File.GetCreationTime(FullName); }
        }

        public DateTime LastWriteTime
        {
            get { return File.GetLastWriteTime(FullName); }
        }

        /// <summary>
        /// Creates the file (emptying it if it exists) and returns it open for reading and writing.
        /// </summary>
        public FileStream OpenCreate()
        {
            return new FileStream(FullName, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
        }
    }

    /// <summary>
    /// A folder given by its path.
    /// </summary>
    public class ZlpDirectoryInfo
    {
        private readonly string m_sPath;

        public ZlpDirectoryInfo(string path)
        {
            m_sPath = path;
        }

        public ZlpDirectoryInfo(ZlpDirectoryInfo source)
            : this(source.FullName)
        {
        }

        public string FullName
        {
            get { return Path.GetFullPath(m_sPath); }
        }

        public string Name
        {
            get { return Path.GetFileName(FullName.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)); }
        }

        public FileAttributes Attributes
        {
            get { return File.GetAttributes(FullName); }
            set { File.SetAttributes(FullName, value); }
        }

        public ZlpFileInfo[] GetFiles(string searchPattern)
        {
            return ZlpIOHelper.GetFiles(FullName, searchPattern);
        }
    }
}

namespace ZetaLongPaths.Native
{
    /// <summary>
    /// The attribute values the callers combine with System.IO.FileAttributes (they OR them into
    /// the attributes that ZlpIOHelper and ZlpDirectoryInfo read and write).
    /// </summary>
    public static class FileAttributes
    {
        public const System.IO.FileAttributes Hidden = System.IO.FileAttributes.Hidden;
    }
}
