// Stand-in for GongSolutions.Shell (the shell tree/list controls library): the client only builds
// TriStateCheckBoxesListView.TimeFormat, the display settings (AM/PM designators, edition, dark
// mode) that it hands to its own shell tree list.
namespace GongSolutions.Shell
{
    public class TriStateCheckBoxesListView
    {
        /// <summary>
        /// How the list shows times and which look it takes.
        /// </summary>
        public class TimeFormat
        {
            public string AM { get; set; }
            public string PM { get; set; }
            public int Edition { get; set; }
            public bool IsDarkMode { get; set; }
        }
    }
}
