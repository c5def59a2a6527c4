/*
 * Lays out, themes and sets up parts of the main form: the hot and cold storage bars on the OCR
 * page, the busy and idle looks of the OCR navigation buttons, and the SQL page's colors, fonts,
 * DPI-scaled sizes and job grid. Which storage bars show depends on the free-account flag and the
 * two storage quotas in _settingsObj._OnlineSettings, and the Intelli settings can then hide
 * either bar. _settingsObj._State picks whether the OCR buttons read Save/Cancel or Next/Back, and
 * the working and idle methods flip the shared bIsDSIdle flag. InitSQLPage has to size ServersGrid
 * before it places the action buttons, because their positions are measured from the grid's edges.
 */
#define _SZ_CLIENT_

#define _FALSE_

#undef _FALSE_
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Diagnostics.CodeAnalysis;

using Dalvonia.Theme;

namespace Dalvonia.Forms {
    public partial class MainSmall : Form {
        /// <summary>
        /// Places the OCR storage bars inside their container in four steps: size and center the
        /// container, work out a base bar width, pick which bars to show from the account type and
        /// quotas, then let the Intelli settings hide bars.
        /// </summary>
        void OrganizeStoragesBarsInOCR()
        {
            // The container's Width must be set before the next line, because centering reads it;
            // the container ends up 40 pixels narrower than the selection panel.
            pnlDStorageContainerMainOCR.Width = pnlDataselection.Width - 40;
            //PANEL STORAGE SIZES CONTAINER FOR SCREEN BUT POSITION AFRER CALCULATING  THE WIDTH
            pnlDStorageContainerMainOCR.Location = new Point(pnlDataselection.Width / 2 - pnlDStorageContainerMainOCR.Width / 2, pnlDStorageContainerMainOCR.Top);

            //WHEN BOTH ARE VISIBLE IF IT IS NOT INTELLI AND FREE ACC
            int iBarHotSpaceWidth = pnlDStorageContainerMainOCR.Width / 3 - pnlDStorageContainerMainOCR.Left * 2 - 5;
            // Both bars start at the same base width, which uses the container's Left as set by
            // the centering above. For example, a selection panel 640 wide gives a container 600
            // wide at Left 20, so each bar is 600/3 - 40 - 5 = 155.
            int iBarColdSpaceWidth = pnlDStorageContainerMainOCR.Width / 3 - pnlDStorageContainerMainOCR.Left * 2 - 5;

            // A paid account with both a hot and a cold quota shows both bars side by side, with
            // the cold icon and bar placed to the right of the hot bar.
            if (!_bIsFreeAccount && _settingsObj._OnlineSettings.TotalSpaceAccount > 0 && _settingsObj._OnlineSettings.TotalColdStorageAccount > 0)
            {
                ImgSpaceIconOCR.Visible = true;
                pnlSpaceOCR.Visible = true;
                lblSizeTotalOCR.Visible = true;
                ImgSpaceIconColdOCR.Visible = true;
                pnlSpaceColdOCR.Visible = true;
                lblSizeTotalColdOCR.Visible = true;

                // AutoSize is turned off so the widths set at the end of the method are not
                // replaced by the panels' own sizing.
                pnlSpaceOCR.AutoSize = false;
                pnlSpaceColdOCR.AutoSize = false;
                // The cold icon goes at the hot bar's right edge plus the container's left offset
                // plus 3, on the same row as the hot bar.
                ImgSpaceIconColdOCR.Location = new Point(pnlSpaceOCR.Right + pnlDStorageContainerMainOCR.Left+3, pnlSpaceOCR.Top);
                pnlSpaceColdOCR.Location = new Point(ImgSpaceIconColdOCR.Right + 10, pnlSpaceOCR.Top);
                // spaceBetween is container width minus cold bar right minus button width, so
                // adding it back puts the button flush with the container's right edge. For
                // example, with width 600, cold bar right 420 and button 100, the gap is 80 and
                // Left becomes 500.
                int spaceBetween = pnlDStorageContainerMainOCR.Width - pnlSpaceColdOCR.Right - btnBuyMoreSpaceOCR.Width;
                btnBuyMoreSpaceOCR.Left = pnlSpaceColdOCR.Right + spaceBetween;
                lblSizeTotalColdOCR.Left = pnlSpaceColdOCR.Left;
                // The right anchor keeps the button against the container's right edge when the
                // container is resized.
                btnBuyMoreSpaceOCR.Anchor = AnchorStyles.Right;
                // The conflicted-items label sits just below the cold total label, lined up with
                // the cold bar, and its link goes 5 pixels to its right.
                lblConflectedItemsOCR.Location = new Point(pnlSpaceColdOCR.Left, lblSizeTotalColdOCR.Bottom - 1);
                lnkLearnMoreConflictedOCR.Location = new Point(lblConflectedItemsOCR.Right + 5, lblConflectedItemsOCR.Top - 1);

                pnlSpaceOCR.Visible = true;
                pnlSpaceColdOCR.Visible = true;
       
            }
            else if (!_bIsFreeAccount && _settingsObj._OnlineSettings.TotalSpaceAccount > 0 && _settingsObj._OnlineSettings.TotalColdStorageAccount <= 0)
            {
                //ONLY HOT SPACE
                ImgSpaceIconOCR.Visible = true;
                pnlSpaceOCR.Visible = true;
                lblSizeTotalOCR.Visible = true;
                ImgSpaceIconColdOCR.Visible = false;
                pnlSpaceColdOCR.Visible = false;
                lblSizeTotalColdOCR.Visible = false;
                // With the cold bar hidden, the hot bar takes double width (155 becomes 310 in the
                // example above) and the cold width is forced to 0.
                iBarHotSpaceWidth *= 2;
                iBarColdSpaceWidth = 0;

                // The hot icon moves to the container's origin so the single bar starts at the
                // left.
                ImgSpaceIconOCR.Location = new Point(0, 0);
                pnlSpaceOCR.Location = new Point(ImgSpaceIconOCR.Right + 10, 0);
            }
            else if (_bIsFreeAccount || (_settingsObj._OnlineSettings.TotalSpaceAccount <= 0 && _settingsObj._OnlineSettings.TotalColdStorageAccount > 0))
            {
                //ONLY COLD SPACE
                ImgSpaceIconOCR.Visible = false;
                // This branch runs for any free account, whatever its quotas, and for a paid
                // account with no hot quota but some cold quota. A paid account with neither quota
                // positive matches no branch: visibility and positions stay as they were, but the
                // widths below are still applied.
                pnlSpaceOCR.Visible = false;
                lblSizeTotalOCR.Visible = false;
                ImgSpaceIconColdOCR.Visible = true;
                pnlSpaceColdOCR.Visible = true;
                lblSizeTotalColdOCR.Visible = true;

                ImgSpaceIconColdOCR.Top = 0;
                pnlSpaceColdOCR.Top = 0;
                iBarHotSpaceWidth = 0;
                // The cold bar takes double width and the hot width becomes 0.
                iBarColdSpaceWidth *= 2;

                // The cold icon and bar move to the container's origin, and the total label,
                // conflicted label and link are placed again relative to the cold bar's new
                // position.
                ImgSpaceIconColdOCR.Location = new Point(0, 0);
                pnlSpaceColdOCR.Location = new Point(ImgSpaceIconColdOCR.Right + 10, 0);
                lblSizeTotalColdOCR.Left = pnlSpaceColdOCR.Left;
                lblConflectedItemsOCR.Location = new Point(pnlSpaceColdOCR.Left, lblSizeTotalColdOCR.Bottom - 1);
                lnkLearnMoreConflictedOCR.Location = new Point(lblConflectedItemsOCR.Right + 5, lblConflectedItemsOCR.Top - 1);
            }
            // The widths are applied only after the branch is chosen. In the both-visible case
            // each bar keeps the base width, for example 155.
            pnlSpaceOCR.Width = iBarHotSpaceWidth;
            pnlSpaceColdOCR.Width = iBarColdSpaceWidth;
            // These checks run last, so a false Intelli setting hides the hot icon, bar and label
            // even if the branch above made them visible.
            if (!Settings.GetInstance().IsShowHotForIntelli())
            {
                ImgSpaceIconOCR.Visible = false;
                pnlSpaceOCR.Visible = false;
                lblSizeTotalOCR.Visible = false;
            }
            // Same rule for the cold icon, bar and label: a false setting wins over the
            // account-based choice.
            if (!Settings.GetInstance().IsShowColdForIntelli())
            {
                ImgSpaceIconColdOCR.Visible = false;
                pnlSpaceColdOCR.Visible = false;
                lblSizeTotalColdOCR.Visible = false;
            }
        }
        /// <summary>
        /// Puts the OCR page into its busy look. Next is disabled and shows a disabled image, the
        /// buttons read Save/Cancel in the Add activation state or Next/Back otherwise, both
        /// storage icons show a loader image, and bIsDSIdle is cleared. SetOCRPanelIdleState
        /// reverses all of this.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        void SetOCRPanelWorkingState()
        {
            btnOCRNext.Enabled = false;

            if (_settingsObj._State == Settings.ActivationState.Add)
            {
                // The disabled "done" image matches Enabled being false on the line above.
                btnOCRNext.Image = GHelper.GetResourceImage("IMG_DONE_DISABLED", this);
                btnOCRNext.Text = GHelper.GetResourceString("SAVE", true);
                toolTip1.SetToolTip(btnOCRBack, GHelper.GetResourceString("CANCEL", true));

                btnOCRBack.Image = GHelper.GetResourceImage("CANCEL_UI_BUTTON", this);
                btnOCRBack.Text = GHelper.GetResourceString("CANCEL", true);
            }
            else
            {
                toolTip1.SetToolTip(btnOCRNext, GHelper.GetResourceString("BTN_NEXT", true));
                btnOCRNext.Text = GHelper.GetResourceString("BTN_NEXT", true);
                btnOCRNext.Image = GHelper.GetResourceImage("IMG_NEXT_DISABLED", this);
                toolTip1.SetToolTip(btnOCRBack, GHelper.GetResourceString("BTN_BACK", true));
                btnOCRBack.Image = GHelper.GetResourceImage("IMG_BACK", this);
                btnOCRBack.Text = GHelper.GetResourceString("BTN_BACK", true);
            }
            // Both storage icons switch to the same loader image, and Zoom scales it to fit the
            // picture box without distortion.
            ImgSpaceIconColdOCR.Image = GHelper.GetResourceImage("CLOUD_SS_LOADER", this);
            ImgSpaceIconColdOCR.SizeMode = PictureBoxSizeMode.Zoom;

            ImgSpaceIconOCR.Image = GHelper.GetResourceImage("CLOUD_SS_LOADER", this);
            ImgSpaceIconOCR.SizeMode = PictureBoxSizeMode.Zoom;
            // The flag stays false until SetOCRPanelIdleState sets it back to true.
            bIsDSIdle = false;
        }

        //Setting to normal state
        void SetOCRPanelIdleState()
        {
            // Returns the OCR page to its normal look: Next is re-enabled with its active image,
            // and the labels follow the same Add versus other-state choice as the working state.
            btnOCRNext.Enabled = true;
            if (_settingsObj._State == Settings.ActivationState.Add)
            {
                btnOCRNext.Image = GHelper.GetResourceImage("IMG_DONE", this);
                toolTip1.SetToolTip(btnOCRNext, GHelper.GetResourceString("SAVE", true));
                btnOCRNext.Text = GHelper.GetResourceString("SAVE", true);
                toolTip1.SetToolTip(btnOCRBack, GHelper.GetResourceString("CANCEL", true));

                btnOCRBack.Image = GHelper.GetResourceImage("CANCEL_UI_BUTTON", this);
                btnOCRBack.Text = GHelper.GetResourceString("CANCEL", true);

            }
            else
            {
                btnOCRNext.Image = GHelper.GetResourceImage("IMG_NEXT", this);
                toolTip1.SetToolTip(btnOCRNext, GHelper.GetResourceString("BTN_NEXT", true));
                btnOCRNext.Text = GHelper.GetResourceString("BTN_NEXT", true);
                toolTip1.SetToolTip(btnOCRBack, GHelper.GetResourceString("BTN_BACK", true));
                btnOCRBack.Image = GHelper.GetResourceImage("IMG_BACK", this);
                btnOCRBack.Text = GHelper.GetResourceString("BTN_BACK", true);
            }
            // The loader images set in the working state are replaced with the static hot and cold
            // size-bar icons.
            ImgSpaceIconOCR.Image = GHelper.GetResourceImage("SIZE_BAR_ICON", this);
            ImgSpaceIconOCR.SizeMode = PictureBoxSizeMode.Zoom;

            ImgSpaceIconColdOCR.Image = GHelper.GetResourceImage("SIZE_BAR_COLD_ICON", this);
            ImgSpaceIconColdOCR.SizeMode = PictureBoxSizeMode.Zoom;
            // The scan timer is stopped before the page is marked idle.
            StopScanTimer();
            bIsDSIdle = true;
        }
        /// <summary>
        /// Forwards to the main page's buy-more-space handler with the same sender and args, so
        /// both buttons behave alike.
        /// </summary>
        void btnBuyMoreSpaceOCR_Click(object sender, EventArgs e)
        {
            btnBuyMoreSpace_Click(sender, e);
        }
        /// <summary>
        /// Forwards to the main page's learn-more handler, so both links behave alike.
        /// </summary>
        void lnkLearnMoreConflictedOCR_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            lnkLearnMoreConflicted_LinkClicked(sender, e);
        }
        /// <summary>
        /// Colors the SQL page from the current theme. The four action buttons share the
        /// gradient-button colors, the two grids share the DataGridView colors, the group boxes and
        /// a label use the Label colors, and every schedule combo box uses the ComboBox colors.
        /// </summary>
        private void LoadSQLColors()
        {
            //Gradient button default
            this.btnSQLAddJob.BackColor = ThemeLoader.GetColor(ColorIds.GradientButton_Default);
            // The button text color comes from the gradient button's _Image theme entry.
            this.btnSQLAddJob.ForeColor = ThemeLoader.GetColor(ColorIds.GradientButton_Default_Image);
            // These FlatAppearance colors only take effect when the button's FlatStyle is Flat.
            this.btnSQLAddJob.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.GradientButton_Default_MouseOver);
            this.btnSQLAddJob.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.GradientButton_Default_MouseDown);

            this.btnSQLEdit.BackColor = ThemeLoader.GetColor(ColorIds.GradientButton_Default);
            this.btnSQLEdit.ForeColor = ThemeLoader.GetColor(ColorIds.GradientButton_Default_Image);
            this.btnSQLEdit.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.GradientButton_Default_MouseOver);
            this.btnSQLEdit.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.GradientButton_Default_MouseDown);

            this.btnSQLRemove.BackColor = ThemeLoader.GetColor(ColorIds.GradientButton_Default);
            this.btnSQLRemove.ForeColor = ThemeLoader.GetColor(ColorIds.GradientButton_Default_Image);
            this.btnSQLRemove.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.GradientButton_Default_MouseOver);
            this.btnSQLRemove.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.GradientButton_Default_MouseDown);

            this.btnSQLLogs.BackColor = ThemeLoader.GetColor(ColorIds.GradientButton_Default);
            this.btnSQLLogs.ForeColor = ThemeLoader.GetColor(ColorIds.GradientButton_Default_Image);
            this.btnSQLLogs.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.GradientButton_Default_MouseOver);
            this.btnSQLLogs.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.GradientButton_Default_MouseDown);


            this.pnlSQLHeader.BackColor = ThemeLoader.GetColor(ColorIds.PageHeader_Default);
            this.lblSQLTitle.ForeColor = ThemeLoader.GetColor(ColorIds.PageHeader_Default_Text);

            this.ServersGrid.BackgroundColor = ThemeLoader.GetColor(ColorIds.DataGridView_Default);
            this.ServersGrid.ForeColor = ThemeLoader.GetColor(ColorIds.DataGridView_Default_Text);
            this.ServersGrid.ColumnHeadersDefaultCellStyle.BackColor = ThemeLoader.GetColor(ColorIds.DataGridView_Header);
            this.ServersGrid.ColumnHeadersDefaultCellStyle.ForeColor = ThemeLoader.GetColor(ColorIds.DataGridView_Header_Text);

            this.ServersGrid.DefaultCellStyle.BackColor = ThemeLoader.GetColor(ColorIds.DataGridView_Default);
            this.ServersGrid.DefaultCellStyle.ForeColor = ThemeLoader.GetColor(ColorIds.DataGridView_Default_Text);
            this.ServersGrid.BackgroundColor = ThemeLoader.GetColor(ColorIds.DataGridView_Default);
            this.ServersGrid.ForeColor = ThemeLoader.GetColor(ColorIds.DataGridView_Default_Text);
            this.ServersGrid.ColumnHeadersDefaultCellStyle.BackColor = ThemeLoader.GetColor(ColorIds.DataGridView_Header);
            this.ServersGrid.ColumnHeadersDefaultCellStyle.ForeColor = ThemeLoader.GetColor(ColorIds.DataGridView_Header_Text);
            // RowsDefaultCellStyle takes precedence over DefaultCellStyle for rows, so grid rows
            // show the header colors, not the Default colors set above. InitSQLPage later sets
            // ServersGrid's row back color again, so the one that runs last decides the color.
            this.ServersGrid.RowsDefaultCellStyle.BackColor = ThemeLoader.GetColor(ColorIds.DataGridView_Header);
            this.ServersGrid.RowsDefaultCellStyle.ForeColor = ThemeLoader.GetColor(ColorIds.DataGridView_Header_Text);

            this.dgvServerDBs.BackgroundColor = ThemeLoader.GetColor(ColorIds.DataGridView_Default);
            this.dgvServerDBs.ForeColor = ThemeLoader.GetColor(ColorIds.DataGridView_Default_Text);
            this.dgvServerDBs.ColumnHeadersDefaultCellStyle.BackColor = ThemeLoader.GetColor(ColorIds.DataGridView_Header);
            this.dgvServerDBs.ColumnHeadersDefaultCellStyle.ForeColor = ThemeLoader.GetColor(ColorIds.DataGridView_Header_Text);

            this.dgvServerDBs.DefaultCellStyle.BackColor = ThemeLoader.GetColor(ColorIds.DataGridView_Default);
            this.dgvServerDBs.DefaultCellStyle.ForeColor = ThemeLoader.GetColor(ColorIds.DataGridView_Default_Text);
            this.dgvServerDBs.BackgroundColor = ThemeLoader.GetColor(ColorIds.DataGridView_Default);
            this.dgvServerDBs.ForeColor = ThemeLoader.GetColor(ColorIds.DataGridView_Default_Text);
            this.dgvServerDBs.ColumnHeadersDefaultCellStyle.BackColor = ThemeLoader.GetColor(ColorIds.DataGridView_Header);
            this.dgvServerDBs.ColumnHeadersDefaultCellStyle.ForeColor = ThemeLoader.GetColor(ColorIds.DataGridView_Header_Text);
            // The same rule applies here: dgvServerDBs rows show the header colors.
            this.dgvServerDBs.RowsDefaultCellStyle.BackColor = ThemeLoader.GetColor(ColorIds.DataGridView_Header);
            this.dgvServerDBs.RowsDefaultCellStyle.ForeColor = ThemeLoader.GetColor(ColorIds.DataGridView_Header_Text);


            // The group boxes and the completion label all take the Label theme colors.
            this.gbCompleteDB.BackColor = ThemeLoader.GetColor(ColorIds.Label_Default);
            this.gbCompleteDB.ForeColor = ThemeLoader.GetColor(ColorIds.Label_Default_Text);

            this.lblDBComplete.BackColor = ThemeLoader.GetColor(ColorIds.Label_Default);
            this.lblDBComplete.ForeColor = ThemeLoader.GetColor(ColorIds.Label_Default_Text);

            this.gbTransDB.BackColor = ThemeLoader.GetColor(ColorIds.Label_Default);
            this.gbTransDB.ForeColor = ThemeLoader.GetColor(ColorIds.Label_Default_Text);

            this.gbDiffDB.BackColor = ThemeLoader.GetColor(ColorIds.Label_Default);
            this.gbDiffDB.ForeColor = ThemeLoader.GetColor(ColorIds.Label_Default_Text);

            this.gbOtherSettings.BackColor = ThemeLoader.GetColor(ColorIds.Label_Default);
            this.gbOtherSettings.ForeColor = ThemeLoader.GetColor(ColorIds.Label_Default_Text);

            // Each schedule picker (days, hours, minutes, AM/PM for the monthly, daily, weekly and
            // interval settings, plus the transaction and differential variants) gets the same
            // ComboBox colors.
            this.cmbDays.BackColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default);
            this.cmbDays.ForeColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default_Text);

            this.cmbRunMonthOn.BackColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default);
            this.cmbRunMonthOn.ForeColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default_Text);

            this.cmbMonthlyAMPM.BackColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default);
            this.cmbMonthlyAMPM.ForeColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default_Text);

            this.cmbMonthlyMins.BackColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default);
            this.cmbMonthlyMins.ForeColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default_Text);

            this.cmbMonthlyHours.BackColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default);
            this.cmbMonthlyHours.ForeColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default_Text);

            this.cmbEveryMins.BackColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default);
            this.cmbEveryMins.ForeColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default_Text);

            this.cmbEveryHours.BackColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default);
            this.cmbEveryHours.ForeColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default_Text);

            this.cmbDailyAMPM.BackColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default);
            this.cmbDailyAMPM.ForeColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default_Text);

            this.cmbDailyMins.BackColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default);
            this.cmbDailyMins.ForeColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default_Text);

            this.cmbDailyHours.BackColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default);
            this.cmbDailyHours.ForeColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default_Text);

            this.cmbWeeklyAMPM.BackColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default);
            this.cmbWeeklyAMPM.ForeColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default_Text);

            this.cmbWeeklyMins.BackColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default);
            this.cmbWeeklyMins.ForeColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default_Text);

            this.cmbWeeklyHours.BackColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default);
            this.cmbWeeklyHours.ForeColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default_Text);

            this.cmbRunEveryMinsTrans.BackColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default);
            this.cmbRunEveryMinsTrans.ForeColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default_Text);

            this.cmbRunEveryHoursTrans.BackColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default);
            this.cmbRunEveryHoursTrans.ForeColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default_Text);

            this.cmbRunWeeklyAMPMTrans.BackColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default);
            this.cmbRunWeeklyAMPMTrans.ForeColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default_Text);

            this.cmbRunWeeklyMinsTrans.BackColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default);
            this.cmbRunWeeklyMinsTrans.ForeColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default_Text);

            this.cmbRunWeeklyHoursTrans.BackColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default);
            this.cmbRunWeeklyHoursTrans.ForeColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default_Text);

            this.cmbRunDailyAMPMTrans.BackColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default);
            this.cmbRunDailyAMPMTrans.ForeColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default_Text);

            this.cmbRunDailyMinsTrans.BackColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default);
            this.cmbRunDailyMinsTrans.ForeColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default_Text);

            this.cmbRunDailyHoursTrans.BackColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default);
            this.cmbRunDailyHoursTrans.ForeColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default_Text);

            this.cmbRunWeeklyAMPMDiff.BackColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default);
            this.cmbRunWeeklyAMPMDiff.ForeColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default_Text);

            this.cmbRunWeeklyMinsDiff.BackColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default);
            this.cmbRunWeeklyMinsDiff.ForeColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default_Text);

            this.cmbRunWeeklyHoursDiff.BackColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default);
            this.cmbRunWeeklyHoursDiff.ForeColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default_Text);

            this.cmbRunDailyAMPMDiff.BackColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default);
            this.cmbRunDailyAMPMDiff.ForeColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default_Text);

            this.cmbRunDailyMinsDiff.BackColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default);
            this.cmbRunDailyMinsDiff.ForeColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default_Text);

            this.cmbRunDailyHoursDiff.BackColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default);
            this.cmbRunDailyHoursDiff.ForeColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default_Text);

            this.cmbRunEveryMinsDiff.BackColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default);
            this.cmbRunEveryMinsDiff.ForeColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default_Text);

            this.cmbRunEveryHoursDiff.BackColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default);
            this.cmbRunEveryHoursDiff.ForeColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default_Text);

            // The local drive picker uses the same ComboBox colors as the schedule pickers.
            this.cmbLocalDrives.BackColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default);
            this.cmbLocalDrives.ForeColor = ThemeLoader.GetColor(ColorIds.ComboBox_Default_Text);
        }

        /// <summary>
        /// Sets the SQL page fonts in points from one family: 10 for the four action buttons, 13
        /// for Cancel and 16 for the title.
        /// </summary>
        private void InitSQLFonts(string fontFamily)
        {
            // The four action buttons share this one Font instance.
            Font currFont = new Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
            this.btnSQLAddJob.Font = currFont;
            this.btnSQLEdit.Font = currFont;
            this.btnSQLRemove.Font = currFont;
            this.btnSQLLogs.Font = currFont;

            Font cancelFont = new Font(fontFamily, 13, FontStyle.Regular, GraphicsUnit.Point);
            this.btnSQLCancel.Font = cancelFont;

            this.lblSQLTitle.Font = new Font(fontFamily, 16, FontStyle.Regular, GraphicsUnit.Point);
        }

        /// <summary>
        /// Builds the SQL page: hidden at first, text from resources, grid and button sizes scaled
        /// by screen DPI, controls placed relative to the header and grid, and the three grid
        /// columns created.
        /// </summary>
        private void InitSQLPage()
        {
            // The page starts hidden and is shown elsewhere.
            this.pnlSQL.Visible = false;

            this.btnSQLAddJob.Text = GHelper.GetResourceString("ADD_JOB", true);
            this.btnSQLEdit.Text = GHelper.GetResourceString("EDIT_BUTTON", true);
            this.btnSQLRemove.Text = GHelper.GetResourceString("REMOVE", true);

            this.lblSQLTitle.Text = GHelper.GetResourceString("SQL_MANAGER_TITLE", true);
            // A Graphics object from the form supplies the horizontal DPI used to scale the design
            // sizes.
            using (Graphics graphics = this.CreateGraphics())
            {
                int w = 470;
                int h = 355;
                // Dividing by 72/DpiX is the same as multiplying by DpiX/72, so the sizes are
                // treated as points. At 96 DPI the factor is 0.75, so 470 becomes 626 and 355
                // becomes 473 after truncation. DpiX is used for the height as well.
                float x = (float)w / (72 / graphics.DpiX);
                float z = (float)h / (72 / graphics.DpiX);
                this.ServersGrid.Width = (int)x;
                this.ServersGrid.Height = (int)z;

                int a = 10;
                // The 10-point gap between grid and buttons becomes 13 pixels at 96 DPI. The
                // buttons are measured from ServersGrid.Right, so the grid width must already be
                // set.
                float q = (float)a / (72 / graphics.DpiX);
                this.btnSQLAddJob.Left = this.ServersGrid.Right + (int)q;
                this.btnSQLEdit.Left = this.ServersGrid.Right + (int)q;
                this.btnSQLRemove.Left = this.ServersGrid.Right + (int)q;
                this.btnSQLLogs.Left = this.ServersGrid.Right + (int)q;

                Int32 wButt = 135;
                Int32 hButt = 30;

                // The button size 135 by 30 becomes 180 by 40 at 96 DPI, and all four buttons
                // share it.
                x = (float)wButt / (72 / graphics.DpiX);
                z = (float)hButt / (72 / graphics.DpiX);
                Size szBtnSql = new Size((int)x, (int)z);

                this.btnSQLAddJob.Size = szBtnSql;
                this.btnSQLEdit.Size = szBtnSql;
                this.btnSQLLogs.Size = szBtnSql;
                this.btnSQLRemove.Size = szBtnSql;

                // The footer height of 40 becomes 53 at 96 DPI.
                z = (float)40 / (72 / graphics.DpiX);
                graphics.Dispose();
                this.pnlSQLScheduleFooter.Height = (int)z;
                graphics.Dispose();
            }

            // The grid sits 20 pixels below the header. Add lines up with the grid's top, Edit and
            // Remove stack below it 3 pixels apart, and Logs lines up with the grid's bottom. Logs
            // uses Remove's height, which works because all four buttons have the same size.
            this.ServersGrid.Location = new System.Drawing.Point(20, this.pnlSQLHeader.Height + 20);
            this.btnSQLAddJob.Top = this.ServersGrid.Top;
            this.btnSQLEdit.Top = this.btnSQLAddJob.Bottom + 3;
            this.btnSQLRemove.Top = this.btnSQLEdit.Bottom + 3;
            this.btnSQLLogs.Top = this.ServersGrid.Bottom - this.btnSQLRemove.Height;
            // The footer buttons are set up before the footer is docked to the bottom and given a
            // fixed dark color that does not come from the theme.
            this.InitSQLFooterButtons();

            this.pnlSQLFooter.Dock = DockStyle.Bottom;
            this.pnlSQLFooter.BackColor = Color.FromArgb(38, 38, 38);

            // This replaces the row back color that LoadSQLColors sets for ServersGrid whenever
            // that ran earlier. Wrapping is off, so each job stays on one line.
            this.ServersGrid.RowsDefaultCellStyle.BackColor = SystemColors.Window;
            this.ServersGrid.RowsDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.ServersGrid.ColumnHeadersVisible = true;
            this.ServersGrid.RowHeadersVisible = false;

            this.ServersGrid.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;

            // Columns are added in a fixed order that the index lookups below depend on: 0 is the
            // checkbox, 1 is the job name and 2 is the id.
            DataGridViewCheckBoxColumn checkColumn = new DataGridViewCheckBoxColumn();
            checkColumn.Name = "";
            this.ServersGrid.Columns.Add(checkColumn);

            // This overload of Columns.Add takes the column name first, then the header text.
            this.ServersGrid.Columns.Add("Databases", GHelper.GetResourceString("BACKUP_JOB", true));

            // The id column is hidden, so each row carries its job id without showing it.
            this.ServersGrid.Columns.Add("Guid", "id");
            this.ServersGrid.Columns[2].Visible = false;

            // The checkbox column stays 40 pixels wide, column 1 fills the rest of the grid, and
            // the hidden id column does not autosize.
            this.ServersGrid.Columns[0].Width = 40;
            this.ServersGrid.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.ServersGrid.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.ServersGrid.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;

            this.ServersGrid.ColumnHeadersHeight = 40;

            // Only one whole row can be selected at a time, and the grid shows no blank row for
            // adding jobs.
            this.ServersGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.ServersGrid.MultiSelect = false;

            this.ServersGrid.AllowUserToAddRows = false;
        }


	}
}
