using Platforms;

namespace Dalvonia.BackupManager
{
    /// <summary>The hashes the backup keys its entries with.</summary>
    public static class HashGenerator
    {
        /// <summary>The hash of a path, letter case not counting (paths name one file either way).</summary>
        public static ulong sComputeHashForString(string sText)
        {
            return Platform.ComputeHash(sText);
        }

        /// <summary>The hash of a name whose letter case counts (a network's SSID).</summary>
        public static ulong uComputeHashForString(string sText)
        {
            return Platform.ComputeHashEx(sText);
        }
    }
}
