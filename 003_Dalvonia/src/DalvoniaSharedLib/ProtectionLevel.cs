namespace DalvoniaSharedLib
{
    /// <summary>
    /// How well the selected data is protected, as the backup engine reports it in BackupStatus.
    /// The spellings of one level share its value.
    /// </summary>
    public enum ProtectionLevel
    {
        NO_PROTECTION_LEVEL = 0,
        NotProtected = NO_PROTECTION_LEVEL,
        Not_protected = NO_PROTECTION_LEVEL,

        PARTIAL_PROTECTION_LEVEL = 1,
        Semi = PARTIAL_PROTECTION_LEVEL,
        Semi_Protected = PARTIAL_PROTECTION_LEVEL,

        FULL_PROTECTION_LEVEL = 2,
        Protected = FULL_PROTECTION_LEVEL,
        Secure = FULL_PROTECTION_LEVEL,

        /// <summary>A backup is running, so the level is not known yet.</summary>
        Backup = 3
    }
}
