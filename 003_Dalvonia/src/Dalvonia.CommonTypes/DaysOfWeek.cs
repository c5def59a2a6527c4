namespace Dalvonia.CommonTypes
{
    /// <summary>
    /// The days of a weekly schedule as one bit mask (the ScheduleDays setting). The bits follow
    /// the Task Scheduler's DaysOfTheWeek layout: Sunday 1, Monday 2 ... Saturday 64, every day 127.
    /// </summary>
    public class DaysOfWeek
    {
        public enum enumDaysOfTheWeek
        {
            enumDaysOfWeek_Sunday = 1,
            enumDaysOfWeek_Monday = 2,
            enumDaysOfWeek_Tuesday = 4,
            enumDaysOfWeek_Wednesday = 8,
            enumDaysOfWeek_Thursday = 16,
            enumDaysOfWeek_Friday = 32,
            enumDaysOfWeek_Saturday = 64,
            enumDaysOfWeek_EveryDay = 127,

            Sunday = enumDaysOfWeek_Sunday,
            Monday = enumDaysOfWeek_Monday,
            Tuesday = enumDaysOfWeek_Tuesday,
            Wednesday = enumDaysOfWeek_Wednesday,
            Thursday = enumDaysOfWeek_Thursday,
            Friday = enumDaysOfWeek_Friday,
            Saturday = enumDaysOfWeek_Saturday
        }

        private int _nDays;

        public DaysOfWeek(int nDays)
        {
            _nDays = nDays;
        }

        /// <summary>The mask to save back into the ScheduleDays setting.</summary>
        public int DaysofWeek
        {
            get { return _nDays; }
        }

        public void vAddDay(enumDaysOfTheWeek day)
        {
            _nDays |= (int)day;
        }

        public bool IsAllDays
        {
            get { return IsSet(enumDaysOfTheWeek.enumDaysOfWeek_EveryDay); }
        }

        public bool IsSunday
        {
            get { return IsSet(enumDaysOfTheWeek.enumDaysOfWeek_Sunday); }
        }

        public bool IsMonday
        {
            get { return IsSet(enumDaysOfTheWeek.enumDaysOfWeek_Monday); }
        }

        public bool IsTuesday
        {
            get { return IsSet(enumDaysOfTheWeek.enumDaysOfWeek_Tuesday); }
        }

        public bool IsWednesday
        {
            get { return IsSet(enumDaysOfTheWeek.enumDaysOfWeek_Wednesday); }
        }

        public bool IsThursday
        {
            get { return IsSet(enumDaysOfTheWeek.enumDaysOfWeek_Thursday); }
        }

        public bool IsFriday
        {
            get { return IsSet(enumDaysOfTheWeek.enumDaysOfWeek_Friday); }
        }

        public bool IsSaturday
        {
            get { return IsSet(enumDaysOfTheWeek.enumDaysOfWeek_Saturday); }
        }

        private bool IsSet(enumDaysOfTheWeek day)
        {
            return (_nDays & (int)day) == (int)day;
        }
    }
}
