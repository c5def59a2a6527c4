/*
 * Asks whether to turn on SQL backup for this machine and runs the activation on a worker thread.
 * The constructor builds the controls, subscribes to theme changes (Dispose removes that handler),
 * then applies colors, fonts, form size and localized text. Clicking Activate disables both
 * buttons, shows a centered progress overlay and starts a thread that loads machine info and sends
 * an online request. That request's completion event either saves the machine info with SQL marked
 * active and closes with OK, or passes an error code to the error handler, which reports it and
 * returns the form to idle. CloseDialog and SwitchToIdleState re-invoke themselves on the UI
 * thread, so the worker-side events can call them directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Xml;

using DalvoniaSharedLib;
using Dalvonia.CommonTypes;

using Dalvonia.Theme;

namespace Dalvonia.Forms.SQLRunNow
{
    public partial class MSSQLActivation : Form
    {
        /// <summary>
        /// Set to true by SwitchToWorkingState when an activation starts.
        /// </summary>
        private bool bIsWorking;

        public MSSQLActivation()
        {
            InitializeComponent();
            // The last argument selects the border style: 0 for the light theme, 1 otherwise.
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.AlmostWhite), ThemeLoader.GetColor(ColorIds.AlmostBlack), Policy.IsLightTheme() ? 0 : 1);
            // Dispose removes this handler, so ThemeLoader no longer calls into the form once it
            // is disposed.
            ThemeLoader.ThemeChanged += OnThemeChanged;
            LoadColors();
            InitFormFonts();
            InitForm();
            // InitMainPanel centers the overlay using pnlMain's size, so it runs after InitForm
            // has placed pnlMain at the origin.
            InitMainPanel();
        }

        private void OnThemeChanged(object sender, EventArgs e)
        {
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.AlmostWhite), ThemeLoader.GetColor(ColorIds.AlmostBlack), Policy.IsLightTheme() ? 0 : 1);
            // Generic theme colors are applied to every control first, and LoadColors then
            // overrides the controls that need specific shades.
            ThemeLoader.ChangeControlColors(this);
            LoadColors();
        }
        
        private void LoadColors()
        {
            this.BackColor = ThemeLoader.GetColor(ColorIds.AlmostWhite);
            this.ForeColor = ThemeLoader.GetColor(ColorIds.AlmostBlack);

            pnlMain.BackColor = ThemeLoader.GetColor(ColorIds.AlmostWhite);
            pnlMain.ForeColor = ThemeLoader.GetColor(ColorIds.AlmostBlack);

            pnlActivateInner.BackColor = ThemeLoader.GetColor(ColorIds.AlmostWhite);
            pnlActivateInner.ForeColor = ThemeLoader.GetColor(ColorIds.AlmostBlack);

            lblActivate.BackColor = ThemeLoader.GetColor(ColorIds.AlmostWhite);
            lblActivate.ForeColor = ThemeLoader.GetColor(ColorIds.AlmostBlack);

            pnlHeader.BackColor = ThemeLoader.GetColor(ColorIds.HeaderGray);
            lblActivateMSSQLTitle.ForeColor = ThemeLoader.GetColor(ColorIds.HeaderWhite);
            pnlFooter.BackColor = ThemeLoader.GetColor(ColorIds.AlmostBlackish);
            btnCancel.ForeColor = ThemeLoader.GetColor(ColorIds.DisabledGray);
            btnCancel.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.LightGray);
            btnCancel.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.AlmostBlackish);
            btnActivate.ForeColor = ThemeLoader.GetColor(ColorIds.DisabledGray);
            btnActivate.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.LightGray);
            btnActivate.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.AlmostBlackish);

            // The loader image is fetched here as well as in InitMainPanel, so a theme change
            // refreshes it.
            imgLoader.Image = (Image)GHelper.GetResourceImage("RESTORE_LOADER", this);
        }

        private void InitFormFonts()
        {
            string font = GHelper.GetFont();
            pnlMain.Font = new Font(font, 14.25F, FontStyle.Regular, GraphicsUnit.Point);
            lblActivateMSSQLTitle.Font = new Font(font, 16F, FontStyle.Regular, GraphicsUnit.Point);
            lblActivate.Font = new Font(font, 10F, FontStyle.Regular, GraphicsUnit.Point);
        }

        private void InitForm()
        {
            this.Text = GHelper.GetResourceString("APP_TITLE");
            this.Icon = (Icon)GHelper.GetResourceImage("CLOUD_MAIN", this);

            // Setting the outer Size to the panel size leaves the client area smaller by the
            // border and title bar, so the difference is measured and added back. Example: with
            // pnlMain at 500x213, if the client area comes out at 484x174, right is 16 and top is
            // 39, giving a 516x252 form whose client area is exactly 500x213.
            Size = pnlMain.Size;
            int top = this.Height - this.ClientRectangle.Height;
            int right = this.Width - this.ClientRectangle.Width;
            this.Width += right;
            this.Height += top;
            pnlMain.Location = new Point(0, 0);
        }

        private void InitMainPanel()
        {
            Settings settings = Settings.GetInstance();
            LinkBuilder lb = LinkBuilder.GetInstance();

            lblActivateMSSQLTitle.Text = GHelper.GetResourceString("ACTIVATE_MSSQL_BACKUP_TITLE");
            lblActivateMSSQLBody.Text = GHelper.GetResourceString("ACTIVATE_MSSQL_BACKUP_MSG");
            
            imgLoader.Image = (Image)GHelper.GetResourceImage("RESTORE_LOADER", this);
            lblActivate.Text = GHelper.GetResourceString("IDS_ACTIVATING");
            
            btnCancel.Image = (Image)GHelper.GetResourceImage("IMG_BACK_SMALL", this);
            btnActivate.Image = (Image)GHelper.GetResourceImage("IMG_DONE_SMALL", this);
            btnActivate.Text = GHelper.GetResourceString("ACTIVATE_BUTTON");
            // The cancel button's caption is replaced by the "later" resource string, overriding
            // the designer's "Close".
            btnCancel.Text = GHelper.GetResourceString("ID_LATER");

            pnlActivate.Visible = false;
            // This centers the overlay over pnlMain using integer division. With pnlMain at
            // 500x213 and the overlay at 200x130, Top = 106 - 65 = 41 and Left = 250 - 100 = 150.
            pnlActivate.Top = pnlMain.Height / 2 - pnlActivate.Height / 2;
            pnlActivate.Left = pnlMain.Width / 2 - pnlActivate.Width / 2;
        }

        private void MSSQLActivation_Load(object sender, EventArgs e)
        {

        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // CloseDialog(false) sets Cancel again on the UI thread before closing.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            CloseDialog(false);
        }

        private void btnActivate_Click(object sender, EventArgs e)
        {
            // Both buttons are disabled before the thread starts, so a second click cannot start a
            // second request while the first is running.
            SwitchToWorkingState();
            pnlActivate.Visible = true;
            // The overlay and pnlMain are both children of the form, and BringToFront makes the
            // overlay draw above the main panel.
            pnlActivate.BringToFront();

            // The thread is created with default settings, so it is a foreground thread. Its
            // results come back through the activator's events.
            Thread t = new Thread(ActivateSQLMachine);
            t.Start();
        }

        private delegate void WorkerCompleteDelegate();
        /// <summary>
        /// Undoes SwitchToWorkingState: it re-enables the buttons, hides the overlay and restores
        /// the enabled icons. When called off the UI thread, it calls itself again through a
        /// synchronous Invoke and returns.
        /// </summary>
        private void SwitchToIdleState()
        {
            if (this.InvokeRequired)
            {
                Invoke(new WorkerCompleteDelegate(SwitchToIdleState));
                return;
            }
            btnActivate.Enabled = true;
            btnCancel.Enabled = true;

            pnlActivate.Visible = false;

            btnCancel.Image = (Image)GHelper.GetResourceImage("IMG_BACK_SMALL", this);
            btnActivate.Image = (Image)GHelper.GetResourceImage("IMG_DONE_SMALL", this);
        }
        /// <summary>
        /// Runs on the UI thread from the click handler, so it changes the controls directly.
        /// </summary>
        private void SwitchToWorkingState()
        {
            bIsWorking = true;
            btnActivate.Enabled = false;
            btnCancel.Enabled = false;

            btnCancel.Image = (Image)GHelper.GetResourceImage("IMG_BACK_SMALL_DISABLED", this);
            btnActivate.Image = (Image)GHelper.GetResourceImage("IMG_DONE_SMALL_DISABLED", this);
        }

        /// <summary>
        /// Runs on the worker thread. If the machine info cannot be loaded from disk, the form is
        /// switched back to idle.
        /// </summary>
        private void ActivateSQLMachine()
        {
            MachineInfo machineInfo = new MachineInfo();
            if (!machineInfo.bloadMachineInfoFromDisk())
            {
                SwitchToIdleState();
            }

            ActivateSQLMachine sqlActivator = new ActivateSQLMachine();
            // Both handlers are attached before the request is sent, so whichever event the
            // activator raises for this request reaches the form.
            sqlActivator.OnlineHandlerActionCompleteEvent += SqlActivator_MetaFunctionCompleteEvent;
            sqlActivator.OnlineHandlerErrorEvent += SqlActivator_OnlineHandlerErrorEvent;
            sqlActivator.vSendOnlineHandlerRequest(machineInfo);
        }

        /// <summary>
        /// Every path through this handler ends in SwitchToIdleState, so after any error the
        /// buttons are enabled again and the user can retry or close.
        /// </summary>
        private void SqlActivator_OnlineHandlerErrorEvent(DalvoniaErrorCodes code, string sXMLResponse)
        {
            // Errors that DalvoniaGUI treats as simple all get one generic activation message, and
            // the specific code is not shown.
            if (DalvoniaGUI.IsSimpleError(code))
            {
                new SimpleErrorMessage(
                    SimpleErrorMessage.SimpleError.UserSpecifiedError,
                    GHelper.GetResourceString("ACTIVATE_MACHINE_ERROE"),
                    SimpleErrorMessage.BlockMode.Blocking,
                    SimpleErrorMessage.MessageButtons.ButtonsOk)
                {
                    StartPosition = FormStartPosition.CenterParent
                }.ShowDialog();
            }
            else
                switch (code)
                {
                    // The expired-trial and machine-limit codes share the complex activation error
                    // display.
                    case DalvoniaErrorCodes.ERR_TRIAL_ACCOUNT_EXPIRED:
                    case DalvoniaErrorCodes.ERR_ACTIVATION_MACHINE_LIMIT:
                        DalvoniaGUI.ShowComplexActivationError(code);
                        break;
                    // The account-expired and unverified-email codes each open their own
                    // ErrorForm, centered on the screen and shown in the taskbar.
                    case DalvoniaErrorCodes.ERR_ACCOUNT_EXPIRED:
                        new ErrorForm(ErrorType.AccountExpiredGeneral)
                        {
                            ShowInTaskbar = true,
                            StartPosition = FormStartPosition.CenterScreen
                        }.ShowDialog();
                        break;
                    case DalvoniaErrorCodes.ERR_NOT_VERIFIED_EMAIL:
                        new ErrorForm(ErrorType.ConfirmEmail)
                        {
                            ShowInTaskbar = true,
                            StartPosition = FormStartPosition.CenterScreen
                        }.ShowDialog();
                        break;
                    // Remaining codes are turned into a warning message by
                    // GetActivationErrorCodeString.
                    default:
                        GHelper.GMessageBox(GetActivationErrorCodeString(code),
                            GHelper.GetResourceString("APP_TITLE"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning,
                            MessageBoxDefaultButton.Button1);
                        break;
                }
            SwitchToIdleState();
        }

        /// <summary>
        /// Several codes share one resource key. For example, ERR_AUTHENTICATION,
        /// ERR_VERSION_PROBLEM and ERR_ONLINE_SERVER_ERROR all show the ERR_ONLINE_AUTHENTICATION
        /// text. Any code not listed falls back to IDS_ERR_GENERAL.
        /// </summary>
        private string GetActivationErrorCodeString(DalvoniaErrorCodes code)
        {
            switch (code)
            {
                case DalvoniaErrorCodes.ERR_ACCOUNT_EXPIRED:
                    return GHelper.GetResourceString("IDS_ERR_ACCOUNT_EXPIRED_CONTACT");
                case DalvoniaErrorCodes.ERR_ACCOUNT_SUSPENDED_CONTACT:
                    return GHelper.GetResourceString("IDS_ERR_ACCOUNT_SUSPENDED");
                case DalvoniaErrorCodes.ERR_ACCOUNT_SUSPENDED:
                    return GHelper.GetResourceString("IDS_ERR_ACCOUNT_SUSPENDED");
                case DalvoniaErrorCodes.ERR_AUTHENTICATION:
                    return GHelper.GetResourceString("ERR_ONLINE_AUTHENTICATION");
                case DalvoniaErrorCodes.ERR_VERSION_PROBLEM:
                    return GHelper.GetResourceString("ERR_ONLINE_AUTHENTICATION");
                case DalvoniaErrorCodes.ERR_ONLINE_SERVER_ERROR:
                    return GHelper.GetResourceString("ERR_ONLINE_AUTHENTICATION");
                case DalvoniaErrorCodes.ERR_NO_ACTIVATION_RECORD_FOUND:
                    return GHelper.GetResourceString("IDS_ERR_NO_SERVER");
                case DalvoniaErrorCodes.ERR_ACTIVATION_MACHINE_LIMIT:
                    return GHelper.GetResourceString("IDS_ERR_SEATS_EXCD");
                case DalvoniaErrorCodes.ERR_INVALID_EMAIL:
                    return GHelper.GetResourceString("ERR_INVALID_EMAIL");
                case DalvoniaErrorCodes.ERR_DUPLICATE_USERNAME:
                    return GHelper.GetResourceString("ERR_USER_ALREADY_EXIST");
                case DalvoniaErrorCodes.ERR_NOT_AVAILABLE_COUNTRY:
                    return GHelper.GetResourceString("IDS_DALVONIA_FRRE_NA_COUNTRY");
                case DalvoniaErrorCodes.ERR_PENDING_SIGNUP:
                    return GHelper.GetResourceString("IDS_FREE_USER_PENDING_SIGNUP");
                case DalvoniaErrorCodes.ERR_SEARCH_ONLY_USER:
                    return GHelper.GetResourceString("IDS_SEARCH_ONLY_USER_ERROR");
                default:
                    return GHelper.GetResourceString("IDS_ERR_GENERAL");
            }
        }

        private void SqlActivator_MetaFunctionCompleteEvent(string sMetaActionResult)
        {
            try
            {
                XmlDocument xmDoc = new XmlDocument();
                // With no resolver, the parser does not fetch external DTDs or entities referenced
                // by the server response.
                xmDoc.XmlResolver = null;
                xmDoc.LoadXml(sMetaActionResult);

                DalvoniaErrorCodes eROC = DalvoniaErrorCodes.ERR_NONE;

                // A response with no ErrorCode node is treated as success. Non-numeric text in the
                // node throws in Convert.ToInt32, and the catch below handles it.
                XmlNode codeNode = xmDoc.SelectSingleNode("/OnlineApi/Response/ErrorCode");
                if (codeNode != null)
                {
                    // Any integer can be cast to the enum. A value with no named member is not
                    // ERR_NONE, so it goes to the error handler and ends up with the general
                    // message.
                    eROC = (DalvoniaErrorCodes)Convert.ToInt32(codeNode.InnerText);
                    if (eROC != DalvoniaErrorCodes.ERR_NONE)
                    {
                        // The error handler does not read its XML argument, so an empty string is
                        // passed.
                        SqlActivator_OnlineHandlerErrorEvent(eROC, "");
                        return;
                    }
                }

                MachineInfo machineInfo = new MachineInfo();
                if (!machineInfo.bloadMachineInfoFromDisk())
                {
                    SwitchToIdleState();
                }

                // The activated flag is written to disk before the dialog closes with OK, so the
                // saved state is already updated when the caller sees the result.
                machineInfo.IsSqlActivated = true;
                machineInfo.vSaveMachineInfo();

                CloseDialog(true);
            }
            catch (Exception e)
            {
                // Exceptions from parsing, code conversion or saving the machine info are logged
                // here, and the dialog is not closed from this path.
                CoreStaticMembers.ologger.LogException(@"Failed parsing abort cold storage response");
                CoreStaticMembers.ologger.LogException(@"Exception Message: ", e);
            }
        }

        delegate void closeDialogDelegate(bool bSuccess);
        /// <summary>
        /// When called from the worker thread, this re-invokes itself on the UI thread with the
        /// same argument. It then sets OK for success or Cancel otherwise and closes the form,
        /// which returns that result to a ShowDialog caller.
        /// </summary>
        private void CloseDialog(bool bSuccess)
        {
            if (this.InvokeRequired)
            {
                Invoke(new closeDialogDelegate(CloseDialog), new object[] { bSuccess });
                return;
            }
            DialogResult = bSuccess ? System.Windows.Forms.DialogResult.OK : System.Windows.Forms.DialogResult.Cancel;
            Close();
        }
    }
}
