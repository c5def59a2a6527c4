using System;
using System.IO;

namespace DalvoniaSharedLib
{
    /// <summary>
    /// Checks a restore destination before a restore starts.
    /// </summary>
    public class VerifyRestoreRequirements
    {
        /// <summary>
        /// True when the folder exists; with bCheckWriteAccess also only when a file can be
        /// created in it (the check file is removed again).
        /// </summary>
        public bool IsLocationAccessible(string path, bool bCheckWriteAccess)
        {
            if (String.IsNullOrEmpty(path))
                return false;

            try
            {
                if (!Directory.Exists(path))
                    return false;

                if (bCheckWriteAccess)
                {
                    string probe = Path.Combine(path, "." + Guid.NewGuid().ToString("N") + ".tmp");
                    using (FileStream fs = new FileStream(probe, FileMode.CreateNew, FileAccess.Write, FileShare.None, 1, FileOptions.DeleteOnClose))
                    {
                        fs.WriteByte(0);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
