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
