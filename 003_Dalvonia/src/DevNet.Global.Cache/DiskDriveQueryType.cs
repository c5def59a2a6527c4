namespace DevNet.Global.Cache
{
    /// <summary>
    /// The kinds of disk that LocalDrivesDetection.GetAvailableDisks lists: the start warms the
    /// physical and logical lists, a data or schedule change refreshes the fixed and network ones.
    /// </summary>
    public enum DiskDriveQueryType
    {
        PhysicalDrive,
        LogicalDrive,
        FixedDisk,
        Network
    }
}
