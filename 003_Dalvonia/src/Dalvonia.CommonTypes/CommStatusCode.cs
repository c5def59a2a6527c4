using DalvoniaSharedLib;

namespace Dalvonia.CommonTypes
{
    /// <summary>
    /// Online results the dashboard compares with DalvoniaGUI.LastOnlineError.
    /// </summary>
    public static class CommStatusCode
    {
        /// <summary>
        /// The account passed its online backup limit, so nothing more is uploaded for now.
        /// </summary>
        public const DalvoniaErrorCodes PassOnlineBackupLimitation = DalvoniaErrorCodes.StorageExceeded;
    }
}
