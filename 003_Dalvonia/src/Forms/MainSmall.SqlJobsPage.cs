using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Xml;
using ZetaLongPaths;
using Dalvonia.CommonTypes;
using Platforms;

namespace Dalvonia.Forms
{
    public partial class MainSmall : Form
    {
        private void LoadSQLPage()
        {
            LoadSQLColors();

            if (_bIsNetBookMode)
                ShowScrollBars();

            if (ServersGrid == null)
            {
                return;
            }

            if (!objBkp.SQLServerInstalled)
            {
                DialogResult dialogResult = GHelper.GMessageBox(GHelper.GetResourceString("SQL_NOT_INSTALLED", true),
                    GHelper.GetResourceString("APP_TITLE", true), MessageBoxButtons.OK,
                    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);


                if (dialogResult == DialogResult.OK || dialogResult == DialogResult.Cancel ||
                    dialogResult == DialogResult.Abort || (Int32)dialogResult == 0)
                {

                    GotoPage(MainSmall.Pages.PanelDashboard);
                }

                return;
            }
            #region V3417


            _originalJobs.Clear();

            ServersGrid.Rows.Clear();
            ServersGrid.Refresh();

            // Load SQL jobs and display them in the control.
            string jobSettingsPath = Settings.GetInstance()._DalvoniaPaths.SQLJobSettingsPath;


            SQLManagerObj.vLoadXMLfiles(jobSettingsPath, true);

            Dictionary<string, List<SQLBackupManager.BkpScheduleClass>> lstAllJobs = SQLBackupManager.SQLBackupManager.LstAllJobs;


            foreach (string j in new List<string>(lstAllJobs.Keys))
            {
                List<SQLBackupManager.BkpScheduleClass> jobs = lstAllJobs[j];
                List<string> DBs = new List<string>();

                #region Create new DataGrig row added to control

                var ServerDBs = string.Empty;

                foreach (KeyValuePair<string, List<string>> dic in jobs[0].ServerDBs)
                {
                    ServerDBs = dic.Key;
                    DBs = dic.Value;
                }

                DataGridViewRow row = new DataGridViewRow();
                row.CreateCells(ServersGrid);

                var srvDBs = ServerDBs + ": " + string.Join(", ", DBs);

                row.Cells[1].Value = srvDBs;
                row.Cells[2].Value = jobs[0].JobID;

                _originalJobs.Add(Platform.ComputeHashEx(srvDBs));

                ServersGrid.Rows.Add(row);

                using (System.Drawing.Graphics graphics = CreateGraphics())
                {
                    float dotsPerSquareUnit = 35 / (72.0f / graphics.DpiX);
                    graphics.Dispose();

                    row.Height = (int)dotsPerSquareUnit;
                }
                #endregion
            } // foreach

            foreach (DataGridViewRow row in ServersGrid.Rows)
            {
                row.ReadOnly = true;
            }

            if (ServersGrid.Rows.Count > 0)
            {
                ((DataGridViewCheckBoxCell)ServersGrid.Rows[0].Cells[0]).Value = true;
          
            }       
            #endregion
        }

        private void btnSQLCancel_Click(object sender, EventArgs e)
        {
            if (Terminator) // all changes
            {
                Terminator = false;
                DalvoniaGUI.oBackupManager.AbortSQLBackup();
                DalvoniaGUI.oBackupManager.vStartSQLBackup();

                SQLBackupManager.SQLPendingBackups.Instance().RetrieveAllPendingJobs();

            }
            GotoPage(Pages.PanelDashboard);
        }

        private void btnSQLEdit_Click(object sender, EventArgs e)
        {
            if (ServersGrid.Rows.Count == 0 || ServersGrid.Rows == null)
                return;

            if (ServersGrid.SelectedCells.Count > 0)
            {
                selectedrowindex = ServersGrid.SelectedCells[0].RowIndex;
                this.selectedRow = ServersGrid.Rows[selectedrowindex];
                this.guid = Convert.ToString(selectedRow.Cells[2].Value);
            }

            this.isEdit = true;
            txtManualPath.Text = string.Empty;
            this.LoadSQLSettings(guid);
            btnSQLScheduleFinish.Enabled = true;

            btnSQLScheduleFinish.Image = (Image)GHelper.GetResourceImage("IMG_DONE", this);
            GotoPage(Pages.PanelSQLSchedule);
        }

        private void btnSQLRemove_Click(object sender, EventArgs e)
        {
            if (ServersGrid.Rows.Count == 0 || ServersGrid.Rows == null)
                return;

            DialogResult dlgResult = GHelper.GMessageBox(GHelper.GetResourceString("IDS_DELETEJOB_WARNING", true),
                         GHelper.GetResourceString("APP_TITLE", true), MessageBoxButtons.OKCancel,
                         MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

            if (dlgResult == DialogResult.OK)
            {
                Terminator = true;
                string jobId = "";

                if (ServersGrid.SelectedCells.Count > 0)
                {
                    selectedrowindex = ServersGrid.SelectedCells[0].RowIndex;
                    jobId = Convert.ToString(ServersGrid.Rows[selectedrowindex].Cells[2].Value);
                    ServersGrid.Rows.RemoveAt(selectedrowindex);
                }

                // remove xml on disk.
                string file = Settings.GetInstance()._DalvoniaPaths.SQLJobSettingsPath + jobId + ".xml";
                if (ZlpIOHelper.FileExists(file))
                    ZlpIOHelper.DeleteFile(file);
                SQLScheduler.DeleteCompleteJob(jobId);

                // remove from DB
                if (!SQLBackupManager.SQLBackupDB.Instance().TryRemoveItem(jobId))
                {
                    CoreStaticMembers.ologger.LogException("Failed to remove job from DB");
                }

                // Remove from the Manager main list

                if (SQLBackupManager.SQLBackupManager.LstAllJobs.ContainsKey(jobId))
                    SQLBackupManager.SQLBackupManager.LstAllJobs.Remove(jobId);

                if (ServersGrid.Rows.Count > 0)
                {
                    ((DataGridViewCheckBoxCell)ServersGrid.Rows[0].Cells[0]).Value = true;

                }

            }
            else
            {
                return;
            }
        }

        private void btnSQLAddJob_Click(object sender, EventArgs e)
        {
            dgvServerDBs.DataSource = null;
            if (!objBkp.SQLServerInstalled)
            {
                GHelper.GMessageBox(GHelper.GetResourceString("BACKUP_SQL_ERROR", true),
                     GHelper.GetResourceString("APP_TITLE", true), MessageBoxButtons.OK,
                     MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
            else
            {
                bFromBackBtn = false;
                IsNewJob = true;
                GotoPage(Pages.PanelSQLDatabases);
            }
        }

        private void InitSQLFooterButtons()
        {
            btnSQLCancel.Dock = DockStyle.Right;
            btnSQLCancel.Padding = new Padding(0, 0, 0, 0);
            btnSQLCancel.FlatAppearance.BorderSize = 0;
            btnSQLCancel.BackColor = Color.Transparent;
            btnSQLCancel.FlatStyle = FlatStyle.Flat;
            btnSQLCancel.AutoSize = true;
            btnSQLCancel.ForeColor = Color.White;
            btnSQLCancel.Image = (Image)GHelper.GetResourceImage("IMG_DONE", this);
            btnSQLCancel.ImageAlign = ContentAlignment.MiddleLeft;
            btnSQLCancel.BackgroundImageLayout = ImageLayout.Center;
            btnSQLCancel.Text = GHelper.GetResourceString("DONE", true);
            btnSQLCancel.TextImageRelation = TextImageRelation.TextBeforeImage;
            btnSQLCancel.TextAlign = ContentAlignment.MiddleLeft;
            btnSQLCancel.Cursor = Cursors.Hand;
            btnSQLCancel.FlatAppearance.MouseDownBackColor = Color.Transparent;
            btnSQLCancel.FlatAppearance.MouseOverBackColor = Color.FromArgb(56, 56, 56);
            toolTip1.SetToolTip(btnSQLCancel, GHelper.GetResourceString("DONE", true));
        }

        private void LoadSQLSettings(string guid)
        {
            //  Load XML to set the control values.
            string jobSettingsPath = Settings.GetInstance()._DalvoniaPaths.SQLJobSettingsPath + guid + ".xml";

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(jobSettingsPath);
                SQLBackupManager.BkpScheduleClass[] arrJobs = new SQLBackupManager.BkpScheduleClass().arrLoadXML(xmlDoc);
                SQLBackupManager.BkpScheduleComp objBkpComp = new SQLBackupManager.BkpScheduleComp();
                SQLBackupManager.BkpScheduleDiff objBkpDiff = new SQLBackupManager.BkpScheduleDiff();
                SQLBackupManager.BkpScheduleTrans objBkpTrans = new SQLBackupManager.BkpScheduleTrans();
                for (int i = 0; i < arrJobs.Length; i++)
                {
                    switch (arrJobs[i].BkpType)
                    {
                        case SQLBackupManager.SharedClass.BackupType.COMPLETE:
                            objBkpComp = (SQLBackupManager.BkpScheduleComp)arrJobs[i];
                            break;
                        case SQLBackupManager.SharedClass.BackupType.DIFFERENTIAL:
                            objBkpDiff = (SQLBackupManager.BkpScheduleDiff)arrJobs[i];
                            break;
                        case SQLBackupManager.SharedClass.BackupType.TRANSACTIONLOG:
                            objBkpTrans = (SQLBackupManager.BkpScheduleTrans)arrJobs[i];
                            break;
                    }
                }

                RunNow = objBkpComp.RunNow;

                var backupLocation = "Dalvonia_SQLBackup";
                if (_settingsObj._brandingVars.IsBranded)
                    backupLocation = backupLocation.Replace("Dalvonia", _settingsObj._brandingVars.ProductName);
                var DefaultStoragePath = "";
                DefaultStoragePath = ZlpPathHelper.Combine(cmbLocalDrives.SelectedValue.ToString(), backupLocation);

                if (objBkpComp.Location.Length > 3 && String.Compare(objBkpComp.Location, 2, DefaultStoragePath, 2, DefaultStoragePath.Length - 3) == 0)
                {
                    rbLocalPath.Checked = true;
                    rbManualPath.Checked = false;
                    txtManualPath.Enabled = false;

                    string rtnDrive = objBkpComp.Location.Split('\\')[0] + "\\";
                    cmbLocalDrives.SelectedIndex = cmbLocalDrives.FindString(rtnDrive);
                }
                else
                {
                    rbLocalPath.Checked = false;
                    rbManualPath.Checked = true;
                    txtManualPath.Enabled = true;
                    txtManualPath.Text = objBkpComp.Location;
                }

                rbRunEveryHours.Checked = objBkpComp.RunEveryHours;
                prevRunEveryCompState = rbRunEveryHours.Checked;
                rbRunDaily.Checked = objBkpComp.RunDaily;
                rbRunWeekly.Checked = objBkpComp.RunWeekly;
                rbRunMonthly.Checked = objBkpComp.RunMonthly;
                rbRunOnce.Checked = objBkpComp.RunOnce;
                rbRunatWinLog.Checked = objBkpComp.RunatWinLog;
                if (rbRunEveryHours.Checked)
                {
                    cmbEveryHours.SelectedValue = objBkpComp.EveryHours;
                    cmbEveryMins.SelectedValue = objBkpComp.EveryMins;
                    cbMon.Checked = objBkpComp.IsMon;
                    cbTue.Checked = objBkpComp.IsTue;
                    cbWed.Checked = objBkpComp.IsWed;
                    cbThur.Checked = objBkpComp.IsThur;
                    cbFri.Checked = objBkpComp.IsFri;
                    cbSat.Checked = objBkpComp.IsSat;
                    cbSun.Checked = objBkpComp.IsSun;
                }
                else if (rbRunDaily.Checked)
                {
                    cmbDailyAMPM.SelectedValue = Convert.ToInt32(objBkpComp.DailyAMPM);
                    cmbDailyHours.SelectedValue = objBkpComp.DailyHours;
                    cmbDailyMins.SelectedValue = objBkpComp.DailyMins;
                }
                else if (rbRunWeekly.Checked)
                {
                    cmbWeeklyAMPM.SelectedValue = Convert.ToInt32(objBkpComp.WeeklyAMPM);
                    cmbWeeklyHours.SelectedValue = objBkpComp.WeeklyHours;
                    cmbWeeklyMins.SelectedValue = objBkpComp.WeeklyMins;
                    cbWMon.Checked = objBkpComp.IsWMon;
                    cbWTue.Checked = objBkpComp.IsWTue;
                    cbWWed.Checked = objBkpComp.IsWWed;
                    cbWThur.Checked = objBkpComp.IsWThur;
                    cbWFri.Checked = objBkpComp.IsWFri;
                    cbWSat.Checked = objBkpComp.IsWSat;
                    cbWSun.Checked = objBkpComp.IsWSun;
                }
                else if (rbRunMonthly.Checked)
                {
                    cmbMonthlyAMPM.SelectedValue = Convert.ToInt32(objBkpComp.MonthlyAMPM);
                    cmbMonthlyHours.SelectedValue = objBkpComp.MonthlyHours;
                    cmbMonthlyMins.SelectedValue = objBkpComp.MonthlyMins;
                    cmbDays.SelectedValue = Convert.ToInt32(objBkpComp.Days);
                    cmbRunMonthOn.SelectedValue = Convert.ToInt32(objBkpComp.RunMonthOn);
                }
                else if (rbRunOnce.Checked)
                {
                    tbRunOnceDate.Text = objBkpComp.RunOnceDate.ToShortDateString();
                    RunOnceDate = new DateTime(objBkpComp.RunOnceDate.Year, objBkpComp.RunOnceDate.Month, objBkpComp.RunOnceDate.Day);
                }
                cbDBDiff.Checked = objBkpDiff.IsDBDiff;
                if (cbDBDiff.Checked)
                {
                    rbRunEveryHoursDiff.Checked = objBkpDiff.RunEveryHoursDiff;
                    prevRunEveryDiffState = rbRunEveryHoursDiff.Checked;
                    rbRunDailyDiff.Checked = objBkpDiff.RunDailyDiff;
                    rbRunWeeklyDiff.Checked = objBkpDiff.RunWeeklyDiff;
                    if (rbRunEveryHoursDiff.Checked)
                    {
                        cmbRunEveryHoursDiff.SelectedValue = objBkpDiff.RunEveryHoursDiffVal;
                        cmbRunEveryMinsDiff.SelectedValue = objBkpDiff.RunEveryMinsDiffVal;
                        cbMonDiff.Checked = objBkpDiff.IsMonDiff;
                        cbTueDiff.Checked = objBkpDiff.IsTueDiff;
                        cbWedDiff.Checked = objBkpDiff.IsWedDiff;
                        cbThurDiff.Checked = objBkpDiff.IsThurDiff;
                        cbFriDiff.Checked = objBkpDiff.IsFriDiff;
                        cbSatDiff.Checked = objBkpDiff.IsSatDiff;
                        cbSunDiff.Checked = objBkpDiff.IsSunDiff;
                    }
                    else if (rbRunDailyDiff.Checked)
                    {
                        cmbRunDailyAMPMDiff.SelectedValue = Convert.ToInt32(objBkpDiff.RunDailyAMPMDiff);
                        cmbRunDailyHoursDiff.SelectedValue = objBkpDiff.RunDailyHoursDiff;
                        cmbRunDailyMinsDiff.SelectedValue = objBkpDiff.RunDailyMinsDiff;
                    }
                    else if (rbRunWeeklyDiff.Checked)
                    {
                        cmbRunWeeklyAMPMDiff.SelectedValue = Convert.ToInt32(objBkpDiff.RunWeeklyAMPMDiff);
                        cmbRunWeeklyHoursDiff.SelectedValue = objBkpDiff.RunWeeklyHoursDiff;
                        cmbRunWeeklyMinsDiff.SelectedValue = objBkpDiff.RunWeeklyMinsDiff;
                        cbMonRunWeeklyDiff.Checked = objBkpDiff.MonRunWeeklyDiff;
                        cbTueRunWeeklyDiff.Checked = objBkpDiff.TueRunWeeklyDiff;
                        cbWedRunWeeklyDiff.Checked = objBkpDiff.WedRunWeeklyDiff;
                        cbThurRunWeeklyDiff.Checked = objBkpDiff.ThurRunWeeklyDiff;
                        cbFriRunWeeklyDiff.Checked = objBkpDiff.FriRunWeeklyDiff;
                        cbSatRunWeeklyDiff.Checked = objBkpDiff.SatRunWeeklyDiff;
                        cbSunRunWeeklyDiff.Checked = objBkpDiff.SunRunWeeklyDiff;
                    }
                }

                cbTrans.Checked = objBkpTrans.Trans;
                if (cbTrans.Checked)
                {
                    rbRunEveryHoursTrans.Checked = objBkpTrans.RunEveryHoursTrans;
                    prevRunEveryTransState = rbRunEveryHoursTrans.Checked;
                    rbRunDailyTrans.Checked = objBkpTrans.RunDailyTrans;
                    rbRunWeeklyTrans.Checked = objBkpTrans.RunWeeklyTrans;
                    if (rbRunEveryHoursTrans.Checked)
                    {
                        cmbRunEveryHoursTrans.SelectedValue = objBkpTrans.RunEveryHoursTransVal;
                        cmbRunEveryMinsTrans.SelectedValue = objBkpTrans.RunEveryMinsTrans;
                        cbMonTran.Checked = objBkpTrans.MonTran;
                        cbTueTran.Checked = objBkpTrans.TueTran;
                        cbWedTran.Checked = objBkpTrans.WedTran;
                        cbThurTran.Checked = objBkpTrans.ThurTran;
                        cbFriTran.Checked = objBkpTrans.FriTran;
                        cbSatTran.Checked = objBkpTrans.SatTran;
                        cbSunTran.Checked = objBkpTrans.SunTran;
                    }
                    else if (rbRunDailyTrans.Checked)
                    {
                        cmbRunDailyAMPMTrans.SelectedValue = Convert.ToInt32(objBkpTrans.RunDailyAMPMTrans);
                        cmbRunDailyHoursTrans.SelectedValue = objBkpTrans.RunDailyHoursTrans;
                        cmbRunDailyMinsTrans.SelectedValue = objBkpTrans.RunDailyMinsTrans;
                    }
                    else if (rbRunWeeklyTrans.Checked)
                    {
                        cmbRunWeeklyAMPMTrans.SelectedValue = Convert.ToInt32(objBkpTrans.RunWeeklyAMPMTrans);
                        cmbRunWeeklyHoursTrans.SelectedValue = objBkpTrans.RunWeeklyHoursTrans;
                        cmbRunWeeklyMinsTrans.SelectedValue = objBkpTrans.RunWeeklyMinsTrans;
                        cbMonWeeklyTran.Checked = objBkpTrans.MonWeeklyTran;
                        cbTueWeeklyTran.Checked = objBkpTrans.TueWeeklyTran;
                        cbWedWeeklyTran.Checked = objBkpTrans.WedWeeklyTran;
                        cbThurWeeklyTran.Checked = objBkpTrans.ThurWeeklyTran;
                        cbFriWeeklyTran.Checked = objBkpTrans.FriWeeklyTran;
                        cbSatWeeklyTran.Checked = objBkpTrans.SatWeeklyTran;
                        cbSunWeeklyTran.Checked = objBkpTrans.SunWeeklyTran;
                    }
                }

                if (!rbRunOnce.Checked)
                    tbRunOnceDate.Text = "";
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("Failed loading MSSQL settings", ex);
            }
        }

        private void InitSQLDatabasesFonts(string fontFamily)
        {
            // init fonts
            Font buttonsFont = new Font(fontFamily, 13f, FontStyle.Regular, GraphicsUnit.Point);
            btnSQLDBBack.Font = buttonsFont;
            btnSQLDBNext.Font = buttonsFont;
            lblSelectDB.Font = new Font(fontFamily, 12f, FontStyle.Regular, GraphicsUnit.Point);
            lblSQLDBTitle.Font = new Font(fontFamily, 16f, FontStyle.Regular, GraphicsUnit.Point);
        }

        private void InitSQLDatabasesPage()
        {
            pnlSQLDatabases.Visible = false;
            SQLManagerIcon.BackgroundImage = (Image)GHelper.GetResourceImage("PAGE_TITLE_DATABASE_ICON", this);
            BkpJobSettingsIcon.BackgroundImage = (Image)GHelper.GetResourceImage("PAGE_TITLE_DATABASE_ICON", this);
            ServerNameIcon.BackgroundImage = (Image)GHelper.GetResourceImage("SERVER_NAME_ICON", this);

            lblSQLDBTitle.Text = GHelper.GetResourceString("SQL_MANAGER_TITLE", true);
            lblSelectDB.Text = GHelper.GetResourceString("SELECT_DATABASE", true);
            lblServerName.Text = GHelper.GetResourceString("SERVER_NAME", true);
            lblSelectedDBs.Text = GHelper.GetResourceString("SELECTED_DBS", true);
            lblSelectedDBsSize.Text = GHelper.GetResourceString("SELECTED_DBS_SIZE", true);
            rdInstantStorage.Text = GHelper.GetResourceString("INSTANT_STORAGE", true);
            rdColdStorage.Text = GHelper.GetResourceString("COLD_STORAGE", true);

            dgvServerDBs.Left = 25;


            dgvServerDBs.Top = lblSelectDB.Top + lblSelectDB.Height + WmPaint;
            dgvServerDBs.Width = this.Width - 2 * dgvServerDBs.Left;

            dgvServerDBs.Height = (pnlSQLDatabases.Height - (dgvServerDBs.Top + (pnlSQLDatabases.Height - rdInstantStorage.Location.Y))) - 25;

            // init footer
            pnlSQLDBFooter.Dock = DockStyle.Bottom;
            using (System.Drawing.Graphics graphics = CreateGraphics())
            {
                float dotsPerSquareUnit = 40 / (72.0f / graphics.DpiX);
                graphics.Dispose();

                pnlSQLScheduleFooter.Height = (int)dotsPerSquareUnit;
            }

            pnlSQLDBFooter.BackColor = Color.FromArgb(38, 38, 38);

            // init icons and labels
            ServerNameIcon.Location = new System.Drawing.Point(lblServerName.Location.X + lblServerName.Width + 2, ServerNameIcon.Location.Y);
            lblServer.Location = new System.Drawing.Point(ServerNameIcon.Location.X + ServerNameIcon.Width + 2, lblServer.Location.Y);

            lblCheckedDBs.Left = lblSelectedDBs.Right + 4;
            lblCheckedDBsSize.Left = lblSelectedDBsSize.Right + 4;

            // init buttons
            InitSQLDBFooterButtons();

        }
        

        private void LoadSQLDatabasesPage()
        {
            lblServer.Text = "";

			if (_bIsNetBookMode)
                ShowScrollBars();

            if (!isEdit)
            {
                rdInstantStorage.Checked = true;
                rdColdStorage.Checked = false;
            }

            if (!bFromBackBtn)
            {
                lstCheckedDBs.Clear();
                foreach (DataGridViewRow row in dgvServerDBs.Rows)
                {
                    row.Cells[(int)enumDGServerDBsIndex.Checked].Value = false;
                }                
                lblCheckedDBs.Text = "0";
                lblCheckedDBsSize.Text = "0";
                lblCheckedDBsSizeHidden.Text = "0";
            }

            List<string> lstServers = objServer.findLocalServers();
            if (lstServers != null)
            {
                sqlServerNames = lstServers.ToArray();
            }
            LoadAuthenticator();
        }

        private bool VerifyAuthenticationOnDisk()
        {
            SQLBackupManager.ServerAuth dlgAuthentication = new SQLBackupManager.ServerAuth();

            var olFile = new ZlpFileInfo(Settings.GetInstance()._DalvoniaPaths.SQLServerAuthenticationXmlPath);
            if (olFile.Exists)
            {
                string authenticationFileBufferString = "";
                Settings.LoadSecureFile(Settings.GetInstance()._DalvoniaPaths.SQLServerAuthenticationXmlPath, Settings.GetInstance()._MK, ref authenticationFileBufferString);

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(authenticationFileBufferString);

                foreach (XmlNode childNode in xmlDoc.DocumentElement.ChildNodes)
                {
                    if (childNode.Name == "Server" && childNode.HasChildNodes)
                    {
                        lblServer.Text = childNode.Attributes["Name"].Value;
                        dlgAuthentication.ServerName = childNode.Attributes["Name"].Value;

                        foreach (XmlNode childNode2 in childNode)
                        {
                            if (childNode2.Name == "AuthType")
                            {

                                if (childNode2.InnerText == "WindowsAuthentication")
                                {
                                    dlgAuthentication.AuthType = SQLBackupManager.SharedClass.AuthenticationType.WINDOWS_AUTHENTICATION;
                                    dlgAuthentication.Username = "";
                                    dlgAuthentication.Password = "";
                                }
                                else if (childNode2.InnerText == "SQLServerAuthentication")
                                {
                                    dlgAuthentication.AuthType = SQLBackupManager.SharedClass.AuthenticationType.SQL_SERVER_AUTHENTICATION;
                                }
                            }
                            else if (childNode2.Name == "Username")
                                dlgAuthentication.Username = childNode2.InnerText.ToString();
                            else if (childNode2.Name == "Password")
                                dlgAuthentication.Password = childNode2.InnerText.ToString();
                        }
                    }
                }



                if (dlgAuthentication.AuthType == SQLBackupManager.SharedClass.AuthenticationType.SQL_SERVER_AUTHENTICATION)
                {

                    if (!objBkp.sConnectToServer(dlgAuthentication).IsSucceeded)
                        return false;

                }

                LaunchDatabaseLoaderThread(dlgAuthentication);

                return true;
            }

            return false;
        }

        private void LoadAuthenticator()
        {
            if (dlgAuthentication == null)
            {
                dlgAuthentication = new SQLRunNow.ServerAuthentication(sqlServerNames);
                dlgAuthentication.StartPosition = FormStartPosition.CenterParent;
                dR = dlgAuthentication.ShowDialog();
            }
            if (dR == DialogResult.OK)
            {
                SQLBackupManager.ServerAuth loginInfo = new SQLBackupManager.ServerAuth();
                if (dlgAuthentication.Server.Contains(Environment.MachineName))
                {
                    IsLocal = true;
                }
                else
                {
                    IsLocal = false;
                }

                loginInfo.ServerName = dlgAuthentication.Server;
                if (dlgAuthentication.Authentication == SQLBackupManager.SharedClass.AuthenticationType.SQL_SERVER_AUTHENTICATION)
                {
                    loginInfo.AuthType = SQLBackupManager.SharedClass.AuthenticationType.SQL_SERVER_AUTHENTICATION;
                    loginInfo.Username = dlgAuthentication.Login;
                    loginInfo.Password = dlgAuthentication.Password;
                }
                else
                {
                    loginInfo.AuthType = SQLBackupManager.SharedClass.AuthenticationType.WINDOWS_AUTHENTICATION;
                    loginInfo.Username = "";
                    loginInfo.Password = "";
                }
                serverControl.ServerName = dlgAuthentication.Server;
                this.lblServer.Text = dlgAuthentication.Server;

                LaunchDatabaseLoaderThread(loginInfo);

                serversAuthDic.Clear();
                serversAuthDic.Add(dlgAuthentication.Server, loginInfo);
                string authenticationFilePath = "";
                authenticationFilePath = Settings.GetInstance()._DalvoniaPaths.SQLServerAuthenticationXmlPath;
                XmlDocument doc = loginInfo.LoadXMLDocument();
                if (doc.DocumentElement == null)
                {
                    doc = new XmlDocument();
                    doc.LoadXml("<Servers></Servers>");
                }
                loginInfo.vSaveXML(dlgAuthentication.Server, doc);
                doc.PreserveWhitespace = true; //preserve the whitespaces and newlines while writing
                Settings.SaveSecureFile(authenticationFilePath, Settings.GetInstance()._MK, doc.InnerXml, null);

                ReleaseAuthenticator();
            }
            else if (dR == DialogResult.Abort || dR == DialogResult.Cancel)
            {
                ReleaseAuthenticator();
                GotoPage(Pages.PanelSQL);
                dgvServerDBs.DataSource = null;
                dgvServerDBs.Rows.Clear();
                dgvServerDBs.Refresh();
            }
        }


        private void LaunchDatabaseLoaderThread(SQLBackupManager.ServerAuth AuthObj)
        {
            dgvServerDBs.Enabled = false;
            DatabaseLoader = new Thread(() => AquireDatabases(AuthObj))
            {
                Name = "DatabaseLoader",
                IsBackground = true
            };

            DatabaseLoader.Start();
        }

        private void AquireDatabases(SQLBackupManager.ServerAuth loginInfo)
        {
            DataTable dtDatabases = new DataTable();


            try
            {
                if (!objBkp.BuildConnectionString(loginInfo))
                {
                    CoreStaticMembers.ologger.LogError("Failed building SQL Server connection string");
                    return;
                }

                dtDatabases = objBkp.GetDBsSize(loginInfo.ServerName);
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException(ex.Message, ex);
                return;
            }
            finally
            {
                LoadDatabasesinControl(dtDatabases, null);
            }
        }

        private void LoadDatabasesinControl(DataTable dtDatabases, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new WorkerCompleteDelegate(LoadDatabasesinControl), dtDatabases, e);
                    return;
                }

                if (DatabaseLoader.IsAlive || DatabaseLoader.ThreadState == System.Threading.ThreadState.Running)
                    vBindDG(dtDatabases);

                if (bFromBackBtn)
                {
                    foreach (DataGridViewRow row in dgvServerDBs.Rows)
                    {
                        string Database = Convert.ToString(row.Cells[(int)enumDGServerDBsIndex.DatabaseName].Value);

                        foreach (string checkedDatabase in lstCheckedDBs)
                        {
                            if (Database == checkedDatabase)
                            {
                                row.Cells[(int)enumDGServerDBsIndex.Checked].Value = true;
                                break;
                            }
                        }
                    }
                }
                this.Invalidate();
            }
            catch (Exception)
            {
            }
            finally
            {
                dgvServerDBs.Enabled = true;
            }
        }

        private void btnSQLDBBack_Click(object sender, EventArgs e)
        {
            isEdit = false;
            GotoPage(Pages.PanelSQL);
            dgvServerDBs.DataSource = null;
            dgvServerDBs.Rows.Clear();
            dgvServerDBs.Refresh();
        }

        private void btnSQLDBNext_Click(object sender, EventArgs e)
        {
            SelectedDatabasesList.Clear();
            lstCheckedDBs.Clear();
            newDicSrvDbs.Clear();

            foreach (DataGridViewRow row in dgvServerDBs.Rows)
            {
                if (Convert.ToBoolean(row.Cells[(int)enumDGServerDBsIndex.Checked].Value))
                    lstCheckedDBs.Add(row.Cells[(int)enumDGServerDBsIndex.DatabaseName].Value.ToString());
            }
            if (lstCheckedDBs.Count <= 0)
            {
                GHelper.GMessageBox(GHelper.GetResourceString("BACKUP_DATABASE_ERROR", true),
                    GHelper.GetResourceString("APP_TITLE", true), MessageBoxButtons.OK,
                    MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                return;
            }
            newDicSrvDbs.Add(lblServer.Text, lstCheckedDBs);

            btnSQLScheduleFinish.Enabled = true;
            btnSQLScheduleFinish.Image = (Image)GHelper.GetResourceImage("IMG_DONE", this);
            GotoPage(Pages.PanelSQLSchedule);
        }
      
    }
}
