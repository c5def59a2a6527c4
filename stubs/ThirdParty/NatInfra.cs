// Stand-in for NAT.INFRA, a wrapper over Win32 memory-mapped files (CreateFileMapping /
// MapViewOfFile), done over System.IO.MemoryMappedFiles. A mapping without a file name is shared
// by name between the processes of this machine: it is backed by the file
// <temp folder>\NAT.INFRA\<name>, which every process that opens the name maps. Only the members
// the client calls are here.
using System;
using System.IO;
using System.IO.MemoryMappedFiles;

namespace NAT.INFRA
{
    /// <summary>
    /// Page protection of a mapping (both spellings the client uses; it maps read-write only).
    /// </summary>
    public enum MapProtection
    {
        PageReadWrite = 0x04,
        PAGE_READWRITE = PageReadWrite
    }

    /// <summary>
    /// Access rights to a mapping's views (both spellings the client uses).
    /// </summary>
    [Flags]
    public enum MapAccess
    {
        MapOverlapped = 0x0001,
        MapWrite = 0x0002,
        MapRead = 0x0004,
        FileMapAllAccess = 0x001F,
        FILE_MAP_ALL_ACCESS = FileMapAllAccess
    }

    public class MemoryMappedFile
    {
        private readonly System.IO.MemoryMappedFiles.MemoryMappedFile m_oMap;

        /// <summary>
        /// Creates the mapping called name, or opens it when another process has created it; the
        /// mapping holds at least maxSize bytes.
        /// </summary>
        /// <param name="fileName">The file to map; "" for a mapping shared by name only.</param>
        public MemoryMappedFile(string fileName, MapProtection protection, MapAccess access, long maxSize, string name)
        {
            string path = string.IsNullOrEmpty(fileName) ? SharedPath(name) : fileName;
            var stream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete);
            if (stream.Length < maxSize)
            {
                stream.SetLength(maxSize);
            }
            m_oMap = System.IO.MemoryMappedFiles.MemoryMappedFile.CreateFromFile(stream, null, stream.Length,
                MemoryMappedFileAccess.ReadWrite, null, HandleInheritability.None, false);
        }

        private static string SharedPath(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("A mapping without a file needs a name.");
            }
            string folder = Path.Combine(Path.GetTempPath(), "NAT.INFRA");
            Directory.CreateDirectory(folder);
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            name = name.Replace('\\', '_').Replace(':', '_');
            return Path.Combine(folder, name);
        }

        /// <summary>
        /// A stream over size bytes of the mapping from offset.
        /// </summary>
        public MapViewStream MapView(MapAccess access, long offset, int size)
        {
            bool bWrite = (access & MapAccess.MapWrite) != 0;
            return new MapViewStream(m_oMap.CreateViewStream(offset, size,
                bWrite ? MemoryMappedFileAccess.ReadWrite : MemoryMappedFileAccess.Read));
        }

        /// <param name="path">Not used: the view is of this mapping.</param>
        public MapViewStream MapView(MapAccess access, long offset, int size, string path)
        {
            return MapView(access, offset, size);
        }
    }

    /// <summary>
    /// A stream over a view of a mapping.
    /// </summary>
    public class MapViewStream : Stream
    {
        private readonly Stream m_oView;

        internal MapViewStream(Stream view)
        {
            m_oView = view;
        }

        public override bool CanRead { get { return m_oView.CanRead; } }
        public override bool CanSeek { get { return m_oView.CanSeek; } }
        public override bool CanWrite { get { return m_oView.CanWrite; } }
        public override long Length { get { return m_oView.Length; } }

        public override long Position
        {
            get { return m_oView.Position; }
            set { m_oView.Position = value; }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return m_oView.Read(buffer, offset, count);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            m_oView.Write(buffer, offset, count);
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return m_oView.Seek(offset, origin);
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException("A view has a fixed length.");
        }

        public override void Flush()
        {
            m_oView.Flush();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_oView.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
