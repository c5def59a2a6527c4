/*
 * Fills a deployment configuration from registry values under a fixed CloudBackup key, looking in
 * the machine hive first and the user hive second. ParseADM reads and checks them in a set order:
 * token, email type, password type, the email, then the two storage limits and the policy name. It
 * returns false at the first failing step, and properties read before that step stay set. For
 * ADGenerated email it asks Active Directory for the current user's address, and once enough
 * retries have passed it builds one from the user name and a domain. A successful directory query
 * also sets and saves a flag on the shared Settings instance.
 */
using System;
using Microsoft.Win32;
using Dalvonia.CommonTypes;
using DalvoniaSharedLib;


namespace Dalvonia.ADDeployment
{
    class DeploymentConfiguration
    {
        public string AccountToken { get; set; }
        public string AccountEmail { get; set; }
        public string PreDefinedPassword { get; set; }

        public string PolicyName { get; set; }

        public string PreDefinedDomain { get; set; }
        /// <summary>
        /// Stays 0 when the InstantLimit value is absent; otherwise it holds the parsed whole
        /// number.
        /// </summary>
        public ulong InstantLimitGB { get; set; }
        /// <summary>
        /// Follows the same rules as InstantLimitGB, read from the ColdLimit value.
        /// </summary>
        public ulong ColdLimitGB { get; set; }

        public EmailType DefinedEmailType { get; set; }
        public PasswordType DefinedPasswordType { get; set; }

        public bool RequireUserPassword { get; set; }

        public enum EmailType
        {
            ADGenerated,
            AdminSpecified
        }

        public enum PasswordType
        {
            AutoGenerate,
            AdminSpecified
        }
        public DeploymentConfiguration()
        {
            // Strings start empty rather than null, so they are never null even when ParseADM
            // returns early.
            AccountToken = AccountEmail = PreDefinedPassword = PolicyName = PreDefinedDomain = string.Empty;
            InstantLimitGB = ColdLimitGB = 0;

            RequireUserPassword = false;
        }

        /// <summary>
        /// EmailRetries matters only on the ADGenerated path: below 10, a missing directory email
        /// makes the call return false, and at 10 or more an address is built instead. Returns true
        /// only when every required value was read and parsed.
        /// </summary>
        public bool ParseADM(int EmailRetries)
        {
            CoreStaticMembers.ologger.LogToFile("Begin --- Parse deployment registry keys ---");

            CoreStaticMembers.ologger.LogToFile("Reading account token");
            AccountToken = ReadRegistryValue("Token");
            if (string.IsNullOrEmpty(AccountToken))
            {
                CoreStaticMembers.ologger.LogError("Could not read account token from ADM");
                return false;
            }

            CoreStaticMembers.ologger.LogToFile("Reading account email type");
            string strEmailType = ReadRegistryValue("EmailType");
            if (string.IsNullOrEmpty(strEmailType))
            {
                CoreStaticMembers.ologger.LogError("Failed reading deployment email type");
                return false;
            }
            try
            {
                // Convert.ToInt32 throws on non-numeric text, which ends parsing. A numeric value
                // outside the enum is cast without a check, so "5" yields an EmailType that
                // matches neither named member and later skips both email branches.
                DefinedEmailType = (EmailType)Convert.ToInt32(strEmailType);
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("Invalid Email Type in ADM", ex);
                return false;
            }

            CoreStaticMembers.ologger.LogToFile("Reading password type");
            string strPassType = ReadRegistryValue("PasswordType");
            if (string.IsNullOrEmpty(strPassType))
            {
                CoreStaticMembers.ologger.LogError("Failed reading deployment password type");
                return false;
            }
            try
            {
                DefinedPasswordType = (PasswordType)Convert.ToInt32(strPassType);
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("Invalid Password Type in ADM", ex);
                return false;
            }

            // An admin-specified email requires an admin-specified password; a generated email
            // with an admin-specified password is allowed.
            if (DefinedEmailType == EmailType.AdminSpecified)
            {
                if (DefinedPasswordType != PasswordType.AdminSpecified)
                {
                    CoreStaticMembers.ologger.LogError("Email type and password type do not match admin specified level");
                    return false;
                }
            }

            CoreStaticMembers.ologger.LogToFile("Reading account email");
            // Read for every email type but required only when the email is admin-specified; on
            // the ADGenerated path this value is replaced by the directory email or the built
            // address.
            AccountEmail = ReadRegistryValue("Email");
            if (DefinedEmailType == EmailType.AdminSpecified)
            {
                if (string.IsNullOrEmpty(AccountEmail))
                {
                    CoreStaticMembers.ologger.LogError("Failed reading pre-defined email value");
                    return false;
                }
            }
            else
            {

                if (DefinedEmailType == EmailType.ADGenerated)
                {
                    CoreStaticMembers.ologger.LogToFile("Querying AD for email address");

                    // Starts from a default user, so Email and QueriedSuccessfully can still be
                    // read when FindUser throws and the exception is only logged.
                    ActiveDirectoryManager.ADUser adUser = new ActiveDirectoryManager.ADUser();
                    try
                    {
                        adUser = ActiveDirectoryManager.ActiveDirectory.FindUser(Environment.UserName, Environment.UserDomainName);
                    }
                    catch (Exception ex)
                    {
                        CoreStaticMembers.ologger.LogException("Exception while querying AD user", ex);
                    }
                    if (string.IsNullOrEmpty(adUser.Email) == false)
                    {
                        AccountEmail = adUser.Email;
                    }
                    else
                    {
                        // Example: EmailRetries 3 returns false here, while 10 falls through to
                        // building an address.
                        if (EmailRetries < 10)
                        {
                            CoreStaticMembers.ologger.LogException("Failed to fetch email from AD... Retries: " + EmailRetries);
                            return false;
                        }

                        CoreStaticMembers.ologger.LogToFile("Email address not set in AD, auto building address");

                        string strDomain = ReadRegistryValue("Domain");
                        // ReadRegistryValue never returns null, so Replace is safe here; removing
                        // "@" turns an entry like "@mydomain" into "mydomain".
                        strDomain = strDomain.Replace("@", "").Trim();

                        // The domain is taken from the registry Domain value, then the LDAP form
                        // of the user's domain, then the plain user domain name, and last the
                        // machine name when the address is built.
                        if (string.IsNullOrEmpty(strDomain))
                        {
                            CoreStaticMembers.ologger.LogToFile("No domain was specified in ADM. Using AD domain name");

                            try
                            {
                                strDomain = ActiveDirectoryManager.ActiveDirectory.FriendlyDomainToLdapDomain(Environment.UserDomainName);
                            }
                            catch (Exception ex)
                            {
                                CoreStaticMembers.ologger.LogException("Failed converting domain to LDAP equivalent", ex);
                            }
                        }
                        if (string.IsNullOrEmpty(strDomain))
                        {
                            strDomain = Environment.UserDomainName;
                        }

                        CoreStaticMembers.ologger.LogToFile("Using domain: " + strDomain);

                        // Example: user name "user1" with domain "mydomain" gives
                        // "user1@mydomain"; the machine name is used only if both domain fallbacks
                        // came back empty.
                        AccountEmail = string.Format("{0}@{1}", Environment.UserName, string.IsNullOrEmpty(strDomain) ? Environment.MachineName : strDomain);
                        CoreStaticMembers.ologger.LogToFile("Generated email: " + AccountEmail);
                    }
                    // Checked whichever branch supplied the email, so the flag is saved whenever
                    // the query reports success, even if the address was built rather than read
                    // from the directory.
                    if (adUser.QueriedSuccessfully)
                    {
                        //enable green checks
                        Settings.GetInstance()._Configurations.IsDeploymentEmailVarified = true;
                        Settings.GetInstance().SaveConfig();
                    }
                }
            }

            CoreStaticMembers.ologger.LogToFile("Reading account password");
            string strPassword = ReadRegistryValue("Password");
            // A missing Password value fails parsing only when the password type is
            // AdminSpecified.
            if (DefinedPasswordType == PasswordType.AdminSpecified)
            {
                if (string.IsNullOrEmpty(strPassword))
                {
                    CoreStaticMembers.ologger.LogError("Failed reading pre-defined password value");
                    return false;
                }
            }

            CoreStaticMembers.ologger.LogToFile("Using hashed email");

            // PreDefinedPassword takes the first 32 characters of AccountEmail: a 40-character
            // email keeps characters 0–31, and a shorter one is used whole.
            PreDefinedPassword = AccountEmail;
            if (PreDefinedPassword.Length > 32)
            {
                PreDefinedPassword = PreDefinedPassword.Substring(0, 32);
            }

            CoreStaticMembers.ologger.LogToFile("Reading instant limit");
            // The limits are optional. An absent value leaves the constructor's 0, while negative,
            // non-numeric or larger-than-ulong text makes Convert.ToUInt64 throw and fails the
            // parse.
            strPassType = ReadRegistryValue("InstantLimit");
            if (string.IsNullOrEmpty(strPassType) == false)
            {
                try
                {
                    InstantLimitGB = Convert.ToUInt64(strPassType);
                }
                catch (Exception ex)
                {
                    CoreStaticMembers.ologger.LogException("Instant limit seems to be invalid: " + strPassType, ex);
                    return false;
                }
            }

            CoreStaticMembers.ologger.LogToFile("Reading cold limit");
            strPassType = ReadRegistryValue("ColdLimit");
            if (string.IsNullOrEmpty(strPassType) == false)
            {
                try
                {
                    ColdLimitGB = Convert.ToUInt64(strPassType);
                }
                catch (Exception ex)
                {
                    CoreStaticMembers.ologger.LogException("Cold limit seems to be invalid: " + strPassType, ex);
                    return false;
                }
            }

            CoreStaticMembers.ologger.LogToFile("Reading policy name");
            // Policy is optional; an absent value leaves PolicyName empty.
            PolicyName = ReadRegistryValue("Policy");

            CoreStaticMembers.ologger.LogToFile("Parsing registry values finished successfully");

            return true;
        }

        /// <summary>
        /// Reads from HKLM first and falls back to HKCU only when the machine value is null or
        /// empty. A null result becomes empty, so callers can call string methods on it directly.
        /// </summary>
        string ReadRegistryValue(string valueName)
        {
            string strVal = Policy.ReadRegistery(Registry.LocalMachine, "Software\\Microsoft\\Windows\\CurrentVersion\\CloudBackup", valueName);
            if (string.IsNullOrEmpty(strVal))
            {
                strVal = Policy.ReadRegistery(Registry.CurrentUser, "Software\\Microsoft\\Windows\\CurrentVersion\\CloudBackup", valueName);
            }
            return strVal ?? "";
        }
    };
}
