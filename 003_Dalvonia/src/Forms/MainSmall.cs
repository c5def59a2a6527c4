/*
 * Part of the MainSmall form covering a one-shot scan timer, the window's size and title, and
 * per-page font setup. StartScanTimer creates or re-enables a 30-second System.Timers.Timer; its
 * Elapsed event arrives on a pool thread. ScanTimerElapsed then re-runs itself on the UI thread
 * through Invoke. That UI-thread run enables the Next buttons on the data selection and OCR pages,
 * shows a balloon tip and disables the timer, so each start gives one tick. InitFormDimensions
 * sizes, titles and places the window from the FormHeight/FormWidth fields and the Settings
 * singleton. The Init…Fonts methods give every control on one wizard page a new Font in a
 * caller-given family.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

namespace Dalvonia.Forms
{
    public partial class MainSmall : Form
    {
        /// <summary>
        /// Runs twice per tick: first on the timer's thread, where it only hands itself to the UI
        /// thread, then on the UI thread, where it changes the controls and disables the timer.
        /// </summary>
        private void ScanTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // Sets the culture of whichever thread runs this line, so after re-entry the UI
                // thread's culture is also replaced and keeps that value.
                Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(string.Empty);
                if (InvokeRequired)
                {
                    // The delegate is built on the first tick and reused on later ticks, so one
                    // instance wraps this same method.
                    if (_delegateScannerElapsed == null)
                    {
                        _delegateScannerElapsed = ScanTimerElapsed;
                    }

                    // Invoke is synchronous: the timer thread blocks until the UI-thread call of
                    // this method returns. The original sender and event args are passed through
                    // unchanged.
                    Invoke(_delegateScannerElapsed, new object[] { sender, e });
                    // Returning here keeps the timer thread away from the controls. StopScanTimer
                    // below is reached by the UI-thread call instead; if Invoke throws, the catch
                    // logs it and the timer thread stops the timer.
                    return;
                }

                // Repaints before the buttons change; a second Refresh after the balloon tip
                // repaints again.
                Refresh();

                // Both Next buttons are enabled whichever page is current, so the OCR page is
                // ready too if the user moves to it later.
                btnDataSelectionNext.Enabled = true;
                btnOCRNext.Enabled = true;

                // The resource lookup result is cast to Image; a resource of another type would
                // throw InvalidCastException here and end up in the catch below.
                btnDataSelectionNext.Image = (Image)GHelper.GetResourceImage("IMG_DONE", this);
                btnOCRNext.Image = (Image)GHelper.GetResourceImage("IMG_DONE", this);

                // The tip is anchored to btnDataSelectionNext only when the data selection page is
                // current; on every other page it points at btnOCRNext. The x of -20 and y of -40
                // are offsets relative to that button, and 15000 ms keeps the tip up for 15
                // seconds.
                if (_CurrentPage == Pages.PanelDataSelection)
                {
                    baloonTip.Show(GHelper.GetResourceString("IDS_ENABLE_SELECTION_SAVE", true), btnDataSelectionNext, -20, -40, 15000);
                }
                else
                {
                    baloonTip.Show(GHelper.GetResourceString("IDS_ENABLE_SELECTION_SAVE", true), btnOCRNext, -20, -40, 15000);
                }

                Refresh();
            }
            catch (Exception ex)
            {
                // Any failure in the UI work is only logged. Control still falls through to
                // StopScanTimer, so a failed tick does not repeat every 30 seconds.
                Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogException(ex.Message, ex);
            }

            // The timer keeps its default auto-reset, so without this line Elapsed would fire
            // again every 30 seconds. The timer object is kept so StartScanTimer can re-enable it.
            StopScanTimer();
        }

        /// <summary>
        /// Disables the timer without disposing it or removing the handler. It does nothing when
        /// the timer has not been created yet, and every exception inside it is swallowed, so
        /// callers can use it at any time.
        /// </summary>
        private void StopScanTimer()
        {
            try
            {
                if (_ScannerTimer != null)
                {
                    try
                    {
                        if (_ScannerTimer.Enabled)
                        {
                            _ScannerTimer.Enabled = false;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception)
            {

            }
        }
 
        /// <summary>
        /// add the event handler and starts the timer
        /// </summary>
        private void StartScanTimer()
        {
            // The handler is attached only when the timer is first created. Later calls only
            // re-enable it, so ScanTimerElapsed is never subscribed twice and runs once per tick.
            if (_ScannerTimer == null)
            {
                // 30000 ms is 30 seconds; setting Enabled to true starts counting that interval
                // from the moment of the call.
                _ScannerTimer = new System.Timers.Timer(30000);
                _ScannerTimer.Elapsed += new System.Timers.ElapsedEventHandler(ScanTimerElapsed);
                _ScannerTimer.Enabled = true;
            }
            else if (!_ScannerTimer.Enabled)
            {
                // Re-enabling a stopped timer starts a fresh 30-second wait. A call while the
                // timer is already running changes nothing and does not restart the count.
                _ScannerTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Sets the window size, icon and title, shows scroll bars in netbook mode and centres the
        /// window; it reads the branding values and the product name setting from the Settings
        /// singleton.
        /// </summary>
        private void InitFormDimensions()
        {
            // The defaults apply only when both fields are zero. With FormHeight 0 and FormWidth
            // 900 the check fails, and Size becomes 900 by 0.
            if (FormHeight == 0 && FormHeight == FormWidth)
            {
                FormHeight = 650;
                FormWidth = 850;
            }

            Size = new System.Drawing.Size(FormWidth, FormHeight);

            Settings settings = Settings.GetInstance();

            // Uses the branded product name when branding is on and that name is non-empty.
            // Otherwise it reads "AppConfig:ProductName" from the default settings and casts it to
            // string.
            string PRODUCT_NAME = settings._brandingVars.IsBranded && !String.IsNullOrEmpty(settings._brandingVars.ProductName)
                                ? settings._brandingVars.ProductName
                                : (string)settings.GetValue("AppConfig:ProductName", Settings.SettingsType.Default);

            this.Icon = (Icon)GHelper.GetResourceImage("CLOUD_MAIN", this);

            // A branded build takes its title from the APP_TITLE resource string, so PRODUCT_NAME
            // reaches the title only when branding is off.
            this.Text = settings._brandingVars.IsBranded ? GHelper.GetResourceString("APP_TITLE", true) : PRODUCT_NAME;

            this.Icon = (Icon)GHelper.GetResourceImage("CLOUD_MAIN", this);

            // Scroll bars are added only in netbook mode, where the 850 by 650 default may not fit
            // the screen.
            if (_bIsNetBookMode)
            {
                ShowScrollBars();
            }

            // StartPosition takes effect when the form is first shown, so centring depends on this
            // running before Show.
            this.StartPosition = FormStartPosition.CenterScreen;
        }
        /// <summary>
        /// Builds a new Font for each sign-in page control, all in the given family and in points
        /// with character set 0. The title is 16, the prompts and sign-up button 14, restore and
        /// close 13, inputs and the sign-in label 12, and links 10.
        /// </summary>
        private void InitLoginFonts(String fontFamily)
        {
            // Each Init…Fonts call creates new Font objects instead of reusing existing ones, so
            // calling it again replaces every font on that page.
            lblSignToDalvonia.Font = new System.Drawing.Font(fontFamily, 16F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnSignUp.Font = new System.Drawing.Font(fontFamily, 14F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblEmail.Font = new System.Drawing.Font(fontFamily, 14F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblPassword.Font = new System.Drawing.Font(fontFamily, 14F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblActivationCode.Font = new System.Drawing.Font(fontFamily, 14F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            txtActivationCode.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            Emailtxt.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            Passwordtxt.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lnkForgotPassword.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblcreatenew.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnSignInRestore.Font = new System.Drawing.Font(fontFamily, 13F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnAuthClose.Font = new System.Drawing.Font(fontFamily, 13F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblSignInBtn.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lnkActCodeLearn.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }

        /// <summary>
        /// Applies the family to the welcome page: the heading at 16, the features heading at 12,
        /// every feature name and description at 10, and the Next button at 13.
        /// </summary>
        private void InitWelcomeAOSFonts(String fontFamily)
        {
            lblIntroducingAOS.Font = new System.Drawing.Font(fontFamily, 16F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblIntroduction.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblFeaturesAOS.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblAutoBackup.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblAutoBackupDesc.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblEasilyRecover.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblEasilyRecoverDesc.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblAdvancedEnc.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblAdvancedEncDesc.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblEasilySharing.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblEasilySharingDesc.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnWelcomeAOSNext.Font = new System.Drawing.Font(fontFamily, 13F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }

        /// <summary>
        /// Sign-up page fonts: the title at 16, field labels, the link to sign-in and the licence
        /// checkbox at 14, restore and close at 13, and the input boxes, sign-up label and licence
        /// link at 12.
        /// </summary>
        private void InitSignUpFonts(String fontFamily)
        {
            //Left Panel
            lblSignupTitle.Font = new System.Drawing.Font(fontFamily, 16F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // The left panel holds the title and the button to the sign-in page; the right panel
            // holds the form fields.
            btnGotoSignInPage.Font = new System.Drawing.Font(fontFamily, 14F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            //Right Panel
            lblSignupFullName.Font = new System.Drawing.Font(fontFamily, 14F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // The field captions share 14 points with the sign-in page's captions, so the two
            // forms line up.
            lblSignupEmail.Font = new System.Drawing.Font(fontFamily, 14F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblSignUpPassword.Font = new System.Drawing.Font(fontFamily, 14F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblSignupConfirmPassword.Font = new System.Drawing.Font(fontFamily, 14F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            txtSignupFullName.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            txtSignupEmail.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            txtSignupPassword.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            txtSignupConfirmPassword.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblBtnSignup.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            btnSignupRestore.Font = new System.Drawing.Font(fontFamily, 13F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnSignupClose.Font = new System.Drawing.Font(fontFamily, 13F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lnkLicense.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            ckbAcceptLicense.Font = new System.Drawing.Font(fontFamily, 14F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }


        /// <summary>
        /// Covers the data selection page, its smart-selection checkboxes, the file and folder
        /// lists, the cold storage area, the footer buttons and both path grids. The grid part
        /// needs the columns to exist already.
        /// </summary>
        private void InitDataSelectionFonts(String fontFamily)
        {
            // Setting the panel's font first makes it the inherited font for any child control not
            // set explicitly below.
            pnlDataselection.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblDataSelectionTitle.Font = new System.Drawing.Font(fontFamily, 16F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnSmartSelections.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnMyComputer.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnColdStorage.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lnkFilters.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lnkAutoExclude.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            plnSmartSelection.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // Each category checkbox uses 10 points and its size label below uses 8 points, so
            // each size reads as a caption under its category.
            ckbMail.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            ckbMusic.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            ckbDesktop.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            ckbVideos.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            ckbDocuments.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            ckbBookmarks.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            ckbOffice.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            ckbFinancial.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            ckbPhotos.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            ckbBooks.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblSizeMail.Font = new System.Drawing.Font(fontFamily, 8F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblSizeMusic.Font = new System.Drawing.Font(fontFamily, 8F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblSizeDesktop.Font = new System.Drawing.Font(fontFamily, 8F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblSizeVideos.Font = new System.Drawing.Font(fontFamily, 8F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblSizeDocs.Font = new System.Drawing.Font(fontFamily, 8F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblSizeBookmarks.Font = new System.Drawing.Font(fontFamily, 8F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblSizeOffice.Font = new System.Drawing.Font(fontFamily, 8F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblSizeFinancial.Font = new System.Drawing.Font(fontFamily, 8F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblSizePhotos.Font = new System.Drawing.Font(fontFamily, 8F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblSizeBooks.Font = new System.Drawing.Font(fontFamily, 8F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lnkSelectAll.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lnkClearAll.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            ((Control)pnlTransOverLay).Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblShellLoader.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblNoPathsXP.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // The remove, add-folder and add-file buttons are set to 12 points, matching the
            // navigation buttons.
            btnDataSelectionRemove.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnAddFolder.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnAddFile.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            ////***************** Cold Storage
            lblNoPathsXPColdStorage.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // The cold storage controls mirror the standard selection controls: labels at 10 and
            // action buttons at 12.
            lblColdStorageDesc.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnAddFileColdStorage.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnAddFolderColdStorage.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnAddCSSS.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnRemoveColdStorage.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            plnFilesFolders.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            // Both total-size labels use 8 points, like the per-category size labels.
            lblSizeTotal.Font = new System.Drawing.Font(fontFamily, 8F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblSizeTotalCold.Font = new System.Drawing.Font(fontFamily, 8F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblConflectedItems.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lnkLearnMoreConflicted.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnBuyMoreSpace.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnBuyColdStorage.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // The two cold storage captions use 9 points, a size used nowhere else on this page.
            lblColdStorage.Font = new System.Drawing.Font(fontFamily, 9F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblWhatsColdStorage.Font = new System.Drawing.Font(fontFamily, 9F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            // Back and Next use 12 points. Next is the button ScanTimerElapsed enables and anchors
            // its balloon tip to.
            btnDataSelectionNext.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnDataSelectionBack.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblSelectionSaving.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnRefreshTreeListView.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            // One style object is built for the headers of both path grids, so they get the same
            // alignment, colours and a 10-point font.
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle.BackColor = SystemColors.Control;
            // This Font constructor omits the character set argument, unlike the control fonts
            // above.
            cellStyle.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            cellStyle.ForeColor = Color.Black;
            cellStyle.SelectionBackColor = SystemColors.Highlight;
            cellStyle.SelectionForeColor = SystemColors.HighlightText;
            gvPaths.ColumnHeadersDefaultCellStyle = cellStyle;
            // HeaderCell.DataGridView returns the grid itself, so this sets gvPaths' header height
            // mode to AutoSize. Indexing Columns[0] throws ArgumentOutOfRangeException if the grid
            // has no columns yet.
            gvPaths.Columns[0].HeaderCell.DataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;

            //************ Cold Storage
            gvPathsColdStorage.ColumnHeadersDefaultCellStyle = cellStyle;
            // The cold storage grid is given the same style instance and the same AutoSize header
            // mode, under the same need for a first column.
            gvPathsColdStorage.Columns[0].HeaderCell.DataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        }

        /// <summary>
        /// Security options page fonts: the title at 16, section headings and the throttle checkbox
        /// at 12, explanatory text, links and the speed dropdown at 10, and Back and Finish at 12.
        /// </summary>
        private void InitSecurityFonts(String fontFamily)
        {
            // The 16-point title matches every other page's heading.
            lblSecurityOptTitle.Font = new System.Drawing.Font(fontFamily, 16F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblSecurityOpEdit.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblSecurityOpEditSchedule.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblSecurityOpScheduleText.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lnkSchedule.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblSecurityOpOptions.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblSecurityOpOptionsText.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lnkEncryptionPassword.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // The throttle checkbox is sized like a section heading, while its two info labels and
            // the speed dropdown use body text size.
            ckbThrottleEnableWIzard.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblThrottleInfoWizard.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblThrottleSpeedWizInfo.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            ddlThrottleSpeedWiz.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // The hybrid section follows the same pattern: a 12-point heading with a 10-point
            // description and link.
            lblSecHybrid.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblSecHybridInfo.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lnkSetupHybrid.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnSecurityOptionsBack.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnFinish.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }

        /// <summary>
        /// Congratulations page fonts: the title at 16, the description at 10, and Done at 12.
        /// </summary>
        private void InitCongratsFonts(String fontFamily)
        {
            lblCongratsTitle.Font = new System.Drawing.Font(fontFamily, 16F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblCongratsDesc.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // The only bold font in these methods, 17 points, one point above the page titles.
            lblCongratsBlue.Font = new System.Drawing.Font(fontFamily, 17F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnWizardDone.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }

        /// <summary>
        /// Continue-backup page fonts: the title at 16, the info text and both choice buttons at
        /// 12, and the loader label at 10.
        /// </summary>
        private void InitContinueBackupFonts(String fontFamily)
        {
            lblContinueBackupTitle.Font = new System.Drawing.Font(fontFamily, 16F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblContinueBackupInfo.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnContinueBackup.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnCreateNewBackup.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblCreateBackupLoader.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }

        /// <summary>
        /// Sync page fonts: the title at 16 and both option buttons at 12.
        /// </summary>
        private void InitSyncFonts(String fontFamily)
        {
            lblSyncTitle.Font = new System.Drawing.Font(fontFamily, 16F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnSyncBackup.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnSyncOnly.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }

        /// <summary>
        /// Import-backup page fonts: the title at 16, and the info text and cancel button at 12.
        /// </summary>
        private void InitImportBackupFonts(String fontFamily)
        {
            lblImportBackupTitle.Font = new System.Drawing.Font(fontFamily, 16F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblImportBackupInfo.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnCancelImport.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }
    }
}
