namespace Dalvonia.CommonTypes
{
    /// <summary>
    /// How much of the machine the backup may use. The callers name two modes several ways: the
    /// smart mode, which backs off while the user works or the battery is low (Smart, ECO, lowest,
    /// AUTO), and the turbo mode, which runs at full speed (Normal, TURBO, HighCPUMode). The
    /// spellings of one mode share its value.
    /// </summary>
    public enum eunmCPUMode
    {
        SmartMode = 0,
        ECO = SmartMode,
        elowestCPUMode = SmartMode,
        eunmAUTO = SmartMode,

        HighCPUMode = 1,
        Normal = HighCPUMode,
        TURBO = HighCPUMode,
        enormalCPUMode = HighCPUMode
    }
}
