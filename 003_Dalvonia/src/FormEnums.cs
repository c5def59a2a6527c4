// The forms use the WinForms enums; these two are kept in a namespace of their own.
global using FormStartPosition = System.Windows.Forms.FormStartPosition;
global using FormWindowState = System.Windows.Forms.FormWindowState;

namespace FormEnums
{
/// <summary>
/// Numeric values are fixed explicitly, so persisted or cast ints keep their meaning.
/// </summary>
public enum FormStartPosition : int
{
    Manual = 0,
    CenterScreen = 1,
    WindowsDefaultLocation = 2,
    WindowsDefaultBounds = 3,
    CenterParent = 4,
}

public enum FormWindowState : int
{
    Normal = 0,
    Minimized = 1,
    Maximized = 2,
}
}
