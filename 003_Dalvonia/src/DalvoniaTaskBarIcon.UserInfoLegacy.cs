/*
 * Handles the online service's replies for the tray icon. One path parses a user-info XML response
 * into the shared `_settingsObj` online settings and configuration. It tracks which changes
 * matter, then saves, refreshes the main window if it is visible and restarts the backup manager
 * when something relevant changed. `ParseUserFlags` decodes a flags number into follow-up requests
 * for policy, machine info and deleted files, plus the update check, forced log collection and
 * low-capacity warnings. It always finishes by asking for machine info again. State is shared
 * through the static `_settingsObj`, `_MainUI`, `oBackupManager` and `_errForm`. UI work is handed
 * to new threads or run through `Invoke` by method name.
 */
using System;
using System.Timers;

using System.Collections.Generic;
using System.Xml;

using GenieLog;
using Dalvonia.CommonTypes;
using DalvoniaSharedLib;
using Dalvonia.LogsManager;
using Dalvonia.BackupManager;
using Dalvonia.Forms;
using WX;

namespace Dalvonia
{
    public partial class DalvoniaTaskBarIcon : TaskBarIconWithDelegates
    {

        #region Call Backs

        #region Account Manager
       
        /// <summary>
        /// Completion callback for the user-info request. It reads the XML text from
        /// `param["UserInfo"]`, so a missing key or malformed XML throws out of the method before
        /// any setting changes. It then handles four sections in order: User, Account, Plan and the
        /// first Machine. Each section runs only if its node exists. After that it derives the
        /// storage type, rebuilds forced caps and saves. Only then does it act on the collected
        /// flags: policy removal, UI refresh and backup restart.
        /// </summary>
        static void userInfoObj__actionComplete_before_June_2020(DalvoniaErrorCodes errorCode, Dictionary<string, string> param)
        {
            // These locals collect what changed while parsing, so the side effects can run once at
            // the end after settings are saved. `bUpdated` triggers the backup restart.
            // `bResetMachineUsage` is passed to `vAbortbackup`.
            bool bwasPremiumAccountChanged = false;
            bool bPolicyChanged = false;


            bool bShowPolicyRemovedToast = false;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(param["UserInfo"].ToString());
            bool bUpdated = false;
            bool bResetUserPlanUsage = false;
            bool bResetMachineUsage = false;
            bool isAdminChanged = false;


            // User section. Each numeric field has its own try block, so one unparseable value
            // falls back to 0 without stopping the rest. A node that is absent leaves the previous
            // value untouched.
            if (doc.SelectSingleNode("OnlineApi/Response/Message/root/User") != null)
            {
                try
                {
                    #region Read User Info

                    try
                    {
                        var res = doc.SelectSingleNode("OnlineApi/Response/Message/root/User/UsedSpace");
                        if (res != null)
                            _settingsObj._OnlineSettings.UsedSpaceUser = UInt64.Parse(res.InnerText);
                    }
                    catch (Exception e)
                    {
                        _settingsObj._OnlineSettings.UsedSpaceUser = 0;
                    }


                    try
                    {
                        var res = doc.SelectSingleNode("OnlineApi/Response/Message/root/User/Capacity");

                        // For user capacity, "-1" is stored as 0, unlike plan capacity further
                        // down where "-1" becomes `UInt64.MaxValue`. For example, "-1" gives 0
                        // here, and "5368709120" is stored as is.
                        if (res != null)
                            _settingsObj._OnlineSettings.TotalSpaceUser = res.InnerText == "-1" ? 0 : UInt64.Parse(res.InnerText);
                    }
                    catch (Exception e)
                    {
                        _settingsObj._OnlineSettings.TotalSpaceUser = 0;
                    }


                    try
                    {
                        var res = doc.SelectSingleNode("OnlineApi/Response/Message/root/User/ColdUsedSpace");
                        if (res != null)
                            _settingsObj._OnlineSettings.UsedColdStorageUser = UInt64.Parse(res.InnerText);
                    }
                    catch (Exception e)
                    {
                        _settingsObj._OnlineSettings.UsedColdStorageUser = 0;
                    }


                    try
                    {
                        var res = doc.SelectSingleNode("OnlineApi/Response/Message/root/User/ColdCapacity");

                        if (res != null)
                            _settingsObj._OnlineSettings.TotalColdStorageUser = res.InnerText == "-1" ? 0 : UInt64.Parse(res.InnerText);
                            
                    }
                    catch (Exception e)
                    {
                        _settingsObj._OnlineSettings.TotalColdStorageUser = 0;
                    }

                    //admin
                    bool _prevIsAdmin = _settingsObj._OnlineSettings.IsAdmin;

                    // The admin flag is compared with the value captured just above. A parse
                    // failure forces false, which also counts as a change if the user was admin
                    // before.
                    try
                    {
                        var res = doc.SelectSingleNode("OnlineApi/Response/Message/root/User/IsAdmin");
                        if (res != null)
                        {
                            _settingsObj._OnlineSettings.IsAdmin = bool.Parse(res.InnerText);
                           
                        }
                    }
                    catch (Exception e)
                    {
                        _settingsObj._OnlineSettings.IsAdmin = false;
                    }

                    if (_prevIsAdmin != _settingsObj._OnlineSettings.IsAdmin)
                    {
                        isAdminChanged = true;
                    }

                    // If this node is missing, `node.InnerText` throws `NullReferenceException`.
                    // The catch then uses the app config value, which counts as allowed only when
                    // it is exactly "1".
                    XmlNode node = doc.SelectSingleNode("OnlineApi/Response/Message/root/User/AllowNonLocalDrives");

                    bool newVal = false;

                    try
                    {
                        newVal = bool.Parse(node.InnerText);
                    }
                    catch (Exception)
                    {
                        string s = (string)_settingsObj.GetValue("AppConfig:AllowNonLocalDrivesBackup", Settings.SettingsType.AppConfig);

                        if (!string.IsNullOrEmpty(s) && s == "1")
                            newVal = true;
                        else
                            newVal = false;
                    }


                    // A change to the non-local-drive permission marks the backup for restart and
                    // asks `vAbortbackup` to reset machine usage, because the set of drives being
                    // backed up may differ.
                    if (newVal != _settingsObj._OnlineSettings.AllowNonLocalDrivesBackup)
                    {
                        bUpdated = true;

                        bResetMachineUsage = true;
                    }

                    _settingsObj._OnlineSettings.AllowNonLocalDrivesBackup = newVal;

                    XmlNode vNode = doc.SelectSingleNode("OnlineApi/Response/Message/root/User/AllowCustomEncryption");

                    try
                    {

                        // Missing node or unparseable text falls to the catch. Note the default
                        // there is the opposite of non-local drives: an empty or absent config
                        // value means custom encryption is allowed.
                        _settingsObj._OnlineSettings.AllowCustomEncryption = bool.Parse(vNode.InnerText); ;
                    }
                    catch (Exception)
                    {
                        string s = (string)_settingsObj.GetValue("AppConfig:AllowCustomEncryption", Settings.SettingsType.AppConfig);

                        if (string.IsNullOrEmpty(s) || s == "1")
                            _settingsObj._OnlineSettings.AllowCustomEncryption = true;
                        else
                            _settingsObj._OnlineSettings.AllowCustomEncryption = false;
                    }

                    // The plan type is cast to the enum without a range check. If `int.Parse`
                    // fails, the outer catch skips everything after it in this section: the trial
                    // flag, registration end and policy check.
                    XmlNode planTypeNode = doc.SelectSingleNode("OnlineApi/Response/Message/root/Plan/Type");
                    if (planTypeNode != null)
                    {
                        int planType = int.Parse(planTypeNode.InnerText);
                        _settingsObj._OnlineSettings.planType = (OnlineSettings.PlanType)planType;
                    }

                    // Only an explicit SubFreq of "0" marks a trial. A missing node or any other
                    // value clears it.
                    XmlNode subFreqNode = doc.SelectSingleNode("OnlineApi/Response/Message/root/Plan/SubFreq");
                    if (subFreqNode != null && subFreqNode.InnerText == "0")
                        _settingsObj._OnlineSettings.IsTrial = true;
                    else
                        _settingsObj._OnlineSettings.IsTrial = false;

                    // The same variable is reused for the registration end. Its text is a Windows
                    // file time in 100-nanosecond ticks, as read by `FromFileTimeUtc`. A missing
                    // or bad value becomes `DateTime.MaxValue`, which means no end.
                    subFreqNode = doc.SelectSingleNode("OnlineApi/Response/Message/root/Account/RegEndDate");
                    try
                    {
                        _settingsObj._OnlineSettings.registrationEndDate = (subFreqNode != null) ? DateTime.FromFileTimeUtc(Convert.ToInt64(subFreqNode.InnerText)) : DateTime.MaxValue;
                    }
                    catch (Exception ex)
                    {
                        _settingsObj._OnlineSettings.registrationEndDate = DateTime.MaxValue;
                    }

                    
                    System.Console.WriteLine("Before GetMachineInfo");
                    // The machine info saved on disk says whether this machine currently has a
                    // policy. That value is compared with the server's `PolicyID`.
                    MachineInfo mInfo = new MachineInfo();
                    mInfo.bloadMachineInfoFromDisk();
                    XmlNode policyIdNode = doc.SelectSingleNode("OnlineApi/Response/Message/root/User/PolicyID");
                    // A `PolicyID` of "0" while the machine still holds a policy means the policy
                    // was removed on the server. This drives the reset, the UI switch, the
                    // manifest scan and the notice at the end.
                    if (policyIdNode != null && policyIdNode.InnerText == "0" && mInfo.bIsHasPolicy)
                    {
                        bShowPolicyRemovedToast = true;
                    }

                    // True when the machine keeps a policy that was not just removed. For example,
                    // `bIsHasPolicy` true with `PolicyID` "0" gives false, and with `PolicyID`
                    // "12" gives true. Later it is combined with `isAdminChanged` to decide
                    // whether the UI switches state.
                    bPolicyChanged = (mInfo.bIsHasPolicy && !bShowPolicyRemovedToast);
                
                    #endregion
                }
                catch (Exception e)
                {
                }
            }

            // Account section. It also sets values that later steps depend on: the storage URL,
            // the no-compression extension lists, and the bonus space read by the Plan section.
            if (doc.SelectSingleNode("OnlineApi/Response/Message/root/Account") != null)
            {
                #region Read Account Info
                try
                {

                    // `UsedSpace` is required here. If it is missing, the `NullReferenceException`
                    // lands in the outer catch, which sets it to 0 and skips the cold-usage and
                    // OCR updates, so those keep their old values.
                    _settingsObj._OnlineSettings.UsedSpaceAccount = UInt64.Parse(doc.SelectSingleNode("OnlineApi/Response/Message/root/Account/UsedSpace").InnerText);
                    try
                    {
                        _settingsObj._OnlineSettings.UsedColdStorageAccount = UInt64.Parse(doc.SelectSingleNode("OnlineApi/Response/Message/root/Account/ColdUsedSpace").InnerText);
                        
                    }
                    catch (Exception e)
                    {
                        _settingsObj._OnlineSettings.UsedColdStorageAccount = 0;
                    }
                    // OCR is read only when `IsIntelligentArchive` is already set from earlier
                    // state, since this response does not set it. Otherwise OCR is forced off.
                    if (_settingsObj._OnlineSettings.IsIntelligentArchive)
                    {
                        try
                        {
                            _settingsObj._OnlineSettings.IsOCREnabled = doc.SelectSingleNode("OnlineApi/Response/Message/root/Account/OCR").InnerText == "1" ? true : false;
                        }
                        catch (Exception e)
                        {
                            _settingsObj._OnlineSettings.IsOCREnabled = false;
                        }
                    }
                    else
                    {
                        _settingsObj._OnlineSettings.IsOCREnabled = false;
                    }
                }
                catch
                {
                    _settingsObj._OnlineSettings.UsedSpaceAccount = 0;
                }

                try
                {
                    // The server page name replaces `OnlineServiceURL` only when it differs
                    // ignoring case, and then marks the backup for restart. An empty value leaves
                    // the URL alone.
                    string pagename = doc.SelectSingleNode("OnlineApi/Response/Message/root/Account/ServerPageName").InnerText;
                    if (!string.IsNullOrEmpty(pagename))
                    {
                        if (string.Compare(pagename, _settingsObj._Configurations.OnlineServiceURL, true) != 0)
                        {
                            _settingsObj._Configurations.OnlineServiceURL = pagename;
                            bUpdated = true;
                        }
                    }

                }
                catch (Exception ex)
                {
                    CoreStaticMembers.ologger.LogException("Exception while reading server page name from userinfo");
                    CoreStaticMembers.ologger.LogException("Exception: ", ex);

                    // If the node is missing, the URL is filled from app config only when none is
                    // stored, so a known URL survives a response without this node.
                    if (string.IsNullOrEmpty(_settingsObj._Configurations.OnlineServiceURL))
                    {
                        _settingsObj._Configurations.OnlineServiceURL = (string)_settingsObj.GetValue("AppConfig:ServerPageName", Settings.SettingsType.AppConfig);
                    }

                }


                try
                {
                    // All five extension lists must exist. A missing one throws before any
                    // comparison, so none of them is updated. Comparisons ignore case, so a change
                    // in letter case alone is not stored and does not restart the backup.
                    string ncA = doc.SelectSingleNode("OnlineApi/Response/Message/root/Account/UnCompressionExt/CompressedArchives").InnerText;
                    string ncD = doc.SelectSingleNode("OnlineApi/Response/Message/root/Account/UnCompressionExt/Documents").InnerText;
                    string ncIA = doc.SelectSingleNode("OnlineApi/Response/Message/root/Account/UnCompressionExt/Audio").InnerText;
                    string ncP = doc.SelectSingleNode("OnlineApi/Response/Message/root/Account/UnCompressionExt/Images").InnerText;
                    string ncV = doc.SelectSingleNode("OnlineApi/Response/Message/root/Account/UnCompressionExt/Video").InnerText;

                    if (string.Compare(ncA, _settingsObj._Configurations.NonCompArchives, StringComparison.InvariantCultureIgnoreCase) != 0)
                    {
                        _settingsObj._Configurations.NonCompArchives = ncA;
                        bUpdated = true;
                    }
                    if (string.Compare(ncD, _settingsObj._Configurations.NonCompDocuments, StringComparison.InvariantCultureIgnoreCase) != 0)
                    {
                        _settingsObj._Configurations.NonCompDocuments = ncD;
                        bUpdated = true;
                    }
                    if (string.Compare(ncIA, _settingsObj._Configurations.NonCompAudio, StringComparison.InvariantCultureIgnoreCase) != 0)
                    {
                        _settingsObj._Configurations.NonCompAudio = ncIA;
                        bUpdated = true;
                    }
                    if (string.Compare(ncP, _settingsObj._Configurations.NonCompImages, StringComparison.InvariantCultureIgnoreCase) != 0)
                    {
                        _settingsObj._Configurations.NonCompImages = ncP;
                        bUpdated = true;
                    }
                    if (string.Compare(ncV, _settingsObj._Configurations.NonCompVideo, StringComparison.InvariantCultureIgnoreCase) != 0)
                    {
                        _settingsObj._Configurations.NonCompVideo = ncV;
                        bUpdated = true;
                    }
                }
                catch (Exception e)
                {
                }

                #endregion

            }

            // Plan section. It computes total hot and cold account capacity including bonus space,
            // then classifies the account as free or premium and applies the free-user limits.
            if (doc.SelectSingleNode("OnlineApi/Response/Message/root/Plan") != null)
            {
                #region Read Plan Info
                try
                {

                    UInt64 totalSpaceAccountBeforeUpdate = _settingsObj._OnlineSettings.TotalSpaceAccount;
                    try
                    {
                        var res = doc.SelectSingleNode("OnlineApi/Response/Message/root/Plan/Capacity").InnerText;
                        // "-1" means unlimited and is stored as `UInt64.MaxValue`. A missing
                        // Capacity node throws and stores 0.
                        _settingsObj._OnlineSettings.TotalSpaceAccount = res == "-1" ? UInt64.MaxValue : UInt64.Parse(res);
                    }
                    catch (Exception e)
                    {
                        _settingsObj._OnlineSettings.TotalSpaceAccount = 0;
                    }

                    try
                    {
                        var res = doc.SelectSingleNode("OnlineApi/Response/Message/root/Account/HotBonusSpace").InnerText;
                        // Bonus space from the Account node is added unless capacity is unlimited.
                        // For example, capacity 100 plus bonus 20 gives 120, and `MaxValue` plus
                        // any bonus stays `MaxValue`. A missing bonus node throws and is ignored,
                        // so capacity stays as parsed.
                        _settingsObj._OnlineSettings.TotalSpaceAccount += _settingsObj._OnlineSettings.TotalSpaceAccount == UInt64.MaxValue ? 0 : UInt64.Parse(res);
                    }
                    catch (Exception e)
                    {
                    }

                    // Only a change that ends at 0 marks an update. Going from 100 to 200 does not
                    // restart the backup, but going from 100 to 0 does.
                    if (totalSpaceAccountBeforeUpdate != _settingsObj._OnlineSettings.TotalSpaceAccount && _settingsObj._OnlineSettings.TotalSpaceAccount == 0)
                    {
                        bUpdated = true;
                        bResetUserPlanUsage = true;
                    }
                    //'ColdCapacity'                    
                    try
                    {
                        var res = doc.SelectSingleNode("OnlineApi/Response/Message/root/Plan/ColdCapacity");

                        if (res != null)
                        {
                            UInt64 totalColdSpaceAccountBeforeUpdate = _settingsObj._OnlineSettings.TotalColdStorageAccount;
                            // Same rules as hot capacity: "-1" means unlimited, and the backup
                            // restarts only when the value changes to 0.
                            _settingsObj._OnlineSettings.TotalColdStorageAccount = res.InnerText == "-1" ? UInt64.MaxValue : UInt64.Parse(res.InnerText);
                        
                            if (totalColdSpaceAccountBeforeUpdate != _settingsObj._OnlineSettings.TotalColdStorageAccount && _settingsObj._OnlineSettings.TotalColdStorageAccount == 0)
                            {
                                bUpdated = true;
                                bResetUserPlanUsage = true;
                            }
                        }
                        else
                        {
                            _settingsObj._OnlineSettings.TotalColdStorageAccount = 0;
                        }
                    }
                    catch (Exception e)
                    {
                    }

                    try
                    {
                        var res = doc.SelectSingleNode("OnlineApi/Response/Message/root/Account/ColdBonusSpace").InnerText;
                        // The same rule as hot storage applies: bonus is skipped when unlimited.
                        // As with hot capacity, a missing ColdCapacity node counts as 0 before
                        // the bonus is added.
                        _settingsObj._OnlineSettings.TotalColdStorageAccount += _settingsObj._OnlineSettings.TotalColdStorageAccount == UInt64.MaxValue ? 0 : UInt64.Parse(res);
                    }
                    catch (Exception e)
                    {
                    }

                    try
                    {
                        // The plan type is read again here because the User-section read may not
                        // have run. For example, the User node may be absent.
                        XmlNode type_ = doc.SelectSingleNode("OnlineApi/Response/Message/root/Plan/Type");
                        if (type_ != null)
                        {
                            int iType = int.Parse(type_.InnerText);

                            bool bWasPremiumAccount = _settingsObj._OnlineSettings.IsPremiumAccount;

                            // An account is free only when the plan type is 0 and the total hot
                            // space after bonus is 0. For example, type 0 with a bonus of 20 gives
                            // a nonzero total, so the account is not free.
                            if (iType == 0 && _settingsObj._OnlineSettings.TotalSpaceAccount == 0)
                            {
                                _settingsObj._OnlineSettings.IsFreeAccount = true;

                                XmlNode isPremiumNode = doc.SelectSingleNode("OnlineApi/Response/Message/root/Plan/IsPremium");
                                if (isPremiumNode != null)
                                {
                                    // An empty `IsPremium` counts as 0. Any positive number marks
                                    // a premium free account. Non-numeric text throws, and the
                                    // catch below skips the rest of the classification.
                                    int isPremium = (string.IsNullOrEmpty(isPremiumNode.InnerText)) ? 0 : int.Parse(isPremiumNode.InnerText);
                                    _settingsObj._OnlineSettings.IsPremiumAccount = isPremium > 0 ? true : false;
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

                            // During first activation or registration, the backup interval is left
                            // as it is. The throttle is still applied.
                            bool bIsNewActivation = _settingsObj._State == Settings.ActivationState.InitState
                                                    || _settingsObj._State == Settings.ActivationState.RegisterationModeState
                                                    || _settingsObj._State == Settings.ActivationState.Unknown;


                            // Free users who are not premium always get throttling turned on.
                            // Their backup interval is also set to 720 unless they are still being
                            // activated.
                            if (_settingsObj._OnlineSettings.IsFreeAccount && !_settingsObj._OnlineSettings.IsPremiumAccount)
                            {
                                if (!bIsNewActivation)
                                {
                                    _settingsObj._Configurations.BackupInterval = 720; // only for free user
                                }
                                _settingsObj._Configurations.ThrottleEnabled = true;
                                _settingsObj._Configurations.IsThrottleEnabledNow = true;

                                long throttleSpeed = 128 * 1024;
                                try
                                {
                                    // A missing config value converts to 0 and non-numeric text
                                    // throws. In both cases the check below keeps the 131072 bytes
                                    // (128 KiB) default.
                                    throttleSpeed = Convert.ToInt32(_settingsObj.GetValue("AppConfig:DefaultThrottleSpeedFree", Settings.SettingsType.AppConfig));
                                }
                                catch (Exception e)
                                {

                                }
                                if (throttleSpeed <= 0) throttleSpeed = 128 * 1024;

                                _settingsObj._Configurations.ThrottleSpeedBytes = (int)throttleSpeed;

                            }

                            // A change in either direction counts. It is used below and again when
                            // the visible main window is refreshed.
                            bwasPremiumAccountChanged = (bWasPremiumAccount != _settingsObj._OnlineSettings.IsPremiumAccount);

                            // An account that just became premium keeps throttling configured but
                            // not active right now.
                            if (_settingsObj._OnlineSettings.IsPremiumAccount && bwasPremiumAccountChanged)
                            {
                                _settingsObj._Configurations.ThrottleEnabled = true;
                                _settingsObj._Configurations.IsThrottleEnabledNow = false;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                    }
                }
                catch
                {
                }
                #endregion

            }

            // `SelectSingleNode` returns only the first Machine element, so only that machine's
            // usage and capacity are read.
            if (doc.SelectSingleNode("OnlineApi/Response/Message/root/Machines/Machine") != null)
            {
                #region Read Machine Info
                try
                {

                    // If `UsedSpace` fails to parse or is missing, `ColdUsedSpace` is not read
                    // either, and both keep their previous values.
                    _settingsObj._OnlineSettings.UsedSpaceMachine = UInt64.Parse(doc.SelectSingleNode("OnlineApi/Response/Message/root/Machines/Machine/UsedSpace").InnerText);
                    _settingsObj._OnlineSettings.UsedColdStorageMachine = UInt64.Parse(doc.SelectSingleNode("OnlineApi/Response/Message/root/Machines/Machine/ColdUsedSpace").InnerText);
                }
                catch
                {
                }


                try
                {
                    string pagename = doc.SelectSingleNode("OnlineApi/Response/Message/root/Machines/Machine/Capacity").InnerText;
                    // The variable named `pagename` holds capacity text here. For machine
                    // capacity, "-1" means 0, as for user capacity.
                    _settingsObj._OnlineSettings.TotalSpaceMachine = pagename == "-1" ? 0 : UInt64.Parse(pagename);

                    pagename = doc.SelectSingleNode("OnlineApi/Response/Message/root/Machines/Machine/ColdCapacity").InnerText;
                    _settingsObj._OnlineSettings.TotalColdStorageMachine = pagename == "-1" ? 0 : UInt64.Parse(pagename);
                }
                catch
                {
                }
                #endregion

            }


            // Storage type 3 means both hot and cold space exist, 1 means hot only and 2 means
            // cold only. For example, hot `MaxValue` with cold 0 gives 1. When both are 0, none of
            // the branches match and the stored type stays as it was. Since the value is unsigned,
            // `<= 0` only matches 0.
            if (_settingsObj._OnlineSettings.TotalSpaceAccount > 0 && _settingsObj._OnlineSettings.TotalColdStorageAccount != 0)
                _settingsObj._Configurations.StorageType = 3;
            else if (_settingsObj._OnlineSettings.TotalSpaceAccount > 0 && _settingsObj._OnlineSettings.TotalColdStorageAccount == 0)
                _settingsObj._Configurations.StorageType = 1;
            else if (_settingsObj._OnlineSettings.TotalSpaceAccount <= 0 && _settingsObj._OnlineSettings.TotalColdStorageAccount != 0)
                _settingsObj._Configurations.StorageType = 2;
            // The dictionary is cleared and refilled while its own lock is held. An absent
            // `ForceCaps` node therefore leaves it empty rather than stale.
            lock (_settingsObj._OnlineSettings.ForcedCaps)
            {
                try
                {
                    _settingsObj._OnlineSettings.ForcedCaps.Clear();
                    XmlNode forcedCapsNode = doc.SelectSingleNode("OnlineApi/Response/Message/root/Account/ForceCaps");
                    if (forcedCapsNode != null)
                    {
                        int nCap = 1;
                        XmlNode cap;
                        // Entries are read as CAP1, CAP2 and so on, stopping at the first missing
                        // index, so a gap ends the list. Each entry has the form "lower|cap". For
                        // example, "1000|500" maps 1000 to 500. A repeated lower limit overwrites
                        // the earlier one.
                        do
                        {
                            cap = doc.SelectSingleNode(string.Format("OnlineApi/Response/Message/root/Account/ForceCaps/CAP{0}", nCap));
                            if (cap != null)
                            {
                                try
                                {
                                    if (!string.IsNullOrEmpty(cap.InnerText))
                                    {
                                        string[] tokens = cap.InnerText.Split('|');

                                        UInt64 lowerLimit = Convert.ToUInt64(tokens[0]);
                                        UInt64 capValue = Convert.ToUInt64(tokens[1]);
                                        _settingsObj._OnlineSettings.ForcedCaps[lowerLimit] = capValue;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    //sanity check
                                }

                                // The counter advances outside the inner try, so an empty or
                                // malformed entry is skipped without ending the loop.
                                ++nCap;
                            }
                        } while (cap != null);
                    }

                }
                catch (Exception ex)
                {
                    //sanity check
                }
            }

            // Settings and user info are saved before the policy reset, the UI refresh and the
            // backup restart, so all of these see the new values.
            _settingsObj.SaveConfig();
            _settingsObj.SaveUserInfo();

            if (bShowPolicyRemovedToast)
            {
                // On policy removal, the local policy flag is cleared and saved and the policy is
                // reset. `bUpdated` is also set, so the backup restarts with a manifest state
                // check.
                MachineInfo mInfo = new MachineInfo();
                mInfo.bloadMachineInfoFromDisk();
                mInfo.bIsHasPolicy = false;
                mInfo.vSaveMachineInfo();
                Policy pol = new Policy();
                pol.ResetPolicy();
                bUpdated = true;
            }

            // The UI refresh and the throttle change below happen only when the main window exists
            // and is visible.
            if (_MainUI != null && _MainUI.Visible)
            {
                _MainUI.SetInfoUIState();

                if (bwasPremiumAccountChanged)
                {
                    // When premium status changed, throttling is switched off and saved. This
                    // happens only here, so with the window hidden the throttle values set in the
                    // Plan section stay.
                    _settingsObj._Configurations.ThrottleEnabled = false;
                    _settingsObj._Configurations.IsThrottleEnabledNow = false;
                    _settingsObj.SaveConfig();
                    _MainUI.UpdateSettingsPage();
                }


                if (bShowPolicyRemovedToast)
                {
                    // The UI switch runs on a new thread rather than on this callback's thread.
                    System.Threading.Thread thread = new System.Threading.Thread(SwitchUIStateThread);
                    thread.Start();
                }
                else if (bPolicyChanged & isAdminChanged)
                {
                    if (_MainUI != null)
                        _MainUI.SwitchUIState(true, false, false);
                }
            }

            // The status is taken before aborting. The backup is then restarted: a manifest state
            // check after policy removal, otherwise a verification scan. If the manager was idle
            // ("Done"), an immediate backup run is also started.
            if (oBackupManager != null & bUpdated)
            {
                BackupManagerStatus status = oBackupManager.GetBackupManagerStatus();
                oBackupManager.vAbortbackup(bResetMachineUsage);
                oBackupManager.vStartBackup((bShowPolicyRemovedToast) ? ScanType.StateCheckManifest : ScanType.Verification, true);

                if (status == BackupManagerStatus.Done)
                    oBackupManager.vStartBackupNow();
            }

            if (bShowPolicyRemovedToast)
            {
                System.Threading.Thread thread = new System.Threading.Thread(ShowPolicyRemovedUI);
                thread.Start();
            }
        }

        /// <summary>
        /// Thread entry used after policy removal to switch the main window's state, if it still
        /// exists.
        /// </summary>
        static void SwitchUIStateThread()
        {
            if (_MainUI != null)
                _MainUI.SwitchUIState(true, false, false);
        }


       
        /// <summary>
        /// Thread entry that marshals the policy-removed notice onto the UI thread by calling
        /// `Invoke` with the handler's name and no arguments.
        /// </summary>
        static void ShowPolicyRemovedUI()
        {


            Invoke("ShowPolicyRemovedUI_UI_Thread", new object[0]);
        }

        /// <summary>
        /// Shows the policy-removed error as a modal dialog. The single `_errForm` is created on
        /// first use and otherwise reused with its error type reset. Both creation branches pass a
        /// null parent. If the user picks "open dashboard", the dashboard opens in smart-selection
        /// mode.
        /// </summary>
        private static void ShowPolicyRemovedUI_UI_Thread()
        {

            bool bIsRemWindowVisible = false;
            ErrorType eErrType = ErrorType.PolicyRemoved;

            if (!bIsRemWindowVisible)
            {



                if (_errForm == null)
                {
                    if (_MainUI != null && _MainUI.Visible)
                    {
                        System.Console.WriteLine("Create Error Form Instance with MainUI Parent");
                        _errForm = new Forms.ErrorForm(null, eErrType);
                    }
                    else
                    {
                        System.Console.WriteLine("Create Error Form Instance with NULL Parent");
                        _errForm = new Forms.ErrorForm(null, eErrType);
                    }
                }
                else
                {
                    _errForm.SetErrorType(eErrType);
                }

                ShowModalResults defResult = _errForm.ShowModal();

                if (defResult == ShowModalResults.ID_OPENDASH)
                {
                    OpenDash2(MainSmall.ViewModes.ModeSmartSelection);
                }
            }
        }


        #endregion

        #region Files Manager

        /// <summary>
        /// Completion callback for the deleted-files request. It collects the text of each
        /// Files/File element, and passes the list to the backup manager only when at least one
        /// entry exists.
        /// </summary>
        static void deletedFilesObj__actionComplete(DalvoniaErrorCodes errorCode, Dictionary<string, string> param)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(param["DeletedFiles"]);

            List<string> filesList = new List<string>();
            foreach (XmlNode file in doc.SelectNodes("Files/File"))
            {
                filesList.Add(file.InnerText);
            }

            if (filesList.Count > 0)
                oBackupManager.vPassDeletedFiles(filesList);
        }


        /// <summary>
        /// Each call creates a new `AccountManager` and subscribes the callback before sending the
        /// request, so the reply is handled by `deletedFilesObj__actionComplete`.
        /// </summary>
        static void GetDeletedFiles()
        {
            GUIlogger.LogToFile("ActivationState ENTER GetDeletedFiles", LogActionStatus.Start, LogActionType.None);
            AccountManager ac = new AccountManager();
            ac._actionComplete += new SharedEvents.ActionCompeleteDelegate(deletedFilesObj__actionComplete);
            ac.GetDeletedFiles(null);
        }
        #endregion

        #region Update Manager



        #endregion

        #region notification area error BALLOON
        private static void ShowLowSpaceErrorBalloon(DalvoniaErrorCodes code)
        {

        }
        #endregion

        #endregion


        #region misc
        /// <summary>
        /// Does nothing until the backup manager exists and reports it is initialized. Verification
        /// then runs on its own thread so the caller is not blocked.
        /// </summary>
        private static void StartFilesVerify()
        {
            if (oBackupManager == null || (!oBackupManager.IsBackupInitialized()))
                return;

            System.Threading.Thread thread = new System.Threading.Thread(oBackupManager.VerifyInit);
            thread.Start();
        }


        #endregion

        #region Logs Timer
        /// <summary>
        /// One-shot handler: the timer is stopped and dropped on the first tick. If forced logs are
        /// active, they are deleted, logging is turned off and the backup manager reloads its log
        /// settings. The forced-log flags are deleted in every case.
        /// </summary>
        static void LogTimerElapsed(object sender, ElapsedEventArgs e)
        {
            Exception ex = new Exception("Dalvonia Forced Report");
            if (_logsElapsedTimer != null)
            {
                _logsElapsedTimer.Stop();
                _logsElapsedTimer = null;
            }
            if (DalvoniaGUI.IsForcedLogs())
            {
                DalvoniaGUI.DeleteForcedLogs();
                _settingsObj._Configurations.EnableLog = false;
                _settingsObj.SaveConfig();
                oBackupManager.vReloadLogSettings();
            }

            DalvoniaGUI.DeleteForcedLogsFlags();
        }
        #endregion

        #region User Flags
        /// <summary>
        /// Calls are serialized on `_LockObjForParsing`. Flags arrive as a decimal number, and a
        /// parse failure is caught and logged. The finally block always requests machine info, even
        /// after the early return below. When `IsAccountUpdated` or `isForceUpdate` is set, machine
        /// info is therefore requested twice.
        /// </summary>
        static void ParseUserFlags(string flags, string buildNo, string sUpdateURL, bool isForceUpdate, bool isCapacityAlmostFull,bool isColdCapacityAlmostFull)
        {
            lock (_LockObjForParsing)
            {
                try
                {
                    System.Console.WriteLine("ParseUserFlags ENTER: " + flags, LogActionStatus.Start, LogActionType.None);
                    UserFlags userFlags = new UserFlags(int.Parse(flags));

                    // A forced update refreshes both the policy and the account info regardless of
                    // the flags.
                    if (userFlags.IsPolicyUpdated || isForceUpdate)
                        GetPolicy();

                    if (userFlags.IsAccountUpdated || isForceUpdate)
                    {
                        GetUserMachinesInfo();
                    }

                    // If no hashes were deleted, `_IsFirstDelete` is cleared instead of fetching
                    // the list.
                    if (userFlags.IsHashDeleted)
                        GetDeletedFiles();
                    else
                        _IsFirstDelete = false;


                    // A start-backup flag aborts any running backup without resetting machine
                    // usage, then starts a manifest state check at once.
                    if (userFlags.IsStartBackup)
                    {
                        oBackupManager.vAbortbackup(false);
                        oBackupManager.vStartBackup(ScanType.StateCheckManifest, true);
                        oBackupManager.vStartBackupNow();
                    }


                    if (userFlags.IsRemoteRestore)
                    {
                        DalvoniaGUI.GetRemoteRestoreCommands();
                    }

                    bool isResetMachineUsage = false;
                    CoreStaticMembers.ologger.LogToFile("Is Urgent Update: " + userFlags.UrgentUpdate.ToString());
                    CoreStaticMembers.ologger.LogToFile("Is Mandatory Update: " + userFlags.MandatoryUpdate.ToString());
                    CoreStaticMembers.ologger.LogToFile("Current update level: " + Settings.GetInstance()._Configurations.updateLevel);

                    // Urgent sets the level to Urgent, mandatory leaves it unchanged and neither
                    // resets it to Regular. Config is saved only when the level actually changes.
                    if (userFlags.UrgentUpdate)
                    {
                        if (Settings.GetInstance()._Configurations.updateLevel != Configurations.UpdateLevel.Urgent)
                        {
                            Settings.GetInstance()._Configurations.updateLevel = Configurations.UpdateLevel.Urgent;
                            Settings.GetInstance().SaveConfig();
                        }
                    }
                    else if (userFlags.MandatoryUpdate)
                    {
                        // Do Nothing
                    }
                    else
                    {
                        if (Settings.GetInstance()._Configurations.updateLevel != Configurations.UpdateLevel.Regular)
                        {
                            Settings.GetInstance()._Configurations.updateLevel = Configurations.UpdateLevel.Regular;
                            Settings.GetInstance().SaveConfig();
                        }
                    }

                    if (!userFlags.IsSoftwareUpdated)
                    {
                        // When the user asked for a manual check and no update exists, the
                        // up-to-date message is shown once and the request flag is cleared.
                        if (_bCheckUpdate)
                        {
                            _bCheckUpdate = false;
                            Invoke("ShowMsgUptodate", new object[0]);
                        }
                    }
                    else
                    {
                        Console.WriteLine("\n*** Received Software Updated Info *****\n");
                        Console.WriteLine("\n*** Build Number is {0} , UpdateURL is {1}", buildNo, sUpdateURL);
                        // An update is acted on only when both the build number and the URL are
                        // present.
                        if (!String.IsNullOrEmpty(buildNo) && !String.IsNullOrEmpty(sUpdateURL))
                        {
                            // If access is refused, the method returns here. The forced-log
                            // handling, capacity warnings and log-age checks below are skipped,
                            // but the finally block still requests machine info.
                            if (!AllowAccess(false, true))
                            {
                                return;
                            }

                            buildNo = buildNo.Trim();
                            sUpdateURL = sUpdateURL.Trim();


                            string sNewVer = string.Empty;
                            Forms.Update.UpdateManager.UpdateResult updateResult = Forms.Update.UpdateManager.UpdateResult.DoNothing;
                            try
                            {
                                // If `CheckUpdate` throws, the result stays `DoNothing`, which
                                // falls to the last branch and clears the update flag.
                                updateResult = _UpdateManager.CheckUpdate(buildNo, ref sNewVer);
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine("--- Exception while trying to call checkUpdate :\n{0}", ex);
                            }

                            // `NeedToDownload` starts the download. `RemindForUpdate` shows the
                            // update prompt if a version string came back. Download in progress or
                            // an offline update leave things as they are. Any other result clears
                            // the update flag.
                            if (updateResult == Forms.Update.UpdateManager.UpdateResult.NeedToDownload)
                            {
                                _UpdateManager.DownloadUpdate(sUpdateURL, buildNo);
                            }
                            else if (updateResult == Forms.Update.UpdateManager.UpdateResult.RemindForUpdate)
                            {
                                if (!string.IsNullOrEmpty(sNewVer))
                                {
                                    Invoke("ShowUpdateUI", new object[] { sNewVer });
                                }
                            }
                            else if (updateResult == Forms.Update.UpdateManager.UpdateResult.DownloadInProgress || updateResult == Forms.Update.UpdateManager.UpdateResult.UpdateAvailableOffline)
                            {
                            }
                            else
                            {
                                DalvoniaGUI.SetUpdateFlag(false);
                            }
                        }
                    }

                    // For any send-logs flag, logging is switched on if it was off and the
                    // forced-log marker is saved. The backup manager then reloads its log
                    // settings.
                    if (userFlags.IsSendLogsNoBackup || userFlags.IsSendLogsStartBackup || userFlags.IsSendLogsAfterDay)
                    {

                        UserFlags.FlagsNumbers forcedLogChanges = DalvoniaGUI.GetForcedLogsFlags();
                        bool startLog = false;
                        if (!_settingsObj._Configurations.EnableLog)
                        {
                            _settingsObj._Configurations.EnableLog = true;
                            _settingsObj.SaveConfig();
                            startLog = true;

                        }
                        DalvoniaGUI.SaveForcedLogs();

                        oBackupManager.vReloadLogSettings();

                        if (userFlags.IsSendLogsStartBackup)
                        {
                            // The backup restarts only when logging was just enabled, so the new
                            // run is logged. The server is then asked to reset the log flags using
                            // the machine info loaded from disk.
                            if (startLog)
                            {
                                oBackupManager.vAbortbackup(false);
                                oBackupManager.vStartBackup(ScanType.StateCheckManifest, true);
                                oBackupManager.vStartBackupNow();
                            }
                            ResetLogFlags resetLogsHandler = new ResetLogFlags();
                            resetLogsHandler.OnlineHandlerActionCompleteEvent += new OnlineHandlerBase.OnlineHandlerActionComplete(ResetLogsHandler_OnlineHandlerActionCompleteEvent);
                            MachineInfo mInfo = new MachineInfo();
                            mInfo.bloadMachineInfoFromDisk();
                            resetLogsHandler.vSendOnlineHandlerRequest(mInfo);
                        }

                    }

                    // Low-space warnings are recorded with the current time only when
                    // `IsNeedShowError` allows them, which keeps them from repeating.
                    if (isCapacityAlmostFull)
                    {
                        if (IsNeedShowError(DalvoniaErrorCodes.DrvWarning_HotStorageLow))
                        {
                            UpdateAndSaveErrors(DalvoniaErrorCodes.DrvWarning_HotStorageLow, System.DateTime.Now);

                            Console.WriteLine("Should show HotStorageLow Toast.....");
                        }
                    }

                    if (isColdCapacityAlmostFull)
                    {
                        if (IsNeedShowError(DalvoniaErrorCodes.DrvWarning_ColdStorageLow))
                        {
                            UpdateAndSaveErrors(DalvoniaErrorCodes.DrvWarning_ColdStorageLow, System.DateTime.Now);

                            Console.WriteLine("Should show ColdStorageLow Toast.....");
                        }
                    }

                    if (isResetMachineUsage)
                    {
                        oBackupManager.vAbortbackup(true);
                    }

                    // The forced-log age is measured from its creation time. For example, logs 90
                    // minutes old with a send span of 60 and a last send 70 minutes ago are sent,
                    // and the send time is saved. If the last send was 30 minutes ago, they are
                    // not sent.
                    DateTime endDate = DalvoniaGUI.GetForcedLogCreationDate();
                    if (endDate > DateTime.MinValue)
                    {
                        double minutes = (DateTime.UtcNow - endDate).TotalMinutes;


                        if (minutes > 1)
                        {
                            if (Settings.GetInstance()._Configurations.LastForcedLogsSent == DateTime.MinValue
                            || (DateTime.UtcNow - Settings.GetInstance()._Configurations.LastForcedLogsSent).TotalMinutes >= Settings.GetInstance().ForcedLogsSendSpanInMinutes()
                            )
                            {
                                //send the Logs
                                CoreStaticMembers.ologger.LogToFile("Log interval passed.. Must send log. Last time logs sent: " + Settings.GetInstance()._Configurations.LastForcedLogsSent);

                                try
                                {
                                    ForcedLogsManager logManager = new ForcedLogsManager();
                                    logManager.SendLogs();
                                    Settings.GetInstance()._Configurations.LastForcedLogsSent = DateTime.UtcNow;
                                    Settings.GetInstance().SaveConfig();
                                }
                                catch (Exception ex)
                                {
                                    CoreStaticMembers.ologger.LogException("Exception while sending forced logs");
                                    CoreStaticMembers.ologger.LogException("Exception: ", ex);
                                }
                            }
                        }

                        // Once the logs are at least the keep span old, they are deleted, logging
                        // is switched off and the backup manager reloads its log settings.
                        if (minutes >= Settings.GetInstance().ForcedLogsKeepSpanInMinutes())
                        {
                            DalvoniaGUI.DeleteForcedLogs();
                            _settingsObj._Configurations.EnableLog = false;
                            _settingsObj.SaveConfig();
                            oBackupManager.vReloadLogSettings();
                        }
                    }
                }
                catch (Exception ex)
                {
                    CoreStaticMembers.ologger.LogException("Exception while parsing user flags", ex);
                }
                finally
                {
                    GetUserMachinesInfo();
                }
            }
        }
        static void SendLogs()
        {

        }



        static void ResetLogsHandler_OnlineHandlerActionCompleteEvent(string sXMLResponse)
        {
        }

        #endregion
        #region Update Dialog
        /// <summary>
        /// Instance entry that marshals showing the update dialog onto the UI thread through
        /// `Invoke`, passing the URL and build number.
        /// </summary>
        void ShowUpdateDialog(string sURL, string sBuild)
        {
            Invoke("ShowUpdateDialogDelegate", new object[] { sURL, sBuild });
        }
        #endregion
    }
}
