/*
 * Reads a user-info XML reply from the online service and copies its storage quotas, usage, plan,
 * policy and feature flags into the shared `_settingsObj`. The User, Account, Plan and Machines
 * sections are each read only when their node is present. The method then applies the Intelli
 * "tier removed" markers and derives the storage type and the forced caps. It saves the settings,
 * and only after that acts on what changed: it resets a removed policy, refreshes the main window
 * if shown, and aborts and restarts `oBackupManager`. Local flags collect the changes so that all
 * side effects happen once, at the end, after both saves.
 */
using System;
using DalvoniaSharedLib;
using Platforms;
using System.Collections.Generic;
using System.Xml;
using Dalvonia.CommonTypes;
using System.Threading;
using Dalvonia.Forms;

namespace Dalvonia
{
    public partial class DalvoniaTaskBarIcon : TaskBarIconWithDelegates
    {
        /// <summary>
        /// Runs when the user-info request finishes and expects the reply XML under the "UserInfo"
        /// key of `param`. A missing key throws `KeyNotFoundException` and malformed XML throws
        /// `XmlException`. Neither is caught here, so nothing is updated or saved in those cases.
        /// </summary>
        static void userInfoObj__actionComplete(DalvoniaErrorCodes errorCode, Dictionary<string, string> param)
        {
            // Master trigger for the abort-and-restart of the backup at the end. It is set by a
            // policy change, a server address change, an extension or rename rule change, storage
            // removal or policy removal.
            bool bplanGotMiniumReached = false;
            // Declared alongside the other change flags, but nothing in this method reads or sets
            // it.
            bool bNeedRestartBackup = false;
            // Set when the hot or cold tier drops to zero. Together with `bNeedRemovePolicy`, it
            // starts `SwitchUIStateThread` when the main window is visible.
            bool bChanHotStorageRemovedFromPlan = false;
            bool bChanHotStoragePlanWasAdded = false;
            // True when the server reports PolicyID "0" while the machine info on disk still says
            // a policy is assigned.
            bool bNeedRemovePolicy = false;
            // Policy kept on this machine. It is combined with `badminstatusChanged` to refresh
            // the UI without a full switch.
            bool bHasPolicy = false;
            bool badminstatusChanged = false;
            // Passed to `vAbortbackup`; only a change of the non-local drives permission sets it.
            bool bStopBackup = false;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(param["UserInfo"].ToString());

            bool disableBackup = false;
            bool usedSpaceUpdated = false;

            #region oldVar

            // Snapshots taken before the Plan section overwrites the account totals. The "#2"
            // marker checks below use them to tell whether a tier existed before this reply.
            ulong oldHotStorageAccount = _settingsObj._OnlineSettings.TotalSpaceAccount;
            ulong oldColdStorageAccount = _settingsObj._OnlineSettings.TotalColdStorageAccount;
            #endregion

            #region API 2.1 XML

            // Each top-level section is optional. A reply that lacks one leaves the matching
            // settings as they were.
            if (xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/User") != null)
            {
                #region "Used Space User"
                try
                {
                    var UsedSpaceUser = xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/User/UsedSpace");
                    // A value that is not a non-negative integer fits for UInt64 makes `Parse`
                    // throw, and the catch stores 0. For example, "-5" becomes 0.
                    if (UsedSpaceUser != null)
                        _settingsObj._OnlineSettings.UsedSpaceUser = UInt64.Parse(UsedSpaceUser.InnerText);

                }
                catch (Exception)
                {
                    _settingsObj._OnlineSettings.UsedSpaceUser = 0;

                }

                #endregion


                #region "Total Space User"
                try
                {
                    var TotalSpaceUser = xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/User/Capacity");
                    if (TotalSpaceUser != null)
                    {
                        // In Intelli mode a capacity of "0" is stored as 1, not 0. The checks near
                        // the end treat 1 as "this tier was removed". "-1" maps to
                        // `UInt64.MaxValue` in both modes, so "0" gives 1 in Intelli mode and 0
                        // otherwise.
                        if (_settingsObj.IsIntelli())
                        {
                            if (TotalSpaceUser.InnerText == "0")
                                _settingsObj._OnlineSettings.TotalSpaceUser = 1;
                            else
                                _settingsObj._OnlineSettings.TotalSpaceUser = TotalSpaceUser.InnerText == "-1"
                                    ? UInt64.MaxValue
                                    : UInt64.Parse(TotalSpaceUser.InnerText);
                        }
                        else
                            _settingsObj._OnlineSettings.TotalSpaceUser = TotalSpaceUser.InnerText == "-1"
                                ? UInt64.MaxValue
                                : UInt64.Parse(TotalSpaceUser.InnerText);

                    }
                }
                catch (Exception)
                {
                    _settingsObj._OnlineSettings.TotalSpaceUser = 0;

                }

                #endregion

                #region "Used Space User Cold"
                try
                {
                    var UsedSpaceColdUser = xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/User/ColdUsedSpace");
                    if (UsedSpaceColdUser != null)
                        _settingsObj._OnlineSettings.UsedColdStorageUser = UInt64.Parse(UsedSpaceColdUser.InnerText);

                }
                catch (Exception)
                {
                    _settingsObj._OnlineSettings.UsedColdStorageUser = 0;

                }

                #endregion


                #region "Total Space User Cold"
                try
                {
                    var TotalSpaceColdUser = xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/User/ColdCapacity");
                    if (TotalSpaceColdUser != null)
                    {
                        // Same mapping as the hot user capacity: "0" becomes the marker 1 in
                        // Intelli mode, "-1" becomes MaxValue, and unparsable text falls to 0 in
                        // the catch.
                        if (_settingsObj.IsIntelli())
                        {
                            if (TotalSpaceColdUser.InnerText == "0")
                                _settingsObj._OnlineSettings.TotalColdStorageUser = 1;
                            else
                                _settingsObj._OnlineSettings.TotalColdStorageUser = TotalSpaceColdUser.InnerText == "-1"
                                    ? UInt64.MaxValue
                                    : UInt64.Parse(TotalSpaceColdUser.InnerText);
                        }
                        else
                            _settingsObj._OnlineSettings.TotalColdStorageUser = TotalSpaceColdUser.InnerText == "-1"
                                ? UInt64.MaxValue
                                : UInt64.Parse(TotalSpaceColdUser.InnerText);
                    }
                }
                catch (Exception)
                {
                    _settingsObj._OnlineSettings.TotalColdStorageUser = 0;

                }

                #endregion



                #region "Admin Status"

                // The previous value is kept so a flip can be detected. A parse failure forces
                // false, which also counts as a change if the flag was true before.
                bool old_adminflag = _settingsObj._OnlineSettings.IsAdmin;
                try
                {
                    var isAdminXml = xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/User/IsAdmin");
                    if (isAdminXml != null)
                    {
                        _settingsObj._OnlineSettings.IsAdmin = bool.Parse(isAdminXml.InnerText);
                    }
                }
                catch (Exception)
                {
                    _settingsObj._OnlineSettings.IsAdmin = false;
                }
                if (old_adminflag != _settingsObj._OnlineSettings.IsAdmin)
                {
                    badminstatusChanged = true;
                }
                #endregion

                #region "AllowFlashDrives"

                // When the node is missing, reading `InnerText` on null throws. The catch then
                // uses the local app setting, where only the exact string "1" allows non-local
                // drives.
                var AllowOutoarchiveXml = xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/User/AllowNonLocalDrives");
                bool AllowOutoarchive = false;
                try
                {
                    AllowOutoarchive = bool.Parse(AllowOutoarchiveXml.InnerText);
                }
                catch (Exception)
                {
                    string localAllowOutoarchive = (string)_settingsObj.GetValue("AppConfig:AllowNonLocalDrivesBackup");
                    AllowOutoarchive = !string.IsNullOrEmpty(localAllowOutoarchive) && localAllowOutoarchive == "1";
                }

                // A change in either direction logs, requests a restart and makes the abort use
                // `bStopBackup`. The new value is stored after the comparison so the next reply
                // compares against it.
                if (AllowOutoarchive != _settingsObj._OnlineSettings.AllowNonLocalDrivesBackup)
                {
                    Console.WriteLine("External backup policy changed. restart backup needed . {0} , {1}",AllowOutoarchive , _settingsObj._OnlineSettings.AllowNonLocalDrivesBackup);
                    CoreStaticMembers.ologger.LogToFile("External backup policy changed. Restarting backup");
                    bplanGotMiniumReached = true;
                    bStopBackup=true;
                    
                }
                _settingsObj._OnlineSettings.AllowNonLocalDrivesBackup = AllowOutoarchive;

                #endregion

                #region "AllowCustomEncryption"
                var AllowCustomEncXml = xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/User/AllowCustomEncryption");
                try
                {
                    // Unlike the drives permission, the local fallback here defaults to allowed.
                    // An empty or missing app setting gives true, and only a non-empty value other
                    // than "1" gives false.
                    _settingsObj._OnlineSettings.AllowCustomEncryption = bool.Parse(AllowCustomEncXml.InnerText);
                }
                catch (Exception)
                {
                    string localAllowCustomEncXml = (string)_settingsObj.GetValue("AppConfig:AllowCustomEncryption");
                    _settingsObj._OnlineSettings.AllowCustomEncryption = string.IsNullOrEmpty(localAllowCustomEncXml) || localAllowCustomEncXml == "1";
                }
                #endregion

                #region "Plan Type"
                var PlanTypeXml = xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/Plan/Type");
                if (PlanTypeXml != null)
                {
                    // Not inside a try, so a non-integer Plan/Type here propagates out of the
                    // method before anything is saved. Any integer is cast to `PlanType` without a
                    // range check.
                    int iPlanType = Int32.Parse(PlanTypeXml.InnerText);
                    _settingsObj._OnlineSettings.planType = (OnlineSettings.PlanType)iPlanType;
                }


                #endregion

                #region "Trial"

                var PlanTypFreqTypeXml = xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/Plan/SubFreq");
                if (PlanTypFreqTypeXml != null)
                {
                    // SubFreq "0" marks a trial; any other present value clears it. A missing node
                    // keeps the previous trial state.
                    if (PlanTypFreqTypeXml.InnerText == "0")
                        _settingsObj._OnlineSettings.IsTrial = true;
                    else
                        _settingsObj._OnlineSettings.IsTrial = false;
                }

                #endregion

                #region "CRE"
                var passEndDate = xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/Account/RegEndDate");
                try
                {
                    // RegEndDate is read as a Windows file time, a count of 100-nanosecond ticks
                    // since 1601 UTC. A missing node, non-numeric text or an out-of-range value
                    // all end as `DateTime.MaxValue`.
                    _settingsObj._OnlineSettings.registrationEndDate
                        = ((passEndDate != null)
                               ? DateTime.FromFileTimeUtc(Convert.ToInt64(passEndDate.InnerText))
                               : DateTime.MaxValue);
                }
                catch (Exception)
                {
                    _settingsObj._OnlineSettings.registrationEndDate = DateTime.MaxValue;
                }
                #endregion

                #region "PolicyIDs Removed"
                Console.WriteLine("Before GetMachineInfo");
                // Machine info is loaded from disk so the server's policy ID can be compared with
                // what this machine last stored.
                MachineInfo oMachineInfo = new MachineInfo();
                oMachineInfo.bloadMachineInfoFromDisk();

                var policyIdsXml = xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/User/PolicyID");
                // Removal is needed only when all three hold: the node exists, it is exactly "0",
                // and the machine still has a policy. A missing PolicyID never removes anything.
                if (policyIdsXml != null && policyIdsXml.InnerText == "0" && oMachineInfo.bIsHasPolicy)
                {
                    bNeedRemovePolicy = true;
                }
                {
                    bHasPolicy = oMachineInfo.bIsHasPolicy && !bNeedRemovePolicy;
                }
                #endregion

                #region "user id"
                var userIDXML = xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/User/UserID");
                if (userIDXML != null)
                {
                    // `Convert.ToUInt64` is not guarded, so a non-numeric UserID propagates out of
                    // the method like Plan/Type above.
                    _settingsObj._OnlineSettings.UserID = Convert.ToUInt64(userIDXML.InnerText);
                }
                #endregion
                usedSpaceUpdated = true;

            }
            // The outer try starts with Account/UsedSpace. If that node is missing or unparsable,
            // the catch sets account usage to 0. The inner reads of cold usage, the upgrade
            // button, OCR, SQL, capping and AccountFlags are then skipped and keep their previous
            // values.
            if (xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/Account") != null)
            {
                #region "Used Space Account"

                try
                {
                    _settingsObj._OnlineSettings.UsedSpaceAccount = UInt64.Parse(xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/Account/UsedSpace").InnerText);

                    #region "Cold Storage Used Space"
                    try
                    {
                        _settingsObj._OnlineSettings.UsedColdStorageAccount = UInt64.Parse(xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/Account/ColdUsedSpace").InnerText);

                    }
                    catch (Exception)
                    {
                        _settingsObj._OnlineSettings.UsedColdStorageAccount = 0;

                    }

                    #endregion
                    #region "HideUpgradeButton"

                    try
                    {
                        // Example: AccountFlags "12" gives 12 & 8 = 8, so the button is hidden.
                        // "4" gives 0, so it shows. Missing or non-numeric text shows it.
                        AccountManager.AccountFlags accountFlags = (AccountManager.AccountFlags)UInt64.Parse(xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/Account/AccountFlags").InnerText);
                        // 8 mean 1000
                        _settingsObj._OnlineSettings.HideUpgradeButton = ((int)accountFlags & 8) != 0;
                    }
                    catch (Exception)
                    {
                        _settingsObj._OnlineSettings.HideUpgradeButton = false;

                    }

                    #endregion

                    #region "OCR feature"

                    // OCR is honoured only for intelligent-archive accounts; every other account
                    // has it forced off.
                    if (_settingsObj._OnlineSettings.IsIntelligentArchive)
                    {
                        try
                        {
                            // OCR and SQL compare against "1". Capping below compares against the
                            // exact, case-sensitive "True", so "true" or "1" leave capping off.
                            _settingsObj._OnlineSettings.IsOCREnabled = xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/Account/OCR").InnerText == "1";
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

                    #endregion
                    #region "MSSQL feature"

                    try
                    {
                        _settingsObj._OnlineSettings.IsMSSQLEnabled = xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/Account/SQL").InnerText == "1";
                    }
                    catch (Exception)
                    {
                        _settingsObj._OnlineSettings.IsMSSQLEnabled = false;

                    }

                    #endregion

                    #region "Capping feature"

                    try
                    {
                        _settingsObj._OnlineSettings.IsCappingEnabled = xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/Account/EnableForceCap").InnerText == "True";
                    }
                    catch (Exception)
                    {
                        _settingsObj._OnlineSettings.IsCappingEnabled = false;

                    }

                    #endregion
                    #region "AccountFlags"

                    try
                    {
                        // The same AccountFlags text is also stored whole as the enum, using Int64
                        // here. A failure resets it to NONE rather than keeping the old flags.
                        _settingsObj._OnlineSettings.AccountFlags = (OnlineSettings.AccountFlagsEnum)(Convert.ToInt64(xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/Account/AccountFlags").InnerText));
                    }
                    catch (Exception)
                    {
                        _settingsObj._OnlineSettings.AccountFlags = OnlineSettings.AccountFlagsEnum.NONE;
                    }

                    #endregion

                    usedSpaceUpdated = true;
                }

                catch
                {
                    _settingsObj._OnlineSettings.UsedSpaceAccount = 0;

                }

                #endregion

                #region "Server Page"
                // A missing ServerPageName throws on null. The catch logs it and only falls back
                // to the app setting "AppConfig:ServerPageName" when no service URL is configured
                // yet.
                try
                {
                    string SUri = xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/Account/ServerPageName").InnerText;

                    if (!string.IsNullOrEmpty(SUri))
                    {
                        // The http and https prefixes are stripped from both sides before a
                        // case-insensitive comparison. A reply that differs only by scheme or
                        // letter case therefore neither replaces the URL nor restarts the backup.
                        string currUri = _settingsObj._Configurations.OnlineServiceURL.Replace("http://", "");
                        currUri = currUri.Replace("https://", "");

                        string reqUri = SUri.Replace("https://", "");
                        reqUri = reqUri.Replace("http://", "");

                        CoreStaticMembers.ologger.LogToFile("Current URI: " + currUri);
                        CoreStaticMembers.ologger.LogToFile("New URI: " + reqUri);
                        if (string.Compare(reqUri, currUri, true) != 0)
                        {
                            CoreStaticMembers.ologger.LogToFile("Endpoint URI changed, restarting backup. New URI: " + SUri);
                            _settingsObj._Configurations.OnlineServiceURL = SUri;
                            bplanGotMiniumReached = true;
                        }
                    }
                }
                catch (Exception exp)
                {
                    CoreStaticMembers.ologger.LogException("Exception while reading server page name from userinfo");
                    CoreStaticMembers.ologger.LogException("Exception: ", exp);
                    if (string.IsNullOrEmpty(_settingsObj._Configurations.OnlineServiceURL))
                    {
                        // if the online url is not set, pick it from the app settings
                        _settingsObj._Configurations.OnlineServiceURL = (string)_settingsObj.GetValue("AppConfig:ServerPageName");
                    }
                }
                #endregion

                #region "Storage"

                // All five extension lists are read before any comparison. If any node is missing,
                // the exception fires before the first update, so none of the lists change and no
                // restart is requested.
                try
                {
                    string ArchiveNode =
                        xmlDoc.SelectSingleNode(
                            "OnlineApi/Response/Message/root/Account/UnCompressionExt/CompressedArchives").InnerText;
                    string DocumentNode =
                        xmlDoc.SelectSingleNode(
                            "OnlineApi/Response/Message/root/Account/UnCompressionExt/Documents").InnerText;
                    string AudioNode =
                        xmlDoc.SelectSingleNode(
                            "OnlineApi/Response/Message/root/Account/UnCompressionExt/Audio").InnerText;
                    string ImageNode =
                        xmlDoc.SelectSingleNode(
                            "OnlineApi/Response/Message/root/Account/UnCompressionExt/Images").InnerText;
                    string VideoNode =
                        xmlDoc.SelectSingleNode(
                            "OnlineApi/Response/Message/root/Account/UnCompressionExt/Video").InnerText;
                    // Each list is compared case-insensitively with the invariant culture. Only a
                    // real content change replaces the stored list and requests a restart.
                    if (string.Compare(ArchiveNode, _settingsObj._Configurations.NonCompArchives, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.CompareOptions.IgnoreCase) != 0)
                    {
                        CoreStaticMembers.ologger.LogToFile("archives extensions changed. Restarting backup");
                        _settingsObj._Configurations.NonCompArchives = ArchiveNode;
                        bplanGotMiniumReached = true;
                    }
                    if (string.Compare(DocumentNode, _settingsObj._Configurations.NonCompDocuments, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.CompareOptions.IgnoreCase) != 0)
                    {
                        CoreStaticMembers.ologger.LogToFile("documents extensions changed. Restarting backup");
                        _settingsObj._Configurations.NonCompDocuments = DocumentNode;
                        bplanGotMiniumReached = true;
                    }
                    if (string.Compare(AudioNode, _settingsObj._Configurations.NonCompAudio, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.CompareOptions.IgnoreCase) != 0)
                    {
                        CoreStaticMembers.ologger.LogToFile("audio extensions changed. Restarting backup");
                        _settingsObj._Configurations.NonCompAudio = AudioNode;
                        bplanGotMiniumReached = true;
                    }
                    if (string.Compare(ImageNode, _settingsObj._Configurations.NonCompImages, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.CompareOptions.IgnoreCase) != 0)
                    {
                        CoreStaticMembers.ologger.LogToFile("images extensions changed. Restarting backup");
                        _settingsObj._Configurations.NonCompImages = ImageNode;
                        bplanGotMiniumReached = true;
                    }
                    if (string.Compare(VideoNode, _settingsObj._Configurations.NonCompVideo, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.CompareOptions.IgnoreCase) != 0)
                    {
                        CoreStaticMembers.ologger.LogToFile("video extensions changed. Restarting backup");
                        _settingsObj._Configurations.NonCompVideo = VideoNode;
                        bplanGotMiniumReached = true;
                    }

                }
                catch (Exception)
                {

                }


                try
                {
                    string RenameNode =
                        xmlDoc.SelectSingleNode(
                            "OnlineApi/Response/Message/root/Account/RenameExclude").InnerText;
                    // When the rename rule differs, it is always stored. On non-Mac platforms the
                    // auto-exclude XML is regenerated first, and a restart is requested only if
                    // that generation returns true. On Mac the rule is stored with no restart.
                    if (string.Compare(_settingsObj._Configurations.RenameExclude, RenameNode, true) != 0)
                    {
                        CoreStaticMembers.ologger.LogToFile("rename rule changed. Restarting backup");

                        //update auto-exclude rename rule

                        if (!Platform.IsMacRunning())
                        {
                            Policy oPolicy = new Policy();

                            if (oPolicy.GenerateAutoExcludeRenameXML(RenameNode))
                            {
                                bplanGotMiniumReached = true;
                            }
                        }
                        _settingsObj._Configurations.RenameExclude = RenameNode;

                    }
                }
                catch (Exception)
                {

                }
                #endregion
            }
            if (xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/Plan") != null)
            {
                try
                {

                    // Snapshot of the account hot total before this section rewrites it, used
                    // below to detect a drop to zero.
                    ulong oldTotalAc = _settingsObj._OnlineSettings.TotalSpaceAccount;

                    #region "Total Space Acoount"
                    try
                    {
                        string TSG = xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/Plan/Capacity").InnerText;
                        // "-1" maps to MaxValue; a missing node or unparsable text gives 0, which
                        // can then count as hot storage being removed.
                        _settingsObj._OnlineSettings.TotalSpaceAccount = TSG == "-1"
                            ? UInt64.MaxValue
                            : UInt64.Parse(TSG);
                    }
                    catch (Exception)
                    {

                        _settingsObj._OnlineSettings.TotalSpaceAccount = 0;
                    }

                    #endregion

                    #region "Max Size Account"
                    try
                    {
                        string strMaxFileSize = xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/Plan/MaximumFileSize").InnerText;

                        // Same convention for the maximum file size: "-1" is MaxValue, and a
                        // missing or invalid value is 0.
                        _settingsObj._OnlineSettings.MaximumFileSize = strMaxFileSize == "-1"
                            ? UInt64.MaxValue
                            : UInt64.Parse(strMaxFileSize);

                    }
                    catch (Exception)
                    {

                        _settingsObj._OnlineSettings.MaximumFileSize = 0;
                    }

                    #endregion

                    #region "Use Space Bonus"
                    try
                    {
                        string hotBonusStorage = xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/Account/HotBonusSpace").InnerText;
                        // The bonus is added on top of the plan capacity unless the capacity is
                        // MaxValue. For example, capacity 100 with bonus 20 gives 120. A missing
                        // bonus node is ignored and the total stays at the plan capacity.
                        _settingsObj._OnlineSettings.TotalSpaceAccount += _settingsObj._OnlineSettings.TotalSpaceAccount == UInt64.MaxValue ? 0 : UInt64.Parse(hotBonusStorage);

                    }
                    catch (Exception)
                    {

                    }

                    #endregion

                    #region "Current-Change Hot Stroage Plan Was Removed From Acocunt"


                    // Only a transition into zero counts. With old 500 and new 0 a restart
                    // follows, while old 0 and new 0 do nothing. Because the bonus is already
                    // added, capacity 0 with bonus 5 gives 5 and is not a removal.
                    if (oldTotalAc != _settingsObj._OnlineSettings.TotalSpaceAccount && _settingsObj._OnlineSettings.TotalSpaceAccount == 0)
                    {
                        CoreStaticMembers.ologger.LogToFile("Hot storage removed from plan. Restarting backup");
                        CoreStaticMembers.ologger.LogToFile("Hot storage removed from plan. Restarting backup");
                        bplanGotMiniumReached = true;
                        bChanHotStorageRemovedFromPlan = true;
                    }


                    #endregion
                    #region "Total Space Capacity"

                    try
                    {
                        var PlanColdXml = xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/Plan/ColdCapacity");

                        // A missing ColdCapacity sets the cold total to 0 silently, without the
                        // removal log or restart that a reported zero triggers. Both tiers report
                        // removal through the same `bChanHotStorageRemovedFromPlan` flag.
                        if (PlanColdXml != null)
                        {
                            ulong oldColdTotalAc = _settingsObj._OnlineSettings.TotalColdStorageAccount;
                            _settingsObj._OnlineSettings.TotalColdStorageAccount = PlanColdXml.InnerText == "-1"
                                ? UInt64.MaxValue
                                : UInt64.Parse(PlanColdXml.InnerText);

                            if (oldColdTotalAc != _settingsObj._OnlineSettings.TotalColdStorageAccount && _settingsObj._OnlineSettings.TotalColdStorageAccount == 0)
                            {
                                CoreStaticMembers.ologger.LogToFile("Cold storage removed from plan. Restarting backup");
                                bplanGotMiniumReached = true;
                                bChanHotStorageRemovedFromPlan = true;
                            }
                        }
                        else
                        {
                            _settingsObj._OnlineSettings.TotalColdStorageAccount = 0;
                        }

                    }
                    catch (Exception)
                    {

                    }
                    #endregion
                    #region "Cold Bonus"

                    try
                    {
                        string ColdBonusStorage = xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/Account/ColdBonusSpace").InnerText;
                        // The cold bonus is added the same way as the hot one. It also applies
                        // when ColdCapacity was missing, so a missing capacity with a bonus of 10
                        // gives 10.
                        _settingsObj._OnlineSettings.TotalColdStorageAccount += _settingsObj._OnlineSettings.TotalColdStorageAccount == UInt64.MaxValue ? 0 : UInt64.Parse(ColdBonusStorage);
                    }
                    catch (Exception)
                    {

                    }

                    #endregion

                    #region "PlanType"

                    try
                    {
                        var PlanTypeXml = xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/Plan/Type");
                        if (PlanTypeXml != null)
                        {
                            int Type = Int32.Parse(PlanTypeXml.InnerText);
                            var oldPlanType = _settingsObj._OnlineSettings.IsPremiumAccount;
                            // Free means plan type 0 with no hot space after bonus. Only a free
                            // plan can be premium, taken from a positive IsPremium value where
                            // empty text counts as 0. Every other plan clears both flags.
                            if (Type == 0 && _settingsObj._OnlineSettings.TotalSpaceAccount == 0)
                            {
                                _settingsObj._OnlineSettings.IsFreeAccount = true;
                                var IsPremiumPlan = xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/Plan/IsPremium");
                                if (IsPremiumPlan != null)
                                {
                                    int iVal = string.IsNullOrEmpty(IsPremiumPlan.InnerText) ? 0 : Int32.Parse(IsPremiumPlan.InnerText);
                                    _settingsObj._OnlineSettings.IsPremiumAccount = iVal > 0;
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
                            // These activation states are treated as the wizard. There, free
                            // non-premium accounts keep their configured backup interval instead
                            // of being set to 720.
                            bool isWizard = ((_settingsObj._State == Settings.ActivationState.BACKUP_REMOVED) ||
                                  (_settingsObj._State == Settings.ActivationState.CBC_NOT_REGISTERD) || _settingsObj._State == Settings.ActivationState.FREEZE);

                            if (_settingsObj._OnlineSettings.IsFreeAccount && !_settingsObj._OnlineSettings.IsPremiumAccount)
                            {
                                if (!isWizard)
                                    _settingsObj._Configurations.BackupInterval = 720;
                            }
                        }
                    }

                    catch (Exception)
                    {

                    }


                    #endregion

                    usedSpaceUpdated = true;

                }

                catch
                {

                }
            }
            // Only the first Machine node is read. If the hot usage parses but the cold usage does
            // not, the hot value is already stored and the cold one keeps its old value.
            if (xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/Machines/Machine") != null)
            {
                try
                {
                    _settingsObj._OnlineSettings.UsedSpaceMachine = UInt64.Parse(xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/Machines/Machine/UsedSpace").InnerText );

                    _settingsObj._OnlineSettings.UsedColdStorageMachine = UInt64.Parse(xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/Machines/Machine/ColdUsedSpace").InnerText);


                    usedSpaceUpdated = true;

                }

                catch
                {

                }
                #region "Total Space Capacity"

                try
                {


                    // Uses the same Intelli "0" to 1 marker rule as the user capacities. If the
                    // hot capacity node fails, the cold capacity is not read at all.
                    string TotalSpace = xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/Machines/Machine/Capacity").InnerText;
                    if (_settingsObj.IsIntelli())
                    {
                        if (TotalSpace == "0")
                            _settingsObj._OnlineSettings.TotalSpaceMachine = 1;
                        else
                            _settingsObj._OnlineSettings.TotalSpaceMachine = TotalSpace == "-1"
                                ? UInt64.MaxValue
                                : UInt64.Parse(TotalSpace);
                    }
                    else
                        _settingsObj._OnlineSettings.TotalSpaceMachine = TotalSpace == "-1"
                            ? UInt64.MaxValue
                            : UInt64.Parse(TotalSpace);

                    string ColdTotalSpace = xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/Machines/Machine/ColdCapacity").InnerText;
                    if (_settingsObj.IsIntelli())
                    {
                        if (ColdTotalSpace == "0")
                            _settingsObj._OnlineSettings.TotalColdStorageMachine = 1;
                        else
                            _settingsObj._OnlineSettings.TotalColdStorageMachine = ColdTotalSpace == "-1"
                                ? UInt64.MaxValue
                                : UInt64.Parse(ColdTotalSpace);
                    }
                    else
                        _settingsObj._OnlineSettings.TotalColdStorageMachine = ColdTotalSpace == "-1"
                            ? UInt64.MaxValue
                            : UInt64.Parse(ColdTotalSpace);

                    usedSpaceUpdated = true;

                }

                catch
                {

                }

                #endregion

            }

            #endregion

            // A value of 1 at the user or machine level is the Intelli removal marker. Local cold
            // data is removed and a restart requested only if the account had cold storage before
            // this reply. The account cold total is zeroed in either case so the storage type
            // below sees the tier as gone.
            if (_settingsObj._OnlineSettings.TotalColdStorageUser == 1 || _settingsObj._OnlineSettings.TotalColdStorageMachine == 1)
            {
                if (oldColdStorageAccount != 0)
                {
                    CoreStaticMembers.ologger.LogToFile("Cold storage removed from plan #2. Restarting backup");
                    Policy policyObj = new Policy();
                    policyObj.RemoveColdStorageData();
                    bChanHotStorageRemovedFromPlan = true;
                    bplanGotMiniumReached = true;
                }
                _settingsObj._OnlineSettings.TotalColdStorageAccount = 0;
            }
            // Same handling for the hot tier. It compares against the pre-call hot total, so a
            // tier the Plan section already zeroed in this call still triggers data removal.
            if (_settingsObj._OnlineSettings.TotalSpaceMachine == 1 || _settingsObj._OnlineSettings.TotalSpaceUser == 1)
            {
                if (oldHotStorageAccount != 0)
                {
                    CoreStaticMembers.ologger.LogToFile("Hot storage removed from plan #2. Restarting backup");
                    Policy policyObj = new Policy();
                    policyObj.RemoveHotStorageData();
                    bChanHotStorageRemovedFromPlan = true;
                    bplanGotMiniumReached = true;
                }
                _settingsObj._OnlineSettings.TotalSpaceAccount = 0;
            }

            // StorageType 3 means both tiers, 1 means hot only and 2 means cold only. When both
            // totals are 0, the previous type is kept. It runs after the marker checks above, so a
            // tier zeroed there is reflected here.
            if (_settingsObj._OnlineSettings.TotalSpaceAccount > 0 &&
                _settingsObj._OnlineSettings.TotalColdStorageAccount != 0)
                _settingsObj._Configurations.StorageType = 3;
            else if (_settingsObj._OnlineSettings.TotalSpaceAccount > 0 &&
                     _settingsObj._OnlineSettings.TotalColdStorageAccount == 0)
                _settingsObj._Configurations.StorageType = 1;
            else if (_settingsObj._OnlineSettings.TotalSpaceAccount <= 0 &&
                     _settingsObj._OnlineSettings.TotalColdStorageAccount != 0)
                _settingsObj._Configurations.StorageType = 2;

            // This method only ever sets the flag to true. A later reply with space does not clear
            // it here.
            if (_settingsObj._OnlineSettings.TotalSpaceAccount == 0 && _settingsObj._OnlineSettings.TotalColdStorageAccount == 0)
            {

                _settingsObj._OnlineSettings.IsSearchOnlyUser = true;

            }


            #region "Get Forced Caps"
            // The dictionary is locked while it is cleared and refilled, so other code locking the
            // same object never sees a half-built set of caps.
            lock (_settingsObj._OnlineSettings.ForcedCaps)
            {
                try
                {
                    _settingsObj._OnlineSettings.ForcedCaps.Clear();
                    XmlNode forceCapsNode = xmlDoc.SelectSingleNode("OnlineApi/Response/Message/root/Account/ForceCaps");
                    if (forceCapsNode != null)
                    {

                        XmlNode capNode;
                        // Entries are named CAP1, CAP2 and so on. The loop stops at the first
                        // missing number, so CAP1 and CAP3 without CAP2 yields only CAP1.
                        int capNumber = 1;
                        do
                        {
                            capNode = xmlDoc.SelectSingleNode(
                                                    string.Format("OnlineApi/Response/Message/root/Account/ForceCaps/CAP{0}",
                                                                  capNumber));

                            if (capNode != null)
                            {

                                try
                                {

                                    if (!string.IsNullOrEmpty(capNode.InnerText))
                                    {
                                        // Each entry is "deviceId|cap". For example, "42|1000"
                                        // sets cap 1000 for device 42. A bad entry is skipped but
                                        // numbering continues, and a repeated device ID keeps the
                                        // last value.
                                        string[] unifiedDevIDAndCap = capNode.InnerText.Split('|');
                                        ulong unifiedDevID = Convert.ToUInt64(unifiedDevIDAndCap[0]);
                                        ulong cap = Convert.ToUInt64(unifiedDevIDAndCap[1]);
                                        _settingsObj._OnlineSettings.ForcedCaps[unifiedDevID] = cap;
                                    }

                                }
                                catch (Exception) { }
                                capNumber++;
                            }

                        } while (capNode != null);


                    }
                }
                catch (Exception) { }
            }
            #endregion
            // Both saves happen after every section is applied and before the policy reset and
            // backup restart. The restarted backup therefore runs with the new settings on disk.
            _settingsObj.SaveConfig();
            _settingsObj.SaveUserInfo();

            if (bNeedRemovePolicy)
            {
                CoreStaticMembers.ologger.LogToFile("Backup Policy removed. Restarting backup");

                // A fresh `MachineInfo` is loaded so the stored state is updated from disk before
                // the policy flag is cleared and saved. The local policy is then reset and a
                // restart requested.
                MachineInfo oMachineInfo = new MachineInfo();
                oMachineInfo.bloadMachineInfoFromDisk();
                oMachineInfo.bIsHasPolicy = false;
                oMachineInfo.vSaveMachineInfo();

                Policy oPolicy = new Policy();
                oPolicy.ResetPolicy();

                bplanGotMiniumReached = true;
            }
            // UI updates run only while the main window exists and is visible; otherwise the
            // settings above are still saved.
            if (_MainUI != null && _MainUI.Visible)
            {
                _MainUI.SetInfoUIState();

                if (disableBackup)
                {
                    _settingsObj._Configurations.ThrottleEnabled = false;
                    _settingsObj._Configurations.IsThrottleEnabledNow = false;
                    _settingsObj.SaveConfig();
                    _MainUI.UpdateSettingsPage();
                }
                // Removal of the policy or of a storage tier switches the UI on a separate thread.
                // An admin change while the policy is kept calls `SwitchUIState` directly on the
                // current thread.
                if (bNeedRemovePolicy || bChanHotStorageRemovedFromPlan)
                {
                    Thread turner = new Thread(SwitchUIStateThread);
                    turner.Start();
                }
                else if (bHasPolicy && badminstatusChanged)
                {
                    if (_MainUI!=null)
                        _MainUI.SwitchUIState(true, false, false);

                }

            }
         
            if (oBackupManager != null && bplanGotMiniumReached)
            {
                // The status is captured before aborting, because the abort changes it. If every
                // machine was stopped beforehand, `vStartBackupNow` is also called after the
                // restart. The scan is `NEW_POLICY` when the policy was removed and
                // `UPGRADE_POLICY` otherwise.
                var allMachinesWereStopped = oBackupManager.GetBackupManagerStatus();
                oBackupManager.vAbortbackup(bStopBackup);
                oBackupManager.vStartBackup(bNeedRemovePolicy || bChanHotStoragePlanWasAdded
                    ? BackupManager.ScanType.NEW_POLICY
                    : BackupManager.ScanType.UPGRADE_POLICY, true);
                if (allMachinesWereStopped ==BackupManagerStatus.Stopped )
                    oBackupManager.vStartBackupNow();
            }

            // The policy-removed notice starts on its own thread after the restart, whether or not
            // the main window is visible.
            if (bNeedRemovePolicy)
            {
                Thread turner = new Thread(ShowPolicyRemovedUI);
                turner.Start();
            }

        }
    }
}
