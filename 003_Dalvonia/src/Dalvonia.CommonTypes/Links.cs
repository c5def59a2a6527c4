namespace Dalvonia.CommonTypes
{
    /// <summary>
    /// Ids of the release pages opened with LinkBuilder.GoLinkId after an update: the article
    /// about a new client release (critical updates) and the "what's new" page.
    /// </summary>
    public enum Links
    {
        UPN_IDS_ARTICLES_NEW_CLIENT_RELEASE = 321,
        UPN_URLS_WHATSNEW = 322
    }
}
