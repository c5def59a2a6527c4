/*
 * Handles the reply to a user-info request. It parses the XML passed in as param["UserInfo"] and
 * copies its User, Account, Plan, Machine and Reseller values into the shared _settingsObj
 * (_OnlineSettings and _Configurations). Most fields are read in their own try block, so a missing
 * node or a bad value falls back to a default or keeps the old value without stopping the rest of
 * the parse. While parsing, the method sets local flags (restart backup, storage removed, policy
 * removed, license removed). After the settings are saved, those flags drive the UI refresh, the
 * backup abort and restart, and the policy-removed dialog, in that order.
 */
using System;
using System.Collections.Generic;
using DalvoniaSharedLib;
using Dalvonia.CommonTypes;
using System.Threading;
using System.Globalization;
using System.Xml;
using static Dalvonia.Settings;
using Dalvonia.Scheduler;
using Dalvonia.BackupManager;

namespace Dalvonia
{
    /// <summary>
    /// Dalvonia Central GUI
    /// </summary>
    partial class DalvoniaGUI : SharedEvents
    {

        /// <summary>
        /// Precondition: param must hold a "UserInfo" entry with well-formed XML. The dictionary
        /// lookup and LoadXml run outside any try block, so a missing key or a parse error
        /// propagates to the caller and no settings are touched. All other failures inside the
        /// method are caught locally.
        /// </summary>
        private static void userInfoObj__actionComplete(DalvoniaErrorCodes errorCode, Dictionary<string, string> param)
        {

            bool bSendOemActivate = false;
            // These flags are only set during parsing and are read in the final section.
            // bShouldRestartBackup makes the method abort and restart the backup. bHotRemove adds
            // a check of the block-level file storage. bLicenseRemoved switches the UI and starts
            // the backup with ScanType.NonScan.
            bool bShouldRestartBackup = false;
            bool bHotRemove = false;
            bool bEndPointUpdated = false;

            XmlDocument xNewUserInfo = new XmlDocument();
            xNewUserInfo.LoadXml(param["UserInfo"].ToString());
            bool bIsRemoveFromPolicy = false;
            bool bIsAssignToPolicy = false;
            bool bBroadcastUpdateRequired = false;
            bool bLicenseRemoved = false;
            // The balances are captured before the Plan section overwrites them. The checks near
            // the end use them to decide whether storage existed before this update, and only then
            // delete local hot or cold data.
            ulong oldHotBalance = _settingsObj._OnlineSettings.TotalSpaceAccount;
            ulong oldColdBalance = _settingsObj._OnlineSettings.TotalColdStorageAccount;

            // User section. An error not caught by an inner try lands in the empty outer catch,
            // which skips every User field after the failing one.
            if (xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/User") != null)
            {
                try
                {

                    try
                    {
                        System.Xml.XmlNode userUsedSpaceNode = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/User/UsedSpace");
                        // A missing UsedSpace node leaves the previous value in place, while a
                        // non-numeric value resets it to 0 in the catch.
                        if (userUsedSpaceNode != null)
                        {
                            _settingsObj._OnlineSettings.UsedSpaceUser = Convert.ToUInt64(userUsedSpaceNode.InnerText);
                        }
                    }
                    catch (Exception)
                    {
                        _settingsObj._OnlineSettings.UsedSpaceUser = 0;
                    }

                    try
                    {
                        System.Xml.XmlNode userTotalSpaceNode = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/User/Capacity");
                        if (userTotalSpaceNode != null)
                        {
                            // On IsIntelli builds a capacity of "0" is stored as 1, which the code
                            // near the end treats as "storage removed from plan". "-1" becomes 0
                            // on both paths. Example: Capacity "0" on IsIntelli gives
                            // TotalSpaceUser = 1, and if oldHotBalance was non-zero, local hot
                            // storage data is removed and the backup restarts.
                            if (_settingsObj.IsIntelli())
                            {
                                if (userTotalSpaceNode.InnerText == "0")
                                {
                                    _settingsObj._OnlineSettings.TotalSpaceUser = 1;
                                }
                                else
                                {
                                    _settingsObj._OnlineSettings.TotalSpaceUser = userTotalSpaceNode.InnerText == "-1" ? 0 : ulong.Parse(userTotalSpaceNode.InnerText);
                                }
                            }
                            else
                            {
                                _settingsObj._OnlineSettings.TotalSpaceUser = userTotalSpaceNode.InnerText == "-1" ? 0 : ulong.Parse(userTotalSpaceNode.InnerText);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // ulong.Parse rejects negative values other than the handled "-1", and
                        // anything non-numeric, so those end up as 0 here.
                        _settingsObj._OnlineSettings.TotalSpaceUser = 0;
                    }


                    try
                    {
                        System.Xml.XmlNode userColdUsedSpaceNode = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/User/ColdUsedSpace");
                        if (userColdUsedSpaceNode != null)
                        {
                            _settingsObj._OnlineSettings.UsedColdStorageUser = Convert.ToUInt64(userColdUsedSpaceNode.InnerText);
                        }
                    }
                    catch (Exception)
                    {
                        _settingsObj._OnlineSettings.UsedColdStorageUser = 0;
                    }

                    try
                    {
                        System.Xml.XmlNode userColdSpaceNode = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/User/ColdCapacity");
                        if (userColdSpaceNode != null)
                        {
                            if (_settingsObj.IsIntelli())
                            {
                                if (userColdSpaceNode.InnerText == "0")
                                {
                                    _settingsObj._OnlineSettings.TotalColdStorageUser = 1;
                                }
                                else
                                {
                                    _settingsObj._OnlineSettings.TotalColdStorageUser = userColdSpaceNode.InnerText == "-1" ? 0 : ulong.Parse(userColdSpaceNode.InnerText);
                                }
                            }
                            else
                            {
                                _settingsObj._OnlineSettings.TotalColdStorageUser = userColdSpaceNode.InnerText == "-1" ? 0 : ulong.Parse(userColdSpaceNode.InnerText);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        _settingsObj._OnlineSettings.TotalColdStorageUser = 0;
                    }


                    // The old value is kept so that a change in admin status, in either direction,
                    // can be recorded in bBroadcastUpdateRequired.
                    bool oldIsAdmin = _settingsObj._OnlineSettings.IsAdmin;
                    try
                    {
                        System.Xml.XmlNode IsAdminUserNode = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/User/IsAdmin");
                        if (IsAdminUserNode != null)
                        {
                            _settingsObj._OnlineSettings.IsAdmin = bool.Parse(IsAdminUserNode.InnerText);
                        }
                    }
                    catch (Exception)
                    {
                       _settingsObj._OnlineSettings.IsAdmin = false;
                    }
                    if (oldIsAdmin != _settingsObj._OnlineSettings.IsAdmin)
                    {
                        bBroadcastUpdateRequired = true;
                    }

                    // If the node is missing, reading InnerText throws. The catch then falls back
                    // to the AppConfig setting: "1" means allowed, any other non-empty value means
                    // not allowed, and a missing or empty setting leaves the default false.
                    XmlNode allowNonLocalDrivesBackupNode = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/User/AllowNonLocalDrives");
                    bool allowNonLocalDrivesBackup = false;
                    try
                    {
                        allowNonLocalDrivesBackup = bool.Parse(allowNonLocalDrivesBackupNode.InnerText);
                    }
                    catch (Exception)
                    {                        
                        string allowNonLocalDrivesBackupSetting = _settingsObj.GetValue("AppConfig:AllowNonLocalDrivesBackup", SettingsType.AppConfig) as string;

                        if(!string.IsNullOrEmpty(allowNonLocalDrivesBackupSetting))
                            allowNonLocalDrivesBackup = allowNonLocalDrivesBackupSetting == "1" ? true : false;
                    }
                    // Any change of this policy, on or off, is treated like a license change. It
                    // restarts the backup, switches the UI state and starts the backup in NonScan
                    // mode.
                    if (allowNonLocalDrivesBackup != _settingsObj._OnlineSettings.AllowNonLocalDrivesBackup)
                    {
                        CoreStaticMembers.ologger.LogToFile("External backup policy changed. Restarting backup");
                        bShouldRestartBackup = true;
                        bLicenseRemoved = true;
                    }
                    _settingsObj._OnlineSettings.AllowNonLocalDrivesBackup = allowNonLocalDrivesBackup;

                    // The local drive list is loaded the first time non-local drives become
                    // allowed. It is not reloaded if it is already loaded.
                    if (_settingsObj._OnlineSettings.AllowNonLocalDrivesBackup && !LocalDrivesEnumHandler.IsListLoaded)
                    {
                        LocalDrivesEnumHandler.LoadLocalDrivesList(false);
                    }

                    XmlNode allowCustomEncryptionNode = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/User/AllowCustomEncryption");
                    try
                    {
                        // The fallback differs from AllowNonLocalDrives: a missing or empty
                        // AppConfig value means custom encryption is allowed, and only a non-"1"
                        // value disables it.
                        _settingsObj._OnlineSettings.AllowCustomEncryption = bool.Parse(allowCustomEncryptionNode.InnerText);
                    }
                    catch(Exception)
                    {                        
                        string allowNonLocalDrivesBackupSetting = _settingsObj.GetValue("AppConfig:AllowCustomEncryption", SettingsType.AppConfig) as string;
                        _settingsObj._OnlineSettings.AllowCustomEncryption = string.IsNullOrEmpty(allowNonLocalDrivesBackupSetting) || allowNonLocalDrivesBackupSetting == "1";
                    }

                    // Plan/Type is read inside the User section, and int.Parse has no local try
                    // here. A non-numeric type jumps to the outer catch, so trial, registration
                    // end date, policy and UserID are not updated in that case.
                    XmlNode planTypeNode = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Plan/Type");
                    if (planTypeNode != null)
                    {
                        int planType = int.Parse(planTypeNode.InnerText);
                        _settingsObj._OnlineSettings.planType = (OnlineSettings.PlanType)planType;
                    }

                    XmlNode trialNode = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Plan/SubFreq");
                    // Only an explicit SubFreq of "0" marks a trial. A missing node or any other
                    // value clears the flag.
                    if (trialNode != null && trialNode.InnerText == "0")
                        _settingsObj._OnlineSettings.IsTrial = true;
                    else
                        _settingsObj._OnlineSettings.IsTrial = false;

                    // The variable is reused for Account/RegEndDate, which is read as a Windows
                    // file time (FromFileTimeUtc). DateTime.MaxValue is stored when the node is
                    // missing or its value cannot be converted.
                    trialNode = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Account/RegEndDate");
                    try
                    {
                        _settingsObj._OnlineSettings.registrationEndDate = trialNode != null ? DateTime.FromFileTimeUtc(System.Convert.ToInt64(trialNode.InnerText)) : DateTime.MaxValue;
                    }
                    catch (Exception)
                    {
                        _settingsObj._OnlineSettings.registrationEndDate = DateTime.MaxValue;
                    }

                    // Loads the locally saved machine info to learn whether this machine currently
                    // has a backup policy. The server's PolicyID is compared against that.
                    MachineInfo oMachineInfo = new MachineInfo();
                    oMachineInfo.bloadMachineInfoFromDisk();                    

                    System.Xml.XmlNode PolicyIDNode = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/User/PolicyID");
                    // A PolicyID of "0" removes the policy only if the machine has one locally.
                    // bIsAssignToPolicy is true for a machine with a local policy that is not
                    // being removed, including when PolicyID is missing.
                    if (PolicyIDNode != null && PolicyIDNode.InnerText == "0")
                    {
                        if (oMachineInfo.bIsHasPolicy)
                        {
                            bIsRemoveFromPolicy = true;
                        }
                    }
                    bIsAssignToPolicy = oMachineInfo.bIsHasPolicy && !bIsRemoveFromPolicy;

                    System.Xml.XmlNode userID = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/User/UserID");
                    // A bad UserID is swallowed by the outer catch below, and the old UserID
                    // stays.
                    if (userID != null)
                        _settingsObj._OnlineSettings.UserID = Convert.ToUInt64(userID.InnerText);
                }
                catch
                {
                }
            }

            // Account section. Account/UsedSpace has no inner try, so if it is missing or
            // non-numeric, the catch at the end sets UsedSpaceAccount to 0 and skips every account
            // field parsed after it. The ServerPageName block still runs.
            if (xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Account") != null)
            {
                try
                {
                    _settingsObj._OnlineSettings.UsedSpaceAccount = ulong.Parse(xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Account/UsedSpace").InnerText);
                    try
                    {
                        _settingsObj._OnlineSettings.UsedColdStorageAccount = ulong.Parse(xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Account/ColdUsedSpace").InnerText);
                    }
                    catch (Exception)
                    {
                        _settingsObj._OnlineSettings.UsedColdStorageAccount = 0;
                    }
                    XmlNode IsADFSAccountNode = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Account/IsADFSAccount");
                    try
                    {
                        _settingsObj._OnlineSettings.IsADFSAccount = bool.Parse(IsADFSAccountNode.InnerText);
                    }
                    catch (Exception)
                    {
                        _settingsObj._OnlineSettings.IsADFSAccount = false;
                    }

                    try
                    {
                        // The same AccountFlags value is parsed twice. Here it goes into
                        // AccountManager.AccountFlags to derive HideUpgradeButton; further down it
                        // is stored whole as OnlineSettings.AccountFlagsEnum.
                        AccountManager.AccountFlags flags = (AccountManager.AccountFlags)Convert.ToInt64(xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Account/AccountFlags").InnerText);
                        _settingsObj._OnlineSettings.HideUpgradeButton = (flags & AccountManager.AccountFlags.ACC_FLAG_HIDE_UPGRADE_BUTON) != 0;
                    }catch(Exception)
                    {
                        _settingsObj._OnlineSettings.HideUpgradeButton = false;
                    }

                    // OCR is read only for Intelligent Archive accounts. For every other account
                    // it is forced off, whatever the XML says.
                    if (_settingsObj._OnlineSettings.IsIntelligentArchive)
                    {
                        try
                        {
                            XmlNode otherProds = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Account/OCR");
                            _settingsObj._OnlineSettings.IsOCREnabled = otherProds.InnerText == "1" ? true : false;
                        }
                        catch (Exception)
                        {
                            _settingsObj._OnlineSettings.IsOCREnabled = false;
                        }
                        
                    }
                    else
                    {
                        _settingsObj._OnlineSettings.IsOCREnabled = false;
                    }

                    try
                    {
                        XmlNode otherProds = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Account/SQL");
                        // Only the exact text "1" enables SQL. A missing node throws in the try
                        // and also ends as disabled.
                        _settingsObj._OnlineSettings.IsMSSQLEnabled = otherProds.InnerText == "1" ? true : false;
                    }
                    catch (Exception)
                    {
                        _settingsObj._OnlineSettings.IsMSSQLEnabled = false;
                    }

                    try
                    {
                        var notice = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Account/AccountDeletionNotification");
                        // The comparison is exact and case-sensitive, so only "True" raises the
                        // deletion warning. A missing node throws and is ignored silently.
                        if(notice.InnerText == "True")
                        {
                                ErrorHandler(DalvoniaErrorCodes.DALVONIA_5101_ACC_ABOUT_TO_DELETE, false);
                        }
                    }
                    catch (Exception)
                    {
                    }

                    try
                    {
                        // Also a case-sensitive string comparison with "True". The bool.Parse
                        // reads elsewhere also accept "true".
                        _settingsObj._OnlineSettings.IsCappingEnabled = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Account/EnableForceCap").InnerText == "True";
                    } 
                    catch (Exception)
                    {
                        _settingsObj._OnlineSettings.IsCappingEnabled = false;
                    }

                    try
                    {
                        _settingsObj._OnlineSettings.AccountFlags = (OnlineSettings.AccountFlagsEnum)Convert.ToInt64(xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Account/AccountFlags").InnerText);
                    }
                    catch (Exception)
                    {
                        _settingsObj._OnlineSettings.AccountFlags = (OnlineSettings.AccountFlagsEnum)0;
                    }
                }
                catch
                {
                    _settingsObj._OnlineSettings.UsedSpaceAccount = 0;
                }
                try
                {
                    // The scheme is stripped from both URLs before a case-insensitive compare, so
                    // moving from http to https on the same host and path is not treated as a
                    // change. On a real change the full new value, scheme included, is stored and
                    // the backup restarts.
                    string sServerPageName = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Account/ServerPageName").InnerText;
                    if (!string.IsNullOrEmpty(sServerPageName))
                    {
                        string onlineURI = _settingsObj._Configurations.OnlineServiceURL.Replace("http://", "");
                        onlineURI = onlineURI.Replace("https://", "");
                        string newModifiedURL = sServerPageName.Replace("https://", "");
                        newModifiedURL = newModifiedURL.Replace("http://", "");
                        CoreStaticMembers.ologger.LogToFile("Current URI: " + onlineURI);
                        CoreStaticMembers.ologger.LogToFile("New URI: " + newModifiedURL);
                        
                        if (String.Compare(newModifiedURL, onlineURI, true) != 0)
                        {
                            CoreStaticMembers.ologger.LogToFile("Endpoint URI changed, restarting backup. New URI: " + sServerPageName);
                            _settingsObj._Configurations.OnlineServiceURL = sServerPageName;
                            bShouldRestartBackup = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    CoreStaticMembers.ologger.LogException("Exception while reading server page name from userinfo");
                    CoreStaticMembers.ologger.LogException("Exception: ", ex);
                    // After a failure, the AppConfig ServerPageName is used only if no service URL
                    // is set yet. An existing URL is kept.
                    if (string.IsNullOrEmpty(_settingsObj._Configurations.OnlineServiceURL))
                    {
                        _settingsObj._Configurations.OnlineServiceURL = _settingsObj.GetValue("AppConfig:ServerPageName", SettingsType.AppConfig) as string;
                    }
                }


                ///// update exceptions dynamically if needed//////
                try
                {
                    // All five lists are read before any comparison. If any node is missing, the
                    // throw happens before anything is updated, so the lists change all together
                    // or not at all.
                    string nonCompArchivesExts = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Account/UnCompressionExt/CompressedArchives").InnerText;
                    string nonCompDocumentsExts = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Account/UnCompressionExt/Documents").InnerText;
                    string nonCompAudioExts = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Account/UnCompressionExt/Audio").InnerText;
                    string nonCompImagesExts = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Account/UnCompressionExt/Images").InnerText;
                    string nonCompVideoExts = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Account/UnCompressionExt/Video").InnerText;

                    // Each list is compared without regard to case. A difference stores the new
                    // list and requests a backup restart. Several changed lists still mean a
                    // single restart.
                    if (String.Compare(nonCompArchivesExts, _settingsObj._Configurations.NonCompArchives, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase) != 0)
                    {
                        CoreStaticMembers.ologger.LogToFile("archives extensions changed. Restarting backup");
                        _settingsObj._Configurations.NonCompArchives = nonCompArchivesExts;
                        bShouldRestartBackup = true;
                    }
                    if (String.Compare(nonCompDocumentsExts, _settingsObj._Configurations.NonCompDocuments, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase) != 0)
                    {
                        CoreStaticMembers.ologger.LogToFile("documents extensions changed. Restarting backup");
                        _settingsObj._Configurations.NonCompDocuments = nonCompDocumentsExts;
                        bShouldRestartBackup = true;
                    }
                    if (String.Compare(nonCompAudioExts, _settingsObj._Configurations.NonCompAudio, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase) != 0)
                    {
                        CoreStaticMembers.ologger.LogToFile("audio extensions changed. Restarting backup");
                        _settingsObj._Configurations.NonCompAudio = nonCompAudioExts;
                        bShouldRestartBackup = true;
                    }
                    if (String.Compare(nonCompImagesExts, _settingsObj._Configurations.NonCompImages, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase) != 0)
                    {
                        CoreStaticMembers.ologger.LogToFile("images extensions changed. Restarting backup");
                        _settingsObj._Configurations.NonCompImages = nonCompImagesExts;
                        bShouldRestartBackup = true;
                    }
                    if (String.Compare(nonCompVideoExts, _settingsObj._Configurations.NonCompVideo, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase) != 0)
                    {
                        CoreStaticMembers.ologger.LogToFile("video extensions changed. Restarting backup");
                        _settingsObj._Configurations.NonCompVideo = nonCompVideoExts;
                        bShouldRestartBackup = true;
                    }
                }
                catch (Exception)
                { }



                ///// update exceptions dynamically if needed//////
                try
                {
                    string newRenameExclude = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Account/RenameExclude").InnerText;
                    // The backup restarts only if GenerateAutoExcludeRenameXML returns true. The
                    // new rule is stored either way, so a later update carrying the same rule will
                    // not call the generator again.
                    if (String.Compare(_settingsObj._Configurations.RenameExclude, newRenameExclude, true) != 0)
                    {
                        CoreStaticMembers.ologger.LogToFile("rename rule changed. Restarting backup");
                        Policy generator = new Policy();
                        if (generator.GenerateAutoExcludeRenameXML(newRenameExclude))
                        {
                            bShouldRestartBackup = true;
                        }
                        _settingsObj._Configurations.RenameExclude = newRenameExclude;
                    }
                }
                catch (Exception)
                { }
            }

            // Plan section. It rebuilds the account-level hot and cold totals and sets the free
            // and premium state.
            if (xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Plan") != null)
            {
                try
                {
                    ulong oldTotalSpaceAccounts = _settingsObj._OnlineSettings.TotalSpaceAccount;
                    try
                    {
                        string planTotalSpace = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Plan/Capacity").InnerText;
                        // At plan level "-1" means unlimited and maps to ulong.MaxValue. At user
                        // and machine level "-1" maps to 0. A missing or bad value gives 0.
                        _settingsObj._OnlineSettings.TotalSpaceAccount = planTotalSpace == "-1" ? ulong.MaxValue : ulong.Parse(planTotalSpace);
                    }
                    catch (Exception)
                    {
                        _settingsObj._OnlineSettings.TotalSpaceAccount = 0;
                    }

                    try
                    {
                        string maximumFileSize = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Plan/MaximumFileSize").InnerText;
                        _settingsObj._OnlineSettings.MaximumFileSize = maximumFileSize == "-1" ? ulong.MaxValue : ulong.Parse(maximumFileSize);
                    }
                    catch (Exception)
                    {
                        _settingsObj._OnlineSettings.MaximumFileSize = 0;
                    }

                    try
                    {
                        // Any non-zero Mobiles count enables mobiles. A missing or non-numeric
                        // value disables them.
                        if (ulong.Parse(xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Plan/Mobiles").InnerText) == 0)
                        {
                            _settingsObj._OnlineSettings.Mobiles = false;
                        }
                        else
                        {
                            _settingsObj._OnlineSettings.Mobiles = true;
                        }
                    }
                    catch (Exception)
                    {
                        _settingsObj._OnlineSettings.Mobiles = false;
                    }

                    try
                    {
                        string hotBonus = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Account/HotBonusSpace").InnerText;
                        // The bonus is added unless the plan is unlimited. Example: Capacity "100"
                        // and HotBonusSpace "20" give 120, while Capacity "-1" stays at MaxValue.
                        // A missing bonus node leaves the total unchanged.
                        _settingsObj._OnlineSettings.TotalSpaceAccount += _settingsObj._OnlineSettings.TotalSpaceAccount == ulong.MaxValue ? 0 : ulong.Parse(hotBonus);
                    }
                    catch (Exception)
                    { }

                    // The check runs after the bonus is added. A plan capacity of 0 with a
                    // non-zero bonus is therefore not treated as hot storage removed, while a drop
                    // from any value to 0 is.
                    if (oldTotalSpaceAccounts != _settingsObj._OnlineSettings.TotalSpaceAccount && _settingsObj._OnlineSettings.TotalSpaceAccount == 0)
                    {
                        CoreStaticMembers.ologger.LogToFile("Hot storage removed from plan. Restarting backup");
                        bShouldRestartBackup = true;
                        bHotRemove = true;                                                
                    }

                    try
                    {
                        System.Xml.XmlNode userColdSpaceNode = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Plan/ColdCapacity");
                        if (userColdSpaceNode != null)
                        {
                            ulong oldtotalSpaceAccounts = _settingsObj._OnlineSettings.TotalColdStorageAccount;
                            // A missing ColdCapacity node counts as 0, as with the hot capacity.
                            _settingsObj._OnlineSettings.TotalColdStorageAccount = userColdSpaceNode.InnerText == "-1" ? ulong.MaxValue : ulong.Parse(userColdSpaceNode.InnerText);

                            // Unlike the hot check, this runs before ColdBonusSpace is added.
                            // Example: ColdCapacity "0" with ColdBonusSpace "50" requests a
                            // restart here, even though the total ends as 50.
                            if (oldtotalSpaceAccounts != _settingsObj._OnlineSettings.TotalColdStorageAccount && _settingsObj._OnlineSettings.TotalColdStorageAccount == 0)
                            {
                                CoreStaticMembers.ologger.LogToFile("Cold storage removed from plan. Restarting backup");
                                bShouldRestartBackup = true;
                                bHotRemove = true;                                
                            }
                        }
                        else
                        {
                            // A missing ColdCapacity node sets the account cold total to 0 without
                            // requesting a restart.
                            _settingsObj._OnlineSettings.TotalColdStorageAccount = 0;
                        }
                    }
                    catch (Exception)
                    { }

                    try
                    {
                        string coldBonus = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Account/ColdBonusSpace").InnerText;
                        _settingsObj._OnlineSettings.TotalColdStorageAccount += _settingsObj._OnlineSettings.TotalColdStorageAccount == ulong.MaxValue ? 0 : ulong.Parse(coldBonus);
                    }
                    catch (Exception)
                    { }

                    try
                    {
                        System.Xml.XmlNode planTypeNode = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Plan/Type");
                        if (planTypeNode != null)
                        {
                            int planType = int.Parse(planTypeNode.InnerText);
                            bool oldIsPremiumType = _settingsObj._OnlineSettings.IsPremiumAccount;
                            // TotalSpaceAccount is unsigned, so "<= 0" only matches 0. A free
                            // account is plan type 0 with no hot storage, and only free accounts
                            // can be premium; every other case clears both flags.
                            if (planType == 0 && _settingsObj._OnlineSettings.TotalSpaceAccount <= 0)
                            {
                                _settingsObj._OnlineSettings.IsFreeAccount = true;
                                System.Xml.XmlNode IsPreminumTypeNode = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Plan/IsPremium");
                                if (IsPreminumTypeNode != null)
                                {
                                    // An empty IsPremium counts as 0. Any positive number marks
                                    // the account as premium.
                                    int IsPremiumType = string.IsNullOrEmpty(IsPreminumTypeNode.InnerText) ? 0 : int.Parse(IsPreminumTypeNode.InnerText);
                                    _settingsObj._OnlineSettings.IsPremiumAccount = IsPremiumType > 0;
                                }
                                else
                                {
                                    _settingsObj._OnlineSettings.IsPremiumAccount = false;
                                }
                            }
                            else
                            {
                                _settingsObj._OnlineSettings.IsFreeAccount = false;
                                _settingsObj._OnlineSettings.IsPremiumAccount = false;
                            }

                            // These activation states count as setup. The forced interval below is
                            // not applied while the machine is in them.
                            bool InSetUpState = (_settingsObj._State == ActivationState.InSetUp ||
                                _settingsObj._State == ActivationState.Online_Reset_Needed ||
                                _settingsObj._State == ActivationState.patchStateFirst) ? true : false;
                            if (_settingsObj._OnlineSettings.IsFreeAccount && !_settingsObj._OnlineSettings.IsPremiumAccount && !InSetUpState)
                            {
                                // Free, non-premium accounts outside setup get a backup interval
                                // of 720, replacing whatever interval was configured.
                                _settingsObj._Configurations.BackupInterval = 720;
                            }
                        }
                    }
                    catch (Exception)
                    { }

                }
                catch
                {
                }
            }

            // SelectSingleNode returns only the first Machine element, so only that machine's
            // values are used. UsedSpace and ColdUsedSpace share one try, so a bad UsedSpace also
            // skips ColdUsedSpace.
            if (xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Machines/Machine") != null)
            {
                try
                {
                    string usedSpace = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Machines/Machine/UsedSpace").InnerText;
                    _settingsObj._OnlineSettings.UsedSpaceMachine = Convert.ToUInt64(usedSpace);
                    _settingsObj._OnlineSettings.UsedColdStorageMachine = Convert.ToUInt64(xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Machines/Machine/ColdUsedSpace").InnerText);
                }
                catch
                {
                }

                try
                {
                    string capacitySize = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Machines/Machine/Capacity").InnerText;
                    // Same mapping as at user level: on IsIntelli "0" becomes the sentinel 1, and
                    // "-1" becomes 0. A bad Capacity skips ColdCapacity as well, because both are
                    // in one try.
                    if (_settingsObj.IsIntelli())
                    {
                        if (capacitySize == "0")
                        {
                            _settingsObj._OnlineSettings.TotalSpaceMachine = 1;
                        }
                        else
                        {
                            _settingsObj._OnlineSettings.TotalSpaceMachine = capacitySize == "-1" ? 0 : ulong.Parse(capacitySize);
                        }
                    }
                    else
                    {
                        _settingsObj._OnlineSettings.TotalSpaceMachine = capacitySize == "-1" ? 0 : ulong.Parse(capacitySize);
                    }

                    string capacitySizeCold = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Machines/Machine/ColdCapacity").InnerText;
                    if (_settingsObj.IsIntelli())
                    {
                        if (capacitySizeCold == "0")
                        {
                            _settingsObj._OnlineSettings.TotalColdStorageMachine = 1;
                        }
                        else
                        {
                            _settingsObj._OnlineSettings.TotalColdStorageMachine = capacitySizeCold == "-1" ? 0 : ulong.Parse(capacitySizeCold);
                        }
                    }
                    else
                    {
                        _settingsObj._OnlineSettings.TotalColdStorageMachine = capacitySizeCold == "-1" ? 0 : ulong.Parse(capacitySizeCold);
                    }
                }
                catch
                {
                }

                try
                {
                    MachineInfo.FlagsNumbers flags = (MachineInfo.FlagsNumbers)Convert.ToInt32(xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Machines/Machine/Flags").InnerText);
                    
                    MachineInfo local = new MachineInfo();
                    local.bloadMachineInfoFromDisk();
                    // The SQL license counts as revoked when the local machine info says SQL is
                    // activated but the server flags lack MACHINE_FLAG_SQL. Local SQL backup state
                    // is then removed.
                    if (local.IsSqlActivated && ((flags & MachineInfo.FlagsNumbers.MACHINE_FLAG_SQL) != MachineInfo.FlagsNumbers.MACHINE_FLAG_SQL)) // sql license removed 
                    {
                        // Any running SQL backup is aborted first, before its cache and job files
                        // are emptied or deleted.
                        if (oBackupManager != null)
                            oBackupManager.vAbortSQLbackup(false, true);

                        // remove all pending sql backup jobs
                        try
                        {
                            // Each cleanup stage has its own try. A failed file deletion is logged
                            // and does not stop the removal of the scheduled tasks or the flag
                            // reset.
                            PathHelper.EmptyDirectory(Settings.GetInstance()._DalvoniaPaths.SQLBackupCacheDirectory);
                            PathHelper.EmptyDirectory(Settings.GetInstance()._DalvoniaPaths.SQLJobSettingsPath);
                            ZetaLongPaths.ZlpIOHelper.DeleteFile(Settings.GetInstance()._DalvoniaPaths.SQLServerAuthenticationXmlPath);
                            ZetaLongPaths.ZlpIOHelper.DeleteFile(Settings.GetInstance()._DalvoniaPaths.SQLBackupDBPath);
                            ZetaLongPaths.ZlpIOHelper.DeleteFile(Settings.GetInstance()._DalvoniaPaths.PendingSQLBackupDBPath);
                        }
                        catch(Exception ex)
                        {
                            CoreStaticMembers.ologger.LogException("Failed deleting SQLJob folder: ", ex);
                        }

                        // remove all sql jobs from task scheduler
                        try
                        {
                            SQLTaskScheduler.RemoveAllSQLJobs();
                        }
                        catch(Exception ex)
                        {
                            CoreStaticMembers.ologger.LogException("Failed removing old SQL Server tasks from scheduler", ex);
                        }

                        // The machine info is reloaded before the change and is saved only if the
                        // load succeeds. This keeps IsSqlActivated = false from being written over
                        // a record that could not be read.
                        MachineInfo newMachineInfo = new MachineInfo();
                        if(newMachineInfo.bloadMachineInfoFromDisk())
                        {
                            newMachineInfo.IsSqlActivated = false;
                            newMachineInfo.vSaveMachineInfo();
                        }                        
                    }
                }
                catch
                {
                }
            }

            if (xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Reseller") != null)
            {
                try
                {
                    var upgradeLink = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Reseller/Upgrade").InnerText;
                    // An empty Upgrade value keeps the current brand upgrade link. It does not
                    // clear it.
                    if (!string.IsNullOrEmpty(upgradeLink))
                    {
                        _settingsObj._Configurations.BrandUpgradeLink = upgradeLink;
                    }
                }
                catch
                {
                }
            }            
         
            // The value 1 is the "capacity 0" sentinel set above at user or machine level. The
            // user or machine value may also be left over from an earlier update if the node was
            // missing now. Local cold data is removed only if the account had cold storage before
            // this update, but the account cold total is zeroed in both cases.
            if (_settingsObj._OnlineSettings.TotalColdStorageUser == 1 ||  _settingsObj._OnlineSettings.TotalColdStorageMachine == 1)
            {
                if(oldColdBalance != 0)
                {
                    CoreStaticMembers.ologger.LogToFile("Cold storage removed from plan #2. Restarting backup");
                    new Policy().RemoveColdStorageData();
                    bHotRemove = true;
                    bShouldRestartBackup = true;
                }
                _settingsObj._OnlineSettings.TotalColdStorageAccount = 0;
            }
            // Same rule for hot storage. Example: TotalSpaceMachine = 1 and oldHotBalance = 500
            // remove the hot data and restart; oldHotBalance = 0 only zeroes TotalSpaceAccount.
            if( _settingsObj._OnlineSettings.TotalSpaceMachine == 1 ||  _settingsObj._OnlineSettings.TotalSpaceUser == 1)
            {
                if (oldHotBalance != 0)
                {
                    CoreStaticMembers.ologger.LogToFile("Hot storage removed from plan #2. Restarting backup");
                    new Policy().RemoveHotStorageData();
                    bHotRemove = true;
                    bShouldRestartBackup = true;
                }
                _settingsObj._OnlineSettings.TotalSpaceAccount = 0;
            }
            // Derives the storage type from the final account totals: both non-zero gives
            // Data_And_Cold, hot only gives Data, cold only gives Cold. If both are 0 the
            // StorageType is left unchanged.
            if(_settingsObj._OnlineSettings.TotalSpaceAccount > 0 && _settingsObj._OnlineSettings.TotalColdStorageAccount > 0)
            {
                _settingsObj._Configurations.StorageType = (int)StorageNumbers.Data_And_Cold;
            }
            else if (_settingsObj._OnlineSettings.TotalSpaceAccount > 0 && _settingsObj._OnlineSettings.TotalColdStorageAccount <= 0)
            {
                _settingsObj._Configurations.StorageType = (int)StorageNumbers.Data;
            }
            else if (_settingsObj._OnlineSettings.TotalSpaceAccount <= 0 && _settingsObj._OnlineSettings.TotalColdStorageAccount > 0)
            {
                _settingsObj._Configurations.StorageType = (int)StorageNumbers.Cold;
            }

            // With no hot and no cold storage the user is marked search-only. This method only
            // ever sets the flag, never clears it.
            if (_settingsObj._OnlineSettings.TotalSpaceAccount == 0 && _settingsObj._OnlineSettings.TotalColdStorageAccount == 0)
            {
                _settingsObj._OnlineSettings.IsSearchOnlyUser = true;
            }

            // The dictionary is cleared and rebuilt while locked, so other code locking ForcedCaps
            // never sees a half-built map. It is cleared even when the reply has no ForceCaps
            // node, which removes all caps.
            lock (_settingsObj._OnlineSettings.ForcedCaps)
            {
                try
                {
                    _settingsObj._OnlineSettings.ForcedCaps.Clear();
                    if (xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Account/ForceCaps") != null)
                    {
                        // The entries are read as CAP1, CAP2, … until the first missing index, so
                        // a gap in numbering ends the list. Each entry is "maxSize|allocatedSize".
                        // Example: "1000|200" stores ForcedCaps[1000] = 200. A repeated maxSize
                        // overwrites the earlier entry, and a malformed entry is skipped without
                        // ending the loop.
                        for (int index = 1; ; index++)
                        {
                            XmlNode forceCap = xNewUserInfo.SelectSingleNode(string.Format("OnlineApi/Response/Message/root/Account/ForceCaps/CAP{0}", index));
                            if (forceCap != null)
                            {
                                try
                                {
                                    if (!string.IsNullOrEmpty(forceCap.InnerText))
                                    {
                                        string[] capSettings = forceCap.InnerText.Split(new[] { '|' });
                                        ulong maxSize = Convert.ToUInt64(capSettings[0]);
                                        ulong allocatedSize = Convert.ToUInt64(capSettings[1]);
                                        _settingsObj._OnlineSettings.ForcedCaps[maxSize] = allocatedSize;
                                    }
                                }
                                catch (Exception)
                                { }
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
                catch(Exception)
                {
                    
                }

            }

            // storage device handling
            if (_settingsObj.IsPolar())
            {
                try
                {
                    if(xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Machines/Machine/StorageDevices") != null)
                    {
                        XmlNodeList storageDevices = xNewUserInfo.SelectNodes("OnlineApi/Response/Message/root/Machines/Machine/StorageDevices/StorageDevice");
                        // Devices are added or overwritten by serial number, never removed here. A
                        // device without SerialNumber or VolumeInfo throws and ends the loop,
                        // skipping the devices after it.
                        foreach (XmlNode storageDevice in storageDevices)
                        {
                            XmlNode serialnumber = storageDevice.SelectSingleNode("SerialNumber");
                            XmlNode volumeInfo = storageDevice.SelectSingleNode("VolumeInfo");
                            _settingsObj._OnlineSettings.PolarAllowedDrives[serialnumber.InnerText] = volumeInfo.InnerText;
                        }
                    }
                }
                catch(Exception)
                { }

                try
                {
                    
                    // A missing or non-numeric slot count gives 0 available slots.
                    _settingsObj._OnlineSettings.PolarAvailableDisksSlots = int.Parse(xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Account/NumberOfAllowedStorageDevices").InnerText);
                }
                catch(Exception)
                {
                    _settingsObj._OnlineSettings.PolarAvailableDisksSlots = 0;
                }

                try
                {
                    _settingsObj._OnlineSettings.IsStorageDevicesLimited = bool.Parse(xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Plan/IsStorageDevicesLimited").InnerText);
                }
                catch(Exception)
                {
                    _settingsObj._OnlineSettings.IsStorageDevicesLimited = false;
                }

                try
                {
                    _settingsObj._OnlineSettings.PolarStorageDevicesPurchaseURL = xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Account/UpgradeLink").InnerText;
                }
                catch (Exception)
                {
                    _settingsObj._OnlineSettings.PolarStorageDevicesPurchaseURL = "";
                }

                bool hasStorageDevices;
                try
                {
                    // A missing or bad flag counts as "has devices". Local drives are registered
                    // only when the server explicitly says the account has none.
                    hasStorageDevices = bool.Parse(xNewUserInfo.SelectSingleNode("OnlineApi/Response/Message/root/Account/HasStorageDevices").InnerText);
                }
                catch (Exception)
                {
                    hasStorageDevices = true;
                }
                if (!hasStorageDevices)
                {
                    // Starts enumeration only if it is neither done nor already running, so a
                    // second enumeration is not started.
                    if (!LocalDrivesEnumHandler.IsListLoaded && !LocalDrivesEnumHandler.IsEnumerating)
                        LocalDrivesEnumHandler.LoadLocalDrivesList(enumerateForPolarHardware: true);

                    // Blocks the calling thread, polling once per second, until enumeration
                    // finishes, so the device list below is complete.
                    while(LocalDrivesEnumHandler.IsEnumerating)
                    {
                        System.Threading.Thread.Sleep(1000);
                    }

                    Dictionary<string, string> newAllowedDevices = new Dictionary<string, string>();
                    lock (LocalDrivesEnumHandler.LocalDevicesListWithIDs)
                    { 
                        foreach (DiskDrive drive in LocalDrivesEnumHandler.LocalDevicesListWithIDs)
                        {
                            // Drives without a serial number or PNP device ID are skipped. Both
                            // values are Base64-encoded from ASCII, and the encoded serial is the
                            // key. It is checked against the server's allowed list and against
                            // drives already collected in this pass, so each serial is sent once.
                            if (!string.IsNullOrEmpty(drive.SerialNumber) && !string.IsNullOrEmpty(drive.PNPDeviceID))
                            {
                                string serialNumberEncoded = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(drive.SerialNumber));
                                string pnpDeviceIDEncoded = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(drive.PNPDeviceID));
                                if (!newAllowedDevices.ContainsKey(serialNumberEncoded) && !_settingsObj._OnlineSettings.PolarAllowedDrives.ContainsKey(serialNumberEncoded))
                                {
                                    newAllowedDevices[serialNumberEncoded] = pnpDeviceIDEncoded;
                                }
                            }
                        }
                    }
                    
                    // The registration request is sent only when at least one new drive was found.
                    // It uses the machine info freshly loaded from disk.
                    if (newAllowedDevices.Count > 0)
                    {
                        MachineInfo mi = new MachineInfo();
                        mi.bloadMachineInfoFromDisk();

                        OnlineHandlerBase handler = (OnlineHandlerBase)new RegisterStorageDevice
                        {
                            isForActivate = true,
                            NewDevices = newAllowedDevices
                        };
                        handler.vSendOnlineHandlerRequest(mi);
                    }

                }
            }

            // Config and user info are saved before the policy reset, the UI update and the backup
            // restart, so those steps run after the new values are persisted.
            _settingsObj.SaveConfig();
            _settingsObj.SaveUserInfo();


            if (bIsRemoveFromPolicy)
            {
                // Policy removal clears the local policy flag on disk, resets the policy and
                // forces a backup restart. This is done after the save so the flag change is
                // written by itself.
                CoreStaticMembers.ologger.LogToFile("Backup Policy removed. Restarting backup");

                MachineInfo oMachineInfo = new MachineInfo();
                oMachineInfo.bloadMachineInfoFromDisk();
                oMachineInfo.bIsHasPolicy = false;
                oMachineInfo.vSaveMachineInfo();

                new Policy().ResetPolicy();
                bShouldRestartBackup = true;
            }

            ///// dynamic ui update
            if (_MainUI != null && _MainUI.Visible)
            {
                _MainUI.SetInfoUIState();
                
                // When set, throttling is turned off and saved, and the settings page is
                // refreshed.
                if (bSendOemActivate)
                {
                    _settingsObj._Configurations.ThrottleEnabled = false;
                    _settingsObj._Configurations.IsThrottleEnabledNow = false;
                    _settingsObj.SaveConfig();
                    _MainUI.UpdateSettingsPage();
                }
                // Policy or license removal switches the UI state. Assignment to a policy does so
                // only together with bEndPointUpdated.
                if (bIsRemoveFromPolicy || bLicenseRemoved)
                {
                    if (_MainUI != null)
                    {
                        _MainUI.SwitchUIState(true, false, false);
                    }
                }
                else if(bIsAssignToPolicy && bEndPointUpdated)
                {
                    if (_MainUI != null)
                    {
                        _MainUI.SwitchUIState(true, false, false);
                    }
                }
            }
            //// should restart backup
            if (oBackupManager != null && bShouldRestartBackup)
            {
                // The status is read before aborting, because aborting may change it. It decides
                // below whether an immediate backup is also triggered.
                BackupManagerStatus status = oBackupManager.GetBackupManagerStatus();

                //stop any scaning
                oBackupManager.vAbortbackup(bEndPointUpdated);
                oBackupManager.vAbortSQLbackup(bEndPointUpdated);
                // After hot or cold storage removal, the block-level file storage is verified
                // before the new backup starts.
                if (bHotRemove)
                    oBackupManager.VerifyBlockLevelFilesStorage();
                ScanType scanType = Settings.GetInstance().IsSystemBackup() ? ScanType.NewSystemBackup : ScanType.Normal;

                // Policy or license removal restarts in NonScan mode. Otherwise system-backup
                // machines get NewSystemBackup and all others Normal. The start is
                // fire-and-forget, so this method does not wait for it.
                oBackupManager.vStartBackup(bIsRemoveFromPolicy || bLicenseRemoved ? ScanType.NonScan : scanType, fireAndForget: true);
                oBackupManager.vStartSQLBackup();
                // If the manager was idle (NonScan) before the abort, a backup is also started
                // right away instead of waiting for the schedule.
                if(status== BackupManagerStatus.NonScan)
                {
                    oBackupManager.vStartBackupNow();
                }
            }            

            if (bIsRemoveFromPolicy)
            {
                // The policy-removed dialog runs on its own thread after the restart has been
                // started, so this handler does not wait for the user.
                Thread thrd = new Thread(new ThreadStart(ShowPolicyRemovedUI));
                thrd.Start();
            }
        }

    }
}
