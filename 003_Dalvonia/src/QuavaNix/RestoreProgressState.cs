namespace QuavaNix
{
    /// <summary>
    /// Contains the state of the restore
    /// </summary>
    public enum RestoreProgressState { Idle, Calculating, Running, Finished, Prescanning = Calculating }
}
