/*
 * Shows a borderless, always-on-top notification window whose content is a panel chosen by mode.
 * The constructor runs InitializeComponent and then InitForm, which calls SetMainPanel to pick
 * that panel and sizes the form around it. On Load the form is placed at the right edge of the
 * primary screen's working area, at the working area's height, and Shown then slides Top up over
 * 1000 ms. OnTransitionComplete snaps Top to its final value. FormClosing writes mode-specific
 * settings and resets EventInit, and WndProc blocks system move commands so the window stays where
 * it was placed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Transitions;
using Abhinaba.TransDlg;


namespace Dalvonia
{
    public partial class DalvoniaToast : TransDialog
    {
        public enum Modes
        {
            BackupConfig,
            TrialExpired,
            AccountExpired,
            HotQuotaExceeded,
            ColdQuotaExceeded,
            HotStorageLow,
            ColdStorageLow,
            FreeUsersDrop,
            DailyUploadLimitExceeded,
            MonthlyUploadLimitExceeded,
            DailyColdUploadLimitExceeded,
            MonthlyColdUploadLimitExceeded,
            /// <summary>
            /// No case in SetMainPanel handles this mode, so it falls to the default there, leaves
            /// no panel, and the toast closes itself during Load.
            /// </summary>
            CoreCommunication
        };

        /// <summary>
        /// Data passed to the panels. Only TrialRemainingDays is read, by the trial check and by
        /// every TrialReminderToast panel.
        /// </summary>
        public class ToastVars
        {
            public int TrialRemainingDays;
        }
        /// <summary>
        /// Created signaled in the constructor and reset in FormClosing, so code waiting on it can
        /// tell whether this toast is still open.
        /// </summary>
        public ManualResetEvent EventInit;
        Panel _pnlMain;
        Modes _mode;
        /// <summary>
        /// Border style requested by the caller. Load adds the dark frame only when this is None.
        /// </summary>
        FormBorderStyle _style = FormBorderStyle.None;
        /// <summary>
        /// Set only by CloseButtonClick. FormClosing reads it to tell a click on the close button
        /// apart from any other way of closing.
        /// </summary>
        bool _userCloasedToast = false;

        const int WM_SYSCOMMAND = 0x112;
        const int SC_MOVE = 0xF010;

        bool _dontShowAgain = false;

        private ToastVars _vars;

        /// <summary>
        /// Frame thickness in pixels that Load adds on each side of the panel when the form has no
        /// border.
        /// </summary>
        private int _borderWidth = 1;
        public int BorderWidth
        {
            get { return _borderWidth; }
            set { _borderWidth = value; }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // A tool window is kept out of the taskbar and the Alt+Tab list, which adds to
                // ShowInTaskbar = false.
                cp.ExStyle |= 0x00000080;           // <-- this is WS_EX_TOOLWINDOW
                return cp;
            }
        }


        public DalvoniaToast(Modes mode, ToastVars vars = null, FormBorderStyle style = FormBorderStyle.None)
        {
            _mode = mode;
            _style = style;
            _vars = vars;
            // Starts signaled, so a waiter is not blocked while the toast is being built.
            EventInit = new ManualResetEvent(true);
            this.ShowInTaskbar = false;
            this.TopMost = true;
            // InitializeComponent must run first. InitForm then adds the panel and sets
            // FormBorderStyle, which replaces the designer's FixedToolWindow.
            InitializeComponent();
            InitForm(mode, style);
        }

        #region Public Functions

        public Modes GetCurrentMode()
        {
            return _mode;
        }

        /// <summary>
        /// Returns false only when the mode is TrialExpired and vars is null. A different mode and
        /// every other path of the same mode return true.
        /// </summary>
        public bool IsUpdateMode(Modes mode, ToastVars vars)
        {

            if (mode != _mode)
            {
                return true;
            }
            else
            {

                switch (mode)
                {
                    case Modes.TrialExpired:
                        if (vars == null)
                            return false;
                        if (vars.TrialRemainingDays != _vars.TrialRemainingDays)
                        {
                            return true;
                        }
                        else
                        {
                            return true;
                        }
                    default:
                        return true;
                }
            }
        }
        #endregion //Public Functions

        #region Private Functions

        #region Init
        /// <summary>
        /// Builds the content panel for the mode, takes only its panel, and adds that panel to this
        /// form. Every case except BackupConfig and TrialExpired reads _vars.TrialRemainingDays
        /// without a null check. With null vars that throws, the catch leaves _pnlMain null, and
        /// the toast closes on Load.
        /// </summary>
        void SetMainPanel(Modes mode)
        {
            try
            {
                switch (mode)
                {
                    case Modes.BackupConfig:
                        var dlg = new BackupNotConfigured();
                        // The dialog's check box and button are wired here, because only its panel
                        // is hosted and the dialog itself is never shown.
                        dlg.DontShowAgainCheckChanged += DontShowAgainChanged;
                        dlg.ConfigureBackupClicked += dlg_ConfigureBackupClicked;
                        _pnlMain = dlg.pnlNotConfigured;
                        this.Controls.Add(_pnlMain);
                        break;
                    case Modes.TrialExpired:
                        // With no vars there is nothing to show, so no panel is set.
                        if (_vars != null)
                        {
                            var pnl = new TrialReminderToast(TrialReminderToast.Mode.TrialExpired, _vars.TrialRemainingDays);
                            _pnlMain = pnl.pnlTrialReminder;
                            this.Controls.Add(_pnlMain);
                        }
                        else
                        {
                            _pnlMain = null;
                        }

                        break;
                    case Modes.AccountExpired:
                        {
                            var pnl = new TrialReminderToast(TrialReminderToast.Mode.AccountExpired, _vars.TrialRemainingDays);
                            _pnlMain = pnl.pnlTrialReminder;
                            this.Controls.Add(_pnlMain);
                        }
                        break;
                    case Modes.ColdQuotaExceeded:
                        {
                            var pnl = new TrialReminderToast(TrialReminderToast.Mode.ColdQuotaExceeded, _vars.TrialRemainingDays);
                            _pnlMain = pnl.pnlTrialReminder;
                            this.Controls.Add(_pnlMain);
                        }
                        break;

                    case Modes.DailyColdUploadLimitExceeded:
                        {
                            var pnl = new TrialReminderToast(TrialReminderToast.Mode.DailyColdUploadLimitExceeded, _vars.TrialRemainingDays);
                            _pnlMain = pnl.pnlTrialReminder;
                            this.Controls.Add(_pnlMain);
                        }
                        break;
                    case Modes.MonthlyColdUploadLimitExceeded:
                        {
                            var pnl = new TrialReminderToast(TrialReminderToast.Mode.MonthlyColdUploadLimitExceeded, _vars.TrialRemainingDays);
                            _pnlMain = pnl.pnlTrialReminder;
                            this.Controls.Add(_pnlMain);
                        }
                        break;
                    case Modes.HotQuotaExceeded:
                        {
                            var pnl = new TrialReminderToast(TrialReminderToast.Mode.HotQuotaExceeded, _vars.TrialRemainingDays);
                            _pnlMain = pnl.pnlTrialReminder;
                            this.Controls.Add(_pnlMain);
                        }
                        break;
                    case Modes.DailyUploadLimitExceeded:
                        {
                            var pnl = new TrialReminderToast(TrialReminderToast.Mode.DailyUploadLimitExceeded, _vars.TrialRemainingDays);
                            _pnlMain = pnl.pnlTrialReminder;
                            this.Controls.Add(_pnlMain);
                        }
                        break;
                    case Modes.MonthlyUploadLimitExceeded:
                        {
                            var pnl = new TrialReminderToast(TrialReminderToast.Mode.MonthlyUploadLimitExceeded, _vars.TrialRemainingDays);
                            _pnlMain = pnl.pnlTrialReminder;
                            this.Controls.Add(_pnlMain);
                        }
                        break;
                    case Modes.ColdStorageLow:
                        {
                            var pnl = new TrialReminderToast(TrialReminderToast.Mode.ColdStorageLow, _vars.TrialRemainingDays);
                            _pnlMain = pnl.pnlTrialReminder;
                            this.Controls.Add(_pnlMain);
                        }
                        break;
                    case Modes.HotStorageLow:
                        {
                            var pnl = new TrialReminderToast(TrialReminderToast.Mode.HotStorageLow, _vars.TrialRemainingDays);
                            _pnlMain = pnl.pnlTrialReminder;
                            this.Controls.Add(_pnlMain);
                        }
                        break;
                    case Modes.FreeUsersDrop:
                        {
                            var pnl = new TrialReminderToast(TrialReminderToast.Mode.FreeUsersDrop, _vars.TrialRemainingDays);
                            _pnlMain = pnl.pnlTrialReminder;
                            this.Controls.Add(_pnlMain);
                        }
                        break;
                    default:
                        _pnlMain = null;
                        break;
                }
            }
            catch (Exception)
            {
                _pnlMain = null;
            }

        }

        private delegate void ConfigureBackupClickedDelegate();
        void dlg_ConfigureBackupClicked()
        {
            // The event may come from another thread, so the call is re-invoked on the UI thread
            // before Close runs.
            if (this.InvokeRequired)
            {
                this.Invoke(new ConfigureBackupClickedDelegate(dlg_ConfigureBackupClicked), null);
                return;
            }
            this.Close();
        }

        void CloseButtonClick(object sender, EventArgs e)
        {
            _userCloasedToast = true;
            this.Close();
        }
        #endregion //Init

        /// <summary>
        /// TrialExpired is allowed only when vars is present and TrialRemainingDays is at least 1.
        /// For example, 0 or -2 gives false and 3 gives true. Every other mode is always allowed.
        /// </summary>
        public static bool IsModeAllowed(Modes mode, ToastVars var)
        {
            switch (mode)
            {
                case Modes.TrialExpired:
                    if (var == null)
                        return false;
                    else if (var.TrialRemainingDays <= 0)
                        return false;
                    else
                        return true;
                default:
                    return true;
            }
        }

        #region Init

        void AddCloseButton()
        {
            Button btnClose = new Button()
            {
                FlatStyle = FlatStyle.Flat,
                BackColor = System.Drawing.Color.FromArgb(210, 35, 2),
                Width = 35,
                Height = 20,
                Text = "X",
                Cursor = Cursors.Hand,
                ForeColor = System.Drawing.Color.White,
                Font = new System.Drawing.Font("Arial", 10f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point),
                TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                AutoSize = true,
            };
            btnClose.FlatAppearance.BorderSize = 0;
            btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(237, 60, 50);
            btnClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(210, 15, 2);

            btnClose.Click += CloseButtonClick;

            // The button is a child of the panel, so its position is relative to the panel.
            // InitForm has already moved the panel to (0,0), so Top comes out as -2.
            _pnlMain.Controls.Add(btnClose);
            btnClose.Top = _pnlMain.Top - 2;
            // This right-aligns the button 4 pixels from the panel's right edge. For example, a
            // panel 300 wide and a button 35 wide give Left = 261.
            btnClose.Left = _pnlMain.Width - btnClose.Width - 4;

            btnClose.BringToFront();
        }

        /// <summary>
        /// Does nothing more when no panel was produced, and Load then closes the form.
        /// </summary>
        void InitForm(Modes mode, FormBorderStyle style)
        {
            SetMainPanel(mode);
            if (_pnlMain == null)
            {
                return;
            }

            this.FormBorderStyle = style;
            // The form is first set to the panel's size. The difference between the outer size and
            // the client size, caused by the border and caption, is then added so the client area
            // matches the panel. For example, a 300x100 panel whose border takes 16x39 gives a
            // 316x139 form.
            this.Size = _pnlMain.Size;

            int diffHeight = this.Height - this.ClientRectangle.Height;
            int diffWidth = this.Width - this.ClientRectangle.Width;
            this.Width += diffWidth;
            this.Height += diffHeight;
            _pnlMain.Location = new Point(0, 0);

            // Only a borderless BackupConfig toast gets its own close button, since it has no
            // caption bar to close it from.
            if (style == FormBorderStyle.None && mode == Modes.BackupConfig)
            {
                AddCloseButton();
            }


        }
        #endregion //Init

        #region Events

        private void DalvoniaToast_Load(object sender, EventArgs e)
        {
            if (_pnlMain == null)
            {
                // Hides the form before closing it, so a toast that has no content never flashes
                // on screen.
                Visible = false;
                this.Close();
                return;
            }

            var width = Screen.PrimaryScreen.WorkingArea.Width;
            var height = Screen.PrimaryScreen.WorkingArea.Height;
            // Without a border, the form grows by BorderWidth on each side and the dark BackColor
            // shows around the panel as a frame. For example, a 300x100 panel with width 1 gives a
            // 302x102 form, with the panel at (1,1).
            if (_style == System.Windows.Forms.FormBorderStyle.None)
            {
                this.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
                this.Width = _pnlMain.Width + BorderWidth * 2;
                this.Height = _pnlMain.Height + BorderWidth * 2;
                _pnlMain.Location = new Point(BorderWidth, BorderWidth);
            }
            this.Left = width - this.Width - 5;
            // Places the form at the working area's height so that it starts below its final spot,
            // and the Shown transition slides it up from there.
            this.Top = height;

        }

        protected override void WndProc(ref Message message)
        {
            int WM_SYSCOMMAND_MESSAGE = message.Msg;
            if (WM_SYSCOMMAND_MESSAGE == WM_SYSCOMMAND)
            {
                // The low four bits of wParam are used by the system, so they are masked off
                // before the compare. Returning without calling the base swallows the move
                // command, so the toast cannot be dragged.
                if ((message.WParam.ToInt32() & 0xFFF0) == SC_MOVE)
                {
                    return;
                }
            }
            base.WndProc(ref message);
        }

        void DalvoniaToast_Paint(object sender, PaintEventArgs e)
        {
            // Borderless toasts get a single-line border on the panel on each paint.
            if (_pnlMain != null && this.FormBorderStyle == FormBorderStyle.None)
            {
                _pnlMain.BorderStyle = BorderStyle.FixedSingle;
            }

        }

        void DontShowAgainChanged(bool bChecked)
        {
            _dontShowAgain = bChecked;
        }

        private delegate void TransCompDel(object sender, EventArgs e);
        private void OnTransitionComplete(object sender, EventArgs e)
        {
            // The transition library may raise completion on a worker thread, so the handler
            // re-invokes itself on the UI thread before it touches Top.
            if (this.InvokeRequired)
            {
                this.Invoke(new TransCompDel(OnTransitionComplete), new object[] { sender, e });
            }
            else
            {
                // Sets Top to the same target the transition used, so the toast ends 1 pixel above
                // the bottom of the working area.
                this.Top = Screen.PrimaryScreen.WorkingArea.Height - this.Height - 1;
                CommonTypes.CoreStaticMembers.ologger.LogToFile("Toast Height: " + Height);
                CommonTypes.CoreStaticMembers.ologger.LogToFile("Toast Location: " + Top);
            }
        }

        private void DalvoniaToast_Shown(object sender, EventArgs e)
        {
            Invalidate();

            // Create a new transition
            Transition t = new Transition(new TransitionType_Linear(1000));
            // The slide target depends on the working area, so its size is logged next to the
            // final Height and Top.
            CommonTypes.CoreStaticMembers.ologger.LogToFile("Primary Area size: " + Screen.PrimaryScreen.WorkingArea.Size.ToString());

            // Add a transition to the 'Top' property of this form (animate the form's position)
            t.add(this, "Top", Screen.PrimaryScreen.WorkingArea.Height - this.Height - 1);


            // Run!
            t.TransitionCompletedEvent += OnTransitionComplete;
            t.run();
            switch (_mode)
            {
                case Modes.TrialExpired:
                    // Records in UTC when the trial popup was shown and saves it at once.
                    Settings.GetInstance()._Configurations.LastTrialExpiredPopupShown = DateTime.UtcNow;
                    Settings.GetInstance().SaveConfig();
                    break;
            }

        }

        private void DalvoniaToast_FormClosing(object sender, FormClosingEventArgs e)
        {
            switch (_mode)
            {
                case Modes.BackupConfig:
                    // The stored flag is the inverse of the "don't show again" check box, so
                    // checking it turns this toast off.
                    Settings.GetInstance()._Configurations.ShowNoConfigToast = !_dontShowAgain;
                    Settings.GetInstance().SaveConfig();
                    break;
                case Modes.TrialExpired:
                    // For TrialExpired the shown time is written again only if the user closed the
                    // toast with its close button.
                    if (_userCloasedToast)
                    {
                        Settings.GetInstance()._Configurations.LastTrialExpiredPopupShown = DateTime.UtcNow;
                        Settings.GetInstance().SaveConfig();
                    }
                    break;
            }
            // Resets the event to non-signaled once the toast is closing.
            if (EventInit != null) EventInit.Reset();
        }
        #endregion //Events


        #endregion //Private Functions
    }
}
