using System.Collections.Generic;

namespace DalvoniaSharedLib
{
    /// <summary>
    /// Base of the classes that report work done in the background (the GUI, the backup engine,
    /// the online requests). It holds the delegates they all use and the three events through which
    /// a worker reports that an action completed, failed or moved on. The param dictionary carries
    /// the answer's values by name (for example "PolicyXML" or "Flags").
    /// </summary>
    public class SharedEvents
    {
        #region Delegates

        public delegate void ActionCompeleteDelegate(DalvoniaErrorCodes errorCode, Dictionary<string, string> param);

        public delegate void ActionErrorDelegate(DalvoniaErrorCodes errorCode, Dictionary<string, string> param);

        public delegate void ActionProgressDelegate(DalvoniaErrorCodes errorCode, Dictionary<string, string> param);

        /// <summary>The user flags the server returned, as one bit field (see UserFlags).</summary>
        public delegate void UserFlagsUpdate(int nFlags);

        public delegate void BackupProgressDelegate(BackupProgressInfo oProgressInfo);

        public delegate void BackupManagerSendUIStatusDelegate(BackupStatus oBackupStatus);

        /// <summary>The backup cache needs to be checked (its drive is missing or full).</summary>
        public delegate void CheckCacheDelegate();

        #endregion

        #region Events

        public event ActionCompeleteDelegate _actionComplete;

        public event ActionErrorDelegate _actionError;

        public event ActionProgressDelegate _actionProgress;

        /// <summary>Raised by a derived class that reports a finished action under this name.</summary>
        public virtual event ActionCompeleteDelegate ActionCompelete;

        #endregion

        #region Raising

        protected void RaiseActionComplete(DalvoniaErrorCodes errorCode, Dictionary<string, string> param)
        {
            ActionCompeleteDelegate handler = _actionComplete;
            if (handler != null)
                handler(errorCode, param ?? new Dictionary<string, string>());
        }

        protected void RaiseActionError(DalvoniaErrorCodes errorCode, Dictionary<string, string> param)
        {
            ActionErrorDelegate handler = _actionError;
            if (handler != null)
                handler(errorCode, param ?? new Dictionary<string, string>());
        }

        protected void RaiseActionProgress(DalvoniaErrorCodes errorCode, Dictionary<string, string> param)
        {
            ActionProgressDelegate handler = _actionProgress;
            if (handler != null)
                handler(errorCode, param ?? new Dictionary<string, string>());
        }

        #endregion
    }
}
