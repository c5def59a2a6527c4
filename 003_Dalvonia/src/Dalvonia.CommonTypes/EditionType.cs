namespace Dalvonia.CommonTypes
{
    /// <summary>
    /// Values of the AppConfig:EditionMode setting as the update dialogs compare them. 0 is the
    /// standard edition; the global business edition (1) shows no links to the product's site.
    /// </summary>
    public enum EditionType
    {
        GLOB_BUSS = 1
    }
}
