/*
 * Static helpers that query Active Directory through System.DirectoryServices and its
 * ActiveDirectory namespace. They read the current domain name, list global catalogs, domain
 * controllers and forest domains, list the children of an OU, and search user accounts into ADUser
 * objects. FindUser and GetAllADUsers first pass a friendly domain name through
 * FriendlyDomainToLdapDomain and then build a DirectorySearcher whose returned attributes are
 * fixed by PropertiesToLoad; FindUser escapes the username with EscapeLdapFilterValue before
 * placing it in the filter. Several methods catch failures and report them in the return value, as
 * message text or as an ADUser built from the message, instead of throwing. Progress goes to
 * CoreStaticMembers.ologger.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices;
using DirectoryServicesEx = System.DirectoryServices.ActiveDirectory;
using Dalvonia.CommonTypes;

namespace ActiveDirectoryManager
{
	/// <summary>
	/// A class with static members for handling active directory querying.
	/// </summary>
	public class ActiveDirectory
	{
		// Empty constructor
		public ActiveDirectory() { }

		#region Public Functions

		/// <summary>
		/// Gets the name of the current domain from the local Operating System.
		/// </summary>
		/// <returns>String Domain Name</returns>
		public static string GetDomainName()
		{
			// Environment.UserDomainName is the domain of the account running the process; on a
			// machine that is not joined to a domain, it holds the machine name.
			CoreStaticMembers.ologger.LogToFile("Friendly domain name: " + Environment.UserDomainName);
			return Environment.UserDomainName;
		}

		/// <summary>
		/// Queries the current Active Director to get the LDAP domain name.
		/// </summary>
		/// <param name="friendlyDomainName">The friendly domain name (eg. Example).</param>
		/// <returns>Returns the LDAP domain name (eg. DC=example,DC=com)</returns>
		public static string FriendlyDomainToLdapDomain(string friendlyDomainName)
		{
			// Only DirectoryServicesCOMException is caught below, so other failures from
			// Domain.GetDomain propagate to the caller, including those from FindUser and
			// GetAllADUsers.
			CoreStaticMembers.ologger.LogToFile("Converting friendly domain to ldap domain");

		    string ldapDomain = null;
		    try
		    {
                // Construct the Context object...
                DirectoryServicesEx.Domain domainName =
		            DirectoryServicesEx.Domain.GetDomain(new DirectoryServicesEx.DirectoryContext(DirectoryServicesEx.DirectoryContextType.Domain, friendlyDomainName));


                // And get the name which is what we wanted in the first place!
                ldapDomain = domainName.Name;
                CoreStaticMembers.ologger.LogToFile("LDAP domain returned from directory context: " + ldapDomain);
            }
		    catch (DirectoryServicesCOMException ex)
		    {
		        CoreStaticMembers.ologger.LogException("Exception getting ldap domain name", ex);
                // On a COM error, the exception message is returned in place of a name, so the
                // result is non-empty text and FindUser's empty-result fallback does not apply in
                // that case.
                ldapDomain = ex.Message.ToString();
            }
		    return ldapDomain;
		}

		/// <summary>
		/// Enumerates the current global catalogs
		/// </summary>
		/// <returns>An arraylist of the global catalogs</returns>
		public static ArrayList EnumerateGlobalCatalogs()
		{
			CoreStaticMembers.ologger.LogToFile("Enumerating global catalogs");
			ArrayList gcList = new ArrayList();
			// Every global catalog in the forest of the current context is listed by name; nothing
			// is caught, so a failure to reach the forest throws to the caller.
			foreach (System.DirectoryServices.ActiveDirectory.GlobalCatalog gc in System.DirectoryServices.ActiveDirectory.Forest.GetCurrentForest().GlobalCatalogs)
			{
				CoreStaticMembers.ologger.LogToFile("Catalog found: " + gc.Name);
				// Only the name string is kept, so the returned ArrayList holds strings, not
				// GlobalCatalog objects.
				gcList.Add(gc.Name);
			}
			return gcList;
		}

		/// <summary>
		/// Enumerates the current Domain controllers
		/// </summary>
		/// <returns>Arraylist of Domain controllers</returns>
		public static ArrayList EnumerateDomainControllers()
		{
			CoreStaticMembers.ologger.LogToFile("Enumerating domain controllers");
			ArrayList dcList = new ArrayList();

			// The domain is that of the current security context, not one passed in by the caller.
			System.DirectoryServices.ActiveDirectory.DomainControllerCollection adc = System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().DomainControllers;
			foreach (System.DirectoryServices.ActiveDirectory.DomainController dc in adc)
			{
				CoreStaticMembers.ologger.LogToFile("Domain controller found: " + dc.Name);
				dcList.Add(dc.Name);
			}

			return dcList;
		}

		/// <summary>
		/// Enumerates all the Domains of a forest.
		/// </summary>
		/// <returns>An Arraylist of Domains</returns>
		public static ArrayList EnumerateDomains()
		{
			CoreStaticMembers.ologger.LogToFile("Enumerating Domains");
			ArrayList domainList = new ArrayList();

			// Domains come from the whole current forest, so child and tree domains appear
			// alongside the root.
			DirectoryServicesEx.DomainCollection domainCol = System.DirectoryServices.ActiveDirectory.Forest.GetCurrentForest().Domains;
			foreach (DirectoryServicesEx.Domain tmpDomain in domainCol)
			{
				CoreStaticMembers.ologger.LogToFile("Domain found: " + tmpDomain.Name);
				domainList.Add(tmpDomain.Name);
			}

			return domainList;
		}

        /// <summary>
        /// Gets a list of ad users for a given domain
        /// </summary>
        /// <param name="domain">domain for query</param>
        /// <returns>list of domain users</returns>
        public static List<ADUser> GetUsersOfDomain(string domain)
        {
            // Unlike FindUser, this search does not call PropertiesToLoad, so the server returns
            // its default attribute set.
            CoreStaticMembers.ologger.LogToFile("Listing AD users for Domain: " + domain);
            List<ADUser> sl = new List<ADUser>();

            try
            {
                // The dotted name is turned into a distinguished name: "corp.example.com" splits
                // into three labels and becomes "DC=corp,DC=example,DC=com". A null domain throws
                // here and is handled by the outer catch.
                string[] domainArray = domain.Split('.');

                string distinguishedDomainName = string.Empty;
                foreach (string domtmp in domainArray)
                {
                    // The comma is left off for any label equal in value to the final label, not
                    // only for the label in the final position.
                    if (domainArray[domainArray.Length - 1].Equals(domtmp))
                    {
                        distinguishedDomainName += "DC=" + domtmp;
                    }
                    else
                    {
                        distinguishedDomainName += "DC=" + domtmp + ",";
                    }
                }

                // The search is rooted at the CN=Users container, so accounts kept in other OUs of
                // the domain are not found.
                System.DirectoryServices.DirectoryEntry entry = new System.DirectoryServices.DirectoryEntry("LDAP://CN=Users," + distinguishedDomainName);
                // The finally block closes and disposes the entry even when the search throws,
                // before the outer catch runs.
                try
                {

                System.DirectoryServices.DirectorySearcher Searcher = new System.DirectoryServices.DirectorySearcher(entry);
                Searcher.SearchScope = SearchScope.Subtree;

                // Only user accounts: groups, contacts and computers under the container are left
                // out.
                Searcher.Filter = "(&(objectCategory=person)(objectClass=user))";
                // The using statement's body is the foreach, so the result collection is disposed
                // as soon as every result has been read.
                using (SearchResultCollection sr = Searcher.FindAll())

                foreach (SearchResult s in sr)
                {
                    ADUser o = new ADUser();

                    CoreStaticMembers.ologger.LogToFile("Found User");
                    CoreStaticMembers.ologger.LogToFile("*******************************************");
                    // The first value of every returned attribute is logged for each match.
                    foreach (string propertyName in s.Properties.PropertyNames)
                    {
                        CoreStaticMembers.ologger.LogToFile(string.Format("{0} --> {1}", propertyName, s.Properties[propertyName][0]));
                    }
                    CoreStaticMembers.ologger.LogToFile("*******************************************");

                    // Email is read only for entries that also have samaccountname; DisplayName is
                    // read independently.
                    if (s.Properties.Contains("samaccountname"))
                    {
                        o.AccountName = (string)s.Properties["samaccountname"][0];

                        if (s.Properties.Contains("mail"))
                        {
                            o.Email = (string)s.Properties["mail"][0];
                        }
                    }

                    if (s.Properties.Contains("displayname"))
                    {
                        o.DisplayName = (string) s.Properties["displayname"][0];
                    }
                    // Every result is added, even one with none of the three fields set.
                    sl.Add(o);
                }

                }
                finally
                {
                    entry.Close();
                    entry.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Any failure appends one ADUser built from the message after the users already
                // collected, so a list can mix real users with an error entry.
                sl.Add(new ADUser(ex.Message));
            }
            return sl;
        }

        /// <summary>
        /// Enumerates the contents of a given Organizational Unit
        /// </summary>
        /// <param name="OuDn">Organizational Unit to query</param>
        /// <returns>Arraylist of OU contents</returns>
        /// <remarks>
        /// OU should be in the form:
        /// DC=example, DC=com
        /// </remarks>
        public static ArrayList EnumerateOU(string OuDn)
        {
            CoreStaticMembers.ologger.LogToFile("Enumerating OU: " + OuDn);
            ArrayList groupList = new ArrayList();
            try
            {
                System.DirectoryServices.DirectoryEntry tmpDomain = new System.DirectoryServices.DirectoryEntry("LDAP://" + OuDn);
                foreach (System.DirectoryServices.DirectoryEntry tmpEntry in tmpDomain.Children)
                {
                    string sPath;
                    sPath = tmpEntry.Path.ToString();
                    groupList.Add(sPath.Remove(0, 7));
                    CoreStaticMembers.ologger.LogToFile("Found directory: " + sPath);

                    // Each child entry is closed and disposed as soon as its path has been read.
                    tmpEntry.Close();
                    tmpEntry.Dispose();
                }

                tmpDomain.Close();
                tmpDomain.Dispose();
            }
            catch (DirectoryServicesCOMException E)
            {
                CoreStaticMembers.ologger.LogException("Exception enumerating OU: " + OuDn, E);
                // On a COM error, the method returns the entries gathered so far instead of
                // throwing.
                Console.WriteLine("An Error Occurred: " + E.Message.ToString());
            }
            return groupList;

        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Formats the first value of each property of a search result, one line per property,
        /// followed by a separator line. GetAllADUsers calls it only for results that carry
        /// samaccountname.
        /// </summary>
        private static void WriteProperties(SearchResult result)
        {
            System.Text.StringBuilder strBuild = new System.Text.StringBuilder();
            if (result.Properties.PropertyNames != null)
            {
                try
                {
                    foreach (DictionaryEntry prop in result.Properties)
                    {
                        try
                        {
                            // Indexing [0] on a property with no values throws; the inner catch
                            // reports it with a "Middle:" prefix and moves on to the next
                            // property.
                            strBuild.AppendLine(string.Format(" {0} : {1}", prop.Key, result.Properties[(string)prop.Key][0]));
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("Middle: " + ex.Message);
                        }
                    }
                }
                catch (Exception exx)
                {
                    // The outer catch covers failures of the enumeration itself and stops the loop
                    // at that point.
                    Console.WriteLine("outer: " + exx.Message);
                }

                strBuild.AppendLine("*****************************************************************");
                strBuild.AppendLine();
            }
        }

        // Method to add all properties we want to read from active directory
        private static void PropertiesToLoad(ref DirectorySearcher searcher)
        {
            // Only these eight attributes come back from searches that call this method, so any
            // field that FindUser or GetAllADUsers reads from a result must appear in this list.
            searcher.PropertiesToLoad.Add("samaccountname");
            searcher.PropertiesToLoad.Add("displayname");
            searcher.PropertiesToLoad.Add("mail");
            searcher.PropertiesToLoad.Add("memberof");
            searcher.PropertiesToLoad.Add("adspath");
            searcher.PropertiesToLoad.Add("description");
            searcher.PropertiesToLoad.Add("distinguishedname");
            searcher.PropertiesToLoad.Add("associatedDomain");
        }

        // Escapes the characters that have a special meaning in an LDAP search filter
        private static string EscapeLdapFilterValue(string value)
        {
            // Null and empty values are returned unchanged; a null username later formats as an
            // empty value, giving "(SAMAccountName=)".
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            System.Text.StringBuilder escaped = new System.Text.StringBuilder();
            // Each filter metacharacter is replaced by a backslash and its two-digit hex code, so
            // "a*b" becomes "a\2ab" and matches only a literal asterisk. All other characters are
            // copied unchanged.
            foreach (char c in value)
            {
                switch (c)
                {
                    // The backslash has to be escaped as well, otherwise it would start an escape
                    // sequence of its own in the filter.
                    case '\\':
                        escaped.Append(@"\5c");
                        break;
                    case '*':
                        escaped.Append(@"\2a");
                        break;
                    case '(':
                        escaped.Append(@"\28");
                        break;
                    case ')':
                        escaped.Append(@"\29");
                        break;
                    case '\0':
                        escaped.Append(@"\00");
                        break;
                    default:
                        escaped.Append(c);
                        break;
                }
            }
            return escaped.ToString();
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Method to find a user using their username
        /// </summary>
        /// <param name="username">Username to search for</param>
        /// <param name="domain">Domain to search in</param>
        /// <returns>The user found on the domain</returns>
        public static ADUser FindUser(string username, string domain)
        {
            CoreStaticMembers.ologger.LogToFile("Searching for user on AD. Username: " + username + " -- Domain: " + domain);
            // Exceptions other than DirectoryServicesCOMException from this call are thrown before
            // the try block below, so they reach the caller.
            string ldapDomain = FriendlyDomainToLdapDomain(domain);
            // Only a null or empty result falls back to the domain text as given.
            if (string.IsNullOrEmpty(ldapDomain))
            {
                CoreStaticMembers.ologger.LogError("Failed fetching LDAP domain. Using provided domain: " + domain);
                ldapDomain = domain;
            }

            // The searcher is rooted at the domain itself; DirectorySearcher searches the subtree
            // by default, so users in any OU can match.
            DirectorySearcher _searcher = new DirectorySearcher(new DirectoryEntry("LDAP://" + ldapDomain));
            // The username is escaped before formatting, so characters like "*" or ")" cannot
            // widen or change the filter.
            _searcher.Filter = string.Format("(&(objectClass=user)(objectCategory=person)(SAMAccountName={0}))", EscapeLdapFilterValue(username));
            PropertiesToLoad(ref _searcher);

            ADUser users = new ADUser();
            SearchResultCollection adUsers = null;

            try
            {
                CoreStaticMembers.ologger.LogToFile("Begin searching AD for user");
                adUsers = _searcher.FindAll();
                CoreStaticMembers.ologger.LogToFile("Finished searching for user. Total results: " + adUsers.Count);

                // Only the first result is used because of the break at the end of the loop. With
                // no matches, the returned ADUser has no fields filled and QueriedSuccessfully is
                // not set to true.
                foreach (SearchResult sr in adUsers)
                {
                    CoreStaticMembers.ologger.LogToFile("Found User");
                    CoreStaticMembers.ologger.LogToFile("*******************************************");
                    foreach (string propertyName in sr.Properties.PropertyNames)
                    {
                        CoreStaticMembers.ologger.LogToFile(string.Format("{0} --> {1}", propertyName, sr.Properties[propertyName][0]));
                    }
                    CoreStaticMembers.ologger.LogToFile("*******************************************");

                    if (sr.Properties.Contains("samaccountname"))
                    {
                        users.AccountName = (string) sr.Properties["samaccountname"][0];

                        if (sr.Properties.Contains("mail"))
                        {
                            users.Email = (string) sr.Properties["mail"][0];
                        }
                    }

                    if (sr.Properties.Contains("displayname"))
                    {
                        users.DisplayName = (string) sr.Properties["displayname"][0];
                    }

                    if (sr.Properties.Contains("memberof"))
                    {
                        // Only the first memberof value is kept, so just one group reaches
                        // MemberOf even for users in several groups.
                        users.MemberOf = (string) sr.Properties["memberof"][0];
                    }

                    if (sr.Properties.Contains("adspath"))
                    {
                        users.ADSPath = (string) sr.Properties["adspath"][0];
                    }

                    if (sr.Properties.Contains("description"))
                    {
                        users.Description = (string) sr.Properties["description"][0];
                    }

                    if (sr.Properties.Contains("distinguishedname"))
                    {
                        users.DistinguishedName = (string) sr.Properties["distinguishedname"][0];
                    }

                    // DomainID holds the resolved name, or the caller's domain text when the
                    // resolution came back empty.
                    users.DomainID = ldapDomain;
                    users.QueriedSuccessfully = true;

                    break;
                }
            }
            catch (System.Exception exx)
            {
                Console.WriteLine(exx.Message);
                // The failure is reported only through QueriedSuccessfully and the console; fields
                // set before the exception stay on the returned object.
                users.QueriedSuccessfully = false;
            }
            finally
            {
                if (adUsers != null)
                {
                    adUsers.Dispose();
                }
                // The DirectoryEntry created for the search root is disposed through SearchRoot,
                // since the code keeps no other reference to it.
                _searcher.SearchRoot.Dispose();
                _searcher.Dispose();
            }

            return users;
        }

        /// <summary>
        /// Lists every person-class user account in the domain of the current process user. The
        /// list is built from the first value of each loaded attribute, and DomainID is derived
        /// from each user's distinguished name.
        /// </summary>
        public static List<ADUser> GetAllADUsers()
        {
            List<ADUser> sl = new List<ADUser>();
            DirectorySearcher ds = null;
            SearchResultCollection results = null;
            try
            {
                // The domain name is resolved through the same path as FriendlyDomainToLdapDomain,
                // so a COM-error message returned there becomes part of the search path.
                string domain = GetDomainName();
                Console.WriteLine("Domain Name:" + domain);
                string ldapDom = FriendlyDomainToLdapDomain(domain);
                Console.WriteLine("LDAP Domain Name:" + ldapDom);
                string domainString = "LDAP://" + ldapDom;
                Console.WriteLine("Query: " + domainString);

                ds = new DirectorySearcher(new DirectoryEntry(domainString));
                // Accounts named krbtgt and guest are left out, in addition to the user-and-person
                // category filter used elsewhere.
                ds.Filter = @"(&(objectClass=user)(objectCategory=person)(!(name=krbtgt))(!(name=guest)))";
                PropertiesToLoad(ref ds);
                results = ds.FindAll();
                foreach (SearchResult sr in results)
                {
                    ADUser o = new ADUser();
                    if (sr.Properties.Contains("samaccountname"))
                    {
                        WriteProperties(sr);

                        o.AccountName = (string)sr.Properties["samaccountname"][0];

                        if (sr.Properties.Contains("mail"))
                        {
                            o.Email = (string)sr.Properties["mail"][0];
                        }
                    }

                    if (sr.Properties.Contains("displayname"))
                    {
                        o.DisplayName = (string) sr.Properties["displayname"][0];
                    }

                    if (sr.Properties.Contains("memberof"))
                    {
                        o.MemberOf = (string) sr.Properties["memberof"][0];
                    }

                    if (sr.Properties.Contains("adspath"))
                    {
                        o.ADSPath = (string) sr.Properties["adspath"][0];
                    }

                    if (sr.Properties.Contains("description"))
                    {
                        o.Description = (string) sr.Properties["description"][0];
                    }

                    if (sr.Properties.Contains("distinguishedname"))
                    {
                        o.DistinguishedName = (string) sr.Properties["distinguishedname"][0];
                    }

                    // DomainID is rebuilt from the DC components:
                    // "CN=Ann,OU=Staff,DC=example,DC=com" splits on commas, and the parts
                    // "DC=example" and "DC=com" join as "example.com".
                    if (!string.IsNullOrEmpty(o.DistinguishedName))
                    {
                        string[] domains =
                            o.DistinguishedName.Trim(',').Trim(' ').Split(',');

                        foreach (string domainPart in domains)
                        {
                            // Parts that do not start with "DC=" are skipped, including fragments
                            // produced by an escaped comma inside a CN.
                            if (domainPart.StartsWith("DC="))
                            {
                                string domaintmp = domainPart.Remove(0, 3);
                                o.DomainID = string.IsNullOrEmpty(o.DomainID) ? domaintmp : string.Format("{0}.{1}", o.DomainID, domaintmp);
                            }
                        }
                    }
                 
                    sl.Add(o);
                }
            }
            catch (Exception ex)
            {
                // An exception leaves the users read so far in the list and appends one ADUser
                // built from the message.
                sl.Add(new ADUser(ex.Message));
            }
            finally
            {
                if (results != null)
                {
                    results.Dispose();
                }
                // ds stays null if the failure happened before the searcher was created, so it is
                // checked before the search root and searcher are disposed.
                if (ds != null)
                {
                    ds.SearchRoot.Dispose();
                    ds.Dispose();
                }
            }

            return sl;
        }

        #endregion
    }
}
