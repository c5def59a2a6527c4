using System;
using System.Collections.Generic;

namespace Dalvonia.BackupManager.BackupIntellisense
{
    /// <summary>Orders the queued status reports by their time, the oldest first.</summary>
    public class ReportComparer : IComparer<DateTime>
    {
        public int Compare(DateTime x, DateTime y)
        {
            return x.ToUniversalTime().CompareTo(y.ToUniversalTime());
        }
    }
}
