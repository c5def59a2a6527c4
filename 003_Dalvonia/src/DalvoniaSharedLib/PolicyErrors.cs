namespace DalvoniaSharedLib
{
    /// <summary>
    /// Result of comparing a new policy (or data selection) with the current one. None, NO_CHANGES
    /// and Success all mean that nothing differs.
    /// </summary>
    public enum PolicyErrors
    {
        None = 0,
        NO_CHANGES = None,
        Success = None,
        Modified = 1,
        Deleted = 2,
        POLICY_MUST_REBUILD = 3,
        POLICY_RECOVERY = 4
    }
}
