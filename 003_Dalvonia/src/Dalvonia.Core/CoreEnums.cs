namespace Dalvonia.Core
{
    /// <summary>
    /// Enums of the program's core settings.
    /// </summary>
    public static class CoreEnums
    {
        /// <summary>
        /// Values of the AppConfig:EditionMode setting. 0 is the standard edition, which offers the
        /// buy and upgrade buttons; edition 1 hides them (the callers test the number 1 as well).
        /// </summary>
        public enum Editions : byte
        {
            USBMode = 1
        }
    }
}
