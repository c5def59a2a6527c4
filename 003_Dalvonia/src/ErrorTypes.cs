/*
 * Two numeric code sets. In ErrorCode, zero means success and the other codes start at 1000. In
 * ErrorType, conditions are numbered 0 through 23, with -1 kept apart for the unimplemented case.
 * Explicit values keep integer casts mapping to fixed members.
 */
namespace Dalvonia
{
    public enum ErrorCode
    {
        Success = 0,
        InternalException = 1000,
        InvalidArguments = 1001,
        MissingOnlineSetup = 1002,
        Terminate = 1003
    };
    public enum ErrorType
    {
        NotImplemented = -1,
        AccountExpired = 0,
        AccountSuspended = 1,
        AccountQuotaExceeded = 2,
        UserSuspended = 3,
        InvalidUsername = 4,
        InvalidPassword = 5,
        UserQuotaExceeded = 6,
        MachineSuspended = 7,
        MachineDeleted = 8,
        MachineArchived = 9,
        ColdStorageFull = 10,
        InvalidConectionType = 11,
        SeatsExceeded = 12,
        PolicyRemoved = 13,
        BackupDisabled = 14,
        AccountExpiredGeneral = 15,
        SQLSeatsExceeded = 16,
        SQLNeedsActivation = 17,
        SQLMachineArchived = 18,
        ConfirmEmail = 19,
        ComputersExceeded = 20,
        ServersExceeded = 21,
        UserBlocked = 22,
        HomeAccountDeletion = 23

    }
}
