namespace ActiveDirectoryManager
{
    /// <summary>
    /// A directory account as the searches read it. An entry made from an error message holds
    /// that message in <see cref="Description"/> and is not <see cref="QueriedSuccessfully"/>.
    /// </summary>
    public class ADUser
    {
        public string AccountName = string.Empty;
        public string DisplayName = string.Empty;
        public string Email = string.Empty;
        public string MemberOf = string.Empty;
        public string ADSPath = string.Empty;
        public string Description = string.Empty;
        public string DistinguishedName = string.Empty;
        public string DomainID = string.Empty;
        public bool QueriedSuccessfully = false;

        public ADUser()
        {
        }

        public ADUser(string sErrorMessage)
        {
            Description = sErrorMessage ?? string.Empty;
        }
    }
}
