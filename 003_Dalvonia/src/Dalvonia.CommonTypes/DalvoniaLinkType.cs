namespace Dalvonia.CommonTypes
{
    /// <summary>
    /// Ids of web pages opened with LinkBuilder.GoLinkId. The ids are the ones the other callers
    /// pass as numbers: 301 upgrade/buy, 302 help and support, 317 the account's web console.
    /// COMPHARD_CAP_FAQ is the FAQ page about the limit of computers per account.
    /// </summary>
    public enum DalvoniaLinkType
    {
        UPGRADE = 301,
        SUPPORT = 302,
        CONSOLE = 317,
        COMPHARD_CAP_FAQ = 320
    }
}
