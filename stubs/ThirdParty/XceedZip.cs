// Stand-in for Xceed Zip for .NET (namespace Xceed.Zip.ReaderWriter). The client only sets the
// licence key at start; it uses no zip reading or writing, so this holds the key and nothing more.
namespace Xceed.Zip.ReaderWriter
{
    public static class Licenser
    {
        /// <summary>
        /// The licence key the application sets; only stored.
        /// </summary>
        public static string LicenseKey { get; set; }
    }
}
