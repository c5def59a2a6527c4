namespace Dalvonia.Theme
{
    /// <summary>
    /// The system backdrop a window asks the desktop window manager for. The values are passed to
    /// FormBorderHelper.ApplyTheme as its dark-mode flag: None (0) keeps the light frame, Tabbed
    /// (the DWM's tabbed-window backdrop, 4) is asked for by dark windows and turns dark mode on.
    /// </summary>
    public static class DWMSBT
    {
        public const int None = 0;
        public const int Tabbed = 4;
    }
}
