

#region SC_ACTION AND SC_ACTION_TYPE STRUCTURE
//[ -WINBASE.H ]
//Service Actions/If no action is specified, SC_ACTION_NONE is assumed

//SC_ACTION_TYPE :InPlace      Explanation
//-------------------------------------------
//SC_ACTION_NONE               No action. 
//SC_ACTION_RESTART            Restart the service. 
//SC_ACTION_REBOOT             Reboot the computer. 
//SC_ACTION_RUN_COMMAND        Run a command. 
namespace CSWindowsServiceRecoveryProperty
{
    /// <summary>
    /// Type holds an SC_ACTION_TYPE value. Delay is in milliseconds before the action runs.
    /// </summary>
    internal struct SC_ACTION
    {
        public int Type;
        public int Delay;
    }
    /// <summary>
    /// These numbers must match the Win32 SC_ACTION_TYPE constants.
    /// </summary>
    internal enum SC_ACTION_TYPE
    {
        None = 0,
        RestartService = 1,
        RebootComputer = 2,
        Run_Command = 3
    }
}
#endregion SC_ACTION AND  SC_ACTION_TYPE STRUCTURE
