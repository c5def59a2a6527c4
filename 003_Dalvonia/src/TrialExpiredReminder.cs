/*
 * Decides whether to show a trial reminder toast, using the trial flag and end date from the
 * settings singleton and the time the last popup was shown. A schedule of "days|count" pairs
 * separated by semicolons is parsed lazily from an app setting into a dictionary ordered by
 * ascending days. Each call checks the days left against these thresholds and the time since the
 * last popup against each threshold's interval.
 */
using System;
using System.Collections.Generic;

namespace Dalvonia
{
    class CompareDaysAsc : IComparer<int>
{
    public int Compare(int a, int b)
    {
        return a.CompareTo(b);
    }
}
    
    class TrialExpiredReminder
    {
        /// <summary>
        /// Einen Toast anzeigen, wenn die trial Tage endet.
        /// </summary>
        /// <param name="remainingDays">gibt die restliche Tage aus</param>
        /// <returns>true, um den Toast anzuzeigen, wenn der trial Zeitraum zuende geht</returns>
        public static bool IsShowTrialReminder(out int remainingDays)
        {
            remainingDays = 0;
            Settings settings = Settings.GetInstance();
            if (!settings._OnlineSettings.IsTrial)
            {
                return false;
            }

            // If the setting yields no valid pairs, the dictionary stays empty and parsing is
            // retried on every call.
            if (_frequencies.Count == 0)
            {
                LoadFrequencies();
            }

            TimeSpan remained = settings._OnlineSettings.registrationEndDate - DateTime.UtcNow;
            double remindDays = remained.TotalDays;
            // After expiry, any positive time since the last popup returns true with remainingDays
            // left at 0.
            if (remindDays < 0)
            {
                if ((DateTime.UtcNow - settings._Configurations.LastTrialExpiredPopupShown).TotalDays > 0d)
                {
                    // pop up again
                    return true;
                }
            }
            foreach (KeyValuePair<int, int> k in _frequencies)
            {
                if (k.Key >= remindDays)
                {
                    // Interval in days between popups, e.g. "30|3" gives 10 days and "7|7" gives 1
                    // day.
                    double f = 1.0 * k.Key / k.Value;
                    double t = (DateTime.UtcNow - settings._Configurations.LastTrialExpiredPopupShown).TotalDays;
                    if (f < t)
                    {
                        remainingDays = (int)remindDays;
                        // Hours is only the hour part of the leftover day, so 2 days 14 hours
                        // reports 3.
                        if (remained.Hours > 12)
                            ++remainingDays;
                        return true;
                    }
                }
            }

            return false;
        }

        private static SortedDictionary<int, int> _frequencies = new SortedDictionary<int, int>(new CompareDaysAsc());

        // load xml strng into _frequences
        private static void LoadFrequencies()
        {
            string fr = (string)Settings.GetInstance().GetValue("AppConfig:TrialToastFrequency", Settings.SettingsType.AppSetting_xml);
            _frequencies.Clear();
            foreach (string i in fr.Split(';'))
            {
                string[] p = i.Split('|');
                if (p.Length < 2)
                    continue;
                string pl = p[0].Trim();
                string pm = p[1].Trim();
                // Pairs that are not integers are skipped, and a repeated day key keeps its last
                // count.
                try
                {
                    _frequencies[Convert.ToInt32(pl)] = Convert.ToInt32(pm);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
