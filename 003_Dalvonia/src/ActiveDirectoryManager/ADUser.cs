namespace ActiveDirectoryManager
{
    /// <summary>
    /// One user of the Active Directory, as <see cref="ActiveDirectory"/> reads it. A user made
    /// from an error message stands for a failed query: the message is its description.
    /// </summary>
    public class ADUser
    {
        public string AccountName { get; set; }
        public string DisplayName { get; set; }
        public string Email { get; set; }
        public string MemberOf { get; set; }
        public string ADSPath { get; set; }
        public string Description { get; set; }
        public string DistinguishedName { get; set; }

        /// <summary>The domain the user was found in (its DNS name).</summary>
        public string DomainID { get; set; }

        /// <summary>The directory answered the query for this user.</summary>
        public bool QueriedSuccessfully { get; set; }

        public ADUser()
        {
        }

        /// <summary>A user standing for a failed query, with the error's message.</summary>
        public ADUser(string sErrorMessage)
        {
            Description = sErrorMessage;
            QueriedSuccessfully = false;
        }
    }
}
