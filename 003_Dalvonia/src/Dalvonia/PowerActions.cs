namespace Dalvonia
{
    /// <summary>
    /// What the computer does when a backup run ends (the BackupPowerActionsType setting, saved
    /// as its number).
    /// </summary>
    public enum PowerActions
    {
        None = 0,
        Shutdown = 1,
        Restart = 2,
        Hibernate = 3,
        LogOff = 4
    }
}
