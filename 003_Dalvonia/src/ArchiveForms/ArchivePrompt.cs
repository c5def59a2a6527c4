/*
 * Shows a dialog that offers to archive the backup of an existing computer. A one-row grid lists
 * the computer's name, formatted backup size and last activity date, and the dialog closes with OK
 * once archiving succeeds or with Cancel otherwise. The constructor builds the controls, fonts,
 * texts and theme colors, and subscribes to theme changes that Dispose later removes. The archive
 * button shows a loader overlay and starts a worker thread that sends a request for the
 * caller-supplied MachineInfo. The completion and error callbacks then return the form to idle or
 * close it, marshalling UI work through Invoke. The bCloseHandled flag lets FormClosing tell a
 * deliberate close from a title-bar close.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using Dalvonia.CommonTypes;
using Dalvonia.Theme;
using System.Xml;
using DalvoniaSharedLib;

namespace Dalvonia.ArchiveForms
{
    public class ArchivePrompt : Form
    {
        /// <summary>
        /// Sent as the archive request payload; this class never assigns it, so the caller must set
        /// it before the archive button is clicked.
        /// </summary>
        public MachineInfo MachineInfo { get; set; }
        private string _computerName;
        private ulong _backupSize;
        private DateTime _lastActivity;
        /// <summary>
        /// Cached on first cross-thread call so SetLoadingState does not allocate a new delegate
        /// each time it has to marshal.
        /// </summary>
        private SetArchiveWorkingDelegate _delSetLodingState;
        private SetArchiveIdleDelegate _delSetIdleState;
        /// <summary>
        /// Set just before a deliberate Close (back button or successful archive) so FormClosing
        /// leaves the chosen DialogResult alone.
        /// </summary>
        private bool bCloseHandled;
        /// <summary>
        /// Holds the running archive worker so a second click while it is alive does not start
        /// another request.
        /// </summary>
        private Thread _archiveThread;

        #region "CTORS"

        public ArchivePrompt(string computerName, ulong backupSize, DateTime lastActivity)
        {
            // InitializeComponent must run first because every later step reads or writes
            // designer-created controls; LoadColors comes after InitFormFonts so the theme colors
            // replace the white and black header style set there.
            InitializeComponent();
            InitFormFonts();
            InitForm();
            InitMain();
            LoadColors();
            _computerName = computerName;
            _backupSize = backupSize;
            _lastActivity = lastActivity;
            // The last argument selects the border variant: 0 when the policy reports a light
            // theme, 1 otherwise.
            FormBorderHelper.ApplyTheme(this,
                ThemeLoader.GetColor(ColorIds.FormsBackgroundColor),
                ThemeLoader.GetColor(ColorIds.FormsColor),
                Policy.IsLightTheme() ? 0 : 1);

            // This subscription keeps the form reachable from ThemeLoader until Dispose removes
            // it.
            ThemeLoader.ThemeChanged += new EventHandler(OnThemeChanged);
        }

        private void OnThemeChanged(object sender, EventArgs e)
        {
            FormBorderHelper.ApplyTheme(this,
                ThemeLoader.GetColor(ColorIds.FormsBackgroundColor),
                ThemeLoader.GetColor(ColorIds.FormsColor),
                Policy.IsLightTheme() ? 0 : 1);

            // LoadColors runs after the generic recoloring so the per-control colors chosen below
            // are the ones that remain.
            ThemeLoader.ChangeControlColors(this);
            LoadColors();
        }

        //Set colors
        private void LoadColors()
        {
            this.BackColor = ThemeLoader.GetColor(ColorIds.FormsBackgroundColor);
            this.ForeColor = ThemeLoader.GetColor(ColorIds.FormsColor);

            //pnlMain
            pnlMain.BackColor = ThemeLoader.GetColor(ColorIds.FormsBackgroundColor);
            pnlMain.ForeColor = ThemeLoader.GetColor(ColorIds.FormsColor);

            pnlOption2.BackColor = ThemeLoader.GetColor(ColorIds.FormsBackgroundColor);
            pnlOption2.ForeColor = ThemeLoader.GetColor(ColorIds.FormsColor);

            //lblExtractErrorInfo
            lblExtractErrorInfo.BackColor = ThemeLoader.GetColor(ColorIds.FormsBackgroundColor);
            lblExtractErrorInfo.ForeColor = ThemeLoader.GetColor(ColorIds.FormsColor);

            //label2
            label2.BackColor = ThemeLoader.GetColor(ColorIds.FormsBackgroundColor);
            label2.ForeColor = ThemeLoader.GetColor(ColorIds.FormsColor);

            //lblInfoTop
            lblInfoTop.BackColor = ThemeLoader.GetColor(ColorIds.FormsBackgroundColor);
            lblInfoTop.ForeColor = ThemeLoader.GetColor(ColorIds.FormsColor);

            //lblInfoBottom
            lblInfoBottom.BackColor = ThemeLoader.GetColor(ColorIds.FormsBackgroundColor);
            lblInfoBottom.ForeColor = ThemeLoader.GetColor(ColorIds.FormsColor);

            //lblArchiveHelp
            lblArchiveHelp.BackColor = ThemeLoader.GetColor(ColorIds.FormsBackgroundColor);
            lblArchiveHelp.ForeColor = ThemeLoader.GetColor(ColorIds.FormsColor);

            //panel1
            panel1.BackColor = ThemeLoader.GetColor(ColorIds.FormsBackgroundColor);
            panel1.ForeColor = ThemeLoader.GetColor(ColorIds.FormsColor);

            //lblArchiveLoader
            lblArchiveLoader.BackColor = ThemeLoader.GetColor(ColorIds.FormsBackgroundColor);
            lblArchiveLoader.ForeColor = ThemeLoader.GetColor(ColorIds.FormsColor);

            //dgMachineInfo
            dgMachineInfo.BackgroundColor = ThemeLoader.GetColor(ColorIds.TextBoxBacGroundColor);
            dgMachineInfo.ForeColor = ThemeLoader.GetColor(ColorIds.TextBoxForeColor);
            dgMachineInfo.ColumnHeadersDefaultCellStyle.BackColor = ThemeLoader.GetColor(ColorIds.DataGridViewHeaderBackColor);
            dgMachineInfo.ColumnHeadersDefaultCellStyle.ForeColor = ThemeLoader.GetColor(ColorIds.DataGridViewHeaderTextColor);
            dgMachineInfo.DefaultCellStyle.BackColor = ThemeLoader.GetColor(ColorIds.TextBoxBacGroundColor);
            dgMachineInfo.DefaultCellStyle.ForeColor = ThemeLoader.GetColor(ColorIds.TextBoxForeColor);

            //pnlArchiveHomeHeader
            pnlArchiveHomeHeader.BackColor = ThemeLoader.GetColor(ColorIds.FormHeaderBackColor);
            lblFilters.ForeColor = ThemeLoader.GetColor(ColorIds.FormHeaderTextColor);

            //btnRetry
            btnRetry.BackColor = ThemeLoader.GetColor(ColorIds.BlueSmallBackColor);
            btnRetry.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.BlueSmallMouseOverBackColor);
            btnRetry.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.BlueSmallMouseDownBackColor);
            btnRetry.ForeColor = ThemeLoader.GetColor(ColorIds.BlueSmallForeColor);

            //pnlArchiveHomeFooter
            pnlArchiveHomeFooter.BackColor = ThemeLoader.GetColor(ColorIds.FormFooterBackColor);
            btnArchiveHomeClose.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.BackSmallMouseOverBackColor);
            btnArchiveHomeClose.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.FormFooterBackColor);
            btnArchiveHomeClose.ForeColor = ThemeLoader.GetColor(ColorIds.BackSmallForeColor);

            //pnlArchiveBuisHeader
            pnlArchiveBuisHeader.BackColor = ThemeLoader.GetColor(ColorIds.FormHeaderBackColor);
            lblTitle.ForeColor = ThemeLoader.GetColor(ColorIds.FormHeaderTextColor);

            //btnArchive
            btnArchive.BackColor = ThemeLoader.GetColor(ColorIds.BlueSmallBackColor);
            btnArchive.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.BlueSmallMouseOverBackColor);
            btnArchive.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.BlueSmallMouseDownBackColor);
            btnArchive.ForeColor = ThemeLoader.GetColor(ColorIds.BlueSmallForeColor);

            //pnlArchiveBuisFooter
            pnlArchiveBuisFooter.BackColor = ThemeLoader.GetColor(ColorIds.FormFooterBackColor);
            btnClose.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.BackSmallMouseOverBackColor);
            btnClose.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.FormFooterBackColor);
            btnClose.ForeColor = ThemeLoader.GetColor(ColorIds.BackSmallForeColor);

            //pnlArchiveLoader
            pnlArchiveLoader.BackColor = ThemeLoader.GetColor(ColorIds.BlueSmallBackColor);
            // The loader image is fetched again on every theme pass so it matches the current
            // theme's resources.
            ImgArchiveLoader.Image = (Image)GHelper.GetResourceImage("RESTORE_LOADER", this);
        }

        #endregion

        #region "FORM INITIALIZING"

        private void InitFormFonts()
        {
            string name = GHelper.GetFont();
            pnlMain.Font = new Font(name, 10.0f, FontStyle.Regular, GraphicsUnit.Point);
            lblTitle.Font = new Font(name, 16.0f, FontStyle.Regular, GraphicsUnit.Point);
            lblInfoTop.Font = new Font(name, 10.0f, FontStyle.Regular, GraphicsUnit.Point);
            lblInfoBottom.Font = new Font(name, 10.0f, FontStyle.Regular, GraphicsUnit.Point);
            DataGridViewCellStyle ds = new DataGridViewCellStyle();
            ds.Alignment = DataGridViewContentAlignment.MiddleCenter;
            ds.BackColor = Color.White;
            ds.Font = new Font(name, 8.0f, FontStyle.Regular, GraphicsUnit.Point);
            ds.ForeColor = Color.Black;
            ds.SelectionBackColor = Color.White;
            ds.SelectionForeColor = Color.Black;
            ds.WrapMode = DataGridViewTriState.False;
            // Replaces the designer header style (14 pixel font, wrapping) with one that uses the
            // configured font at 8 points and no wrapping.
            dgMachineInfo.ColumnHeadersDefaultCellStyle = ds;
            // HeaderCell.DataGridView is the grid itself, so this switches the whole header row to
            // auto height; it needs at least one column, which InitializeComponent has already
            // added.
            dgMachineInfo.Columns[0].HeaderCell.DataGridView.ColumnHeadersHeightSizeMode =
                                          DataGridViewColumnHeadersHeightSizeMode.AutoSize;

            btnArchive.Font = new Font(name, 10.0f, FontStyle.Regular, GraphicsUnit.Point);
            lblArchiveHelp.Font = new Font(name, 10.0f, FontStyle.Regular, GraphicsUnit.Point);
            lblArchiveLoader.Font = new Font(name, 10.0f, FontStyle.Regular, GraphicsUnit.Point);
        }

        private void InitForm()
        {
            this.Text = GHelper.GetResourceString("APP_TITLE", true);
            this.Icon = (Icon)GHelper.GetResourceImage("CLOUD_MAIN", this);
            // Sizing the window to the panel and then adding the border and caption thickness
            // makes the client area equal the panel. For example, if the non-client frame takes 16
            // by 39 pixels, a 536x440 window first has a 520x401 client area and then grows to
            // 552x479, restoring a 536x440 client area.
            Size = pnlMain.Size;
            int iWindowHeight = this.Height - this.ClientRectangle.Height;
            int iWindowWidth = this.Width - this.ClientRectangle.Width;
            this.Width += iWindowWidth;
            this.Height += iWindowHeight;
            // pnlMain sits at 560,16 in the designer; moving it to the origin makes it fill the
            // shrunken client area, and the loader panel, a direct child of the form, then shares
            // its coordinate space.
            pnlMain.Location = new System.Drawing.Point(0, 0);
        }

        private void InitMain()
        {
            lblTitle.Text = GHelper.GetResourceString("IDS_ARCHIVE_OLD_COMPUTER", true);
            lblInfoTop.Text = GHelper.GetResourceString("IDS_ARCHIVE_COMPUTER_INFO_1", true);
            lblInfoBottom.Text = GHelper.GetResourceString("IDS_ARCHIVE_COMPUTER_INFO_2", true);
            btnArchive.Text = GHelper.GetResourceString("IDS_ARCHIVE_OLD_COMPUTER", true);
            lblArchiveHelp.Text = GHelper.GetResourceString("IDS_ARCHIVE_HELP", true);
            lblArchiveLoader.Text = GHelper.GetResourceString("IDS_ARCHIVING_MACHINE", true);
            ImgHelp.BackgroundImage = (Image)GHelper.GetResourceImage("HELP_DISABLED", this);
            btnClose.BackgroundImage = (Image)GHelper.GetResourceImage("IMG_BACK_SMALL", this);
            ImgArchiveLoader.Image = (Image)GHelper.GetResourceImage("RESTORE_LOADER", this);
            CompName.HeaderText = GHelper.GetResourceString("LBL_COMPUTER_NAME", true);
            BackupSize.HeaderText = GHelper.GetResourceString("IDS_BACKUP_SIZE", true);
            LastActivity.HeaderText = GHelper.GetResourceString("IDS_LAST_ACTIVITY", true);

            toolTip1.OwnerDraw = true;
            toolTip1.Draw += new DrawToolTipEventHandler(toolTip1_Draw);
            // The tooltip is owner-drawn so toolTip1_Draw can paint it in theme colors.
            toolTip1.SetToolTip(btnClose, GHelper.GetResourceString("ID_LATER", true));

            // Centers the help text vertically on the help icon: with the designer values the
            // icon's middle is 335 + 25 = 360, so a 64-pixel label gets Top 360 - 32 = 328.
            lblArchiveHelp.Top = ImgHelp.Top + ImgHelp.Height / 2 - lblArchiveHelp.Height / 2;

            pnlArchiveLoader.Left = pnlMain.Width / 2 - pnlMain.Width / 2;
            pnlArchiveLoader.Top = pnlMain.Height / 2 - pnlMain.Height / 2;
            pnlArchiveLoader.Visible = false;
        }

        #endregion

        #region "TOOLTIP"

        private void toolTip1_Draw(object sender, DrawToolTipEventArgs e)
        {
            e.Graphics.FillRectangle(new SolidBrush(ThemeLoader.GetColor(ColorIds.ToolTipBackColor)), e.Bounds);
            // Width and height are reduced by 1 because a pen rectangle covers one pixel beyond
            // its size, and without this the right and bottom edges would be clipped.
            e.Graphics.DrawRectangle(new Pen(ThemeLoader.GetColor(ColorIds.ToolTipBorderColor)),
                new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1));
            // The text rectangle is inset 3 pixels left and right and 2 top and bottom so it does
            // not touch the border.
            TextRenderer.DrawText(e.Graphics, e.ToolTipText,
                e.Font, new Rectangle(e.Bounds.X + 3, e.Bounds.Y + 2, e.Bounds.Width - 6, e.Bounds.Height - 4),
                ThemeLoader.GetColor(ColorIds.ToolTipForeColor), ThemeLoader.GetColor(ColorIds.ToolTipBackColor),
                TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }

        #endregion

        #region "SHOW/HIDE ARCHIVING LOADER"

        private delegate void SetArchiveWorkingDelegate();

        /// <summary>
        /// Can be called from any thread; off the UI thread it re-enters itself through a
        /// synchronous Invoke and returns, so the control changes below run only on the UI thread.
        /// </summary>
        private void SetLoadingState()
        {
            if (this.InvokeRequired)
            {
                if (_delSetLodingState == null)
                {
                    _delSetLodingState = new SetArchiveWorkingDelegate(SetLoadingState);
                }
                this.Invoke(_delSetLodingState);
                return;
            }
            // Shows the overlay on top and disables the grid and archive button so no second
            // request can be started while one is running.
            pnlArchiveLoader.Visible = true;
            pnlArchiveLoader.BringToFront();
            dgMachineInfo.Enabled = false;
            btnArchive.Enabled = false;
        }

        private delegate void SetArchiveIdleDelegate();

        /// <summary>
        /// Mirrors SetLoadingState; it is reached from the Shown handler and from the error path,
        /// which may run on a worker thread.
        /// </summary>
        private void SetIdleState()
        {
            if (this.InvokeRequired)
            {
                if (_delSetIdleState == null)
                {
                    _delSetIdleState = new SetArchiveIdleDelegate(SetIdleState);
                }
                this.Invoke(_delSetIdleState);
                return;
            }
            pnlArchiveLoader.Visible = false;
            dgMachineInfo.Enabled = true;
            btnArchive.Enabled = true;
        }

        #endregion

        private void ArchivePrompt_Shown(object sender, EventArgs e)
        {
            SetIdleState();
            GMessageBox.Win32.SetForegroundWindow(this.Handle);
            // Centers the loader on pnlMain using the loader's own size; at designer sizes this
            // gives Left 268 - 100 = 168 and Top 220 - 75 = 145.
            pnlArchiveLoader.Left = pnlMain.Width / 2 - pnlArchiveLoader.Width / 2;
            pnlArchiveLoader.Top = pnlMain.Height / 2 - pnlArchiveLoader.Height / 2;
            pnlArchiveLoader.Visible = false;
        }

        #region "FORM ACTIONS"

        private void ArchivePrompt_Load(object sender, EventArgs e)
        {
            GMessageBox.Win32.SetForegroundWindow(this.Handle);
            // Dates in 2010 or earlier, including a default DateTime, are shown as the
            // not-available text instead of a date; the short date follows the UI thread's
            // culture.
            string sLastactivity = _lastActivity.Year > 2010 ? _lastActivity.ToShortDateString() : GHelper.GetResourceString("IDS_NOT_AVAILABLE", true);
            object[] row = {
                !string.IsNullOrEmpty(_computerName) ? _computerName : GHelper.GetResourceString("IDS_NOT_AVAILABLE", true),
                GHelper.SizeFormat(_backupSize),
                sLastactivity
            };
            dgMachineInfo.Rows.Add(row);
            // The grid's client height is set to the sum of its row heights plus the header height
            // plus 2 pixels, so the single row shows without scrolling; for example, one 22-pixel
            // row with a 30-pixel header gives 54.
            int iHeight = 0;
            foreach (DataGridViewRow row1 in dgMachineInfo.Rows)
            {
                iHeight += row1.Height;
            }
            iHeight += dgMachineInfo.ColumnHeadersHeight;
            dgMachineInfo.ClientSize = new System.Drawing.Size(dgMachineInfo.ClientSize.Width, iHeight + 2);

            pnlArchiveLoader.Left = pnlMain.Width / 2 - pnlArchiveLoader.Width / 2;
            pnlArchiveLoader.Top = pnlMain.Height / 2 - pnlArchiveLoader.Height / 2;
            pnlArchiveLoader.Visible = false;
        }

        /// <summary>
        /// The flag is set before Close so FormClosing keeps Cancel as chosen here.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            bCloseHandled = true;
            Close();
        }
        #endregion

        #region "ARCHIVE"
        private void btnArchive_Click(object sender, EventArgs e)
        {
            // The loader is shown before the alive check, so a click while a worker is still
            // running only keeps the busy state and returns.
            SetLoadingState();
            if ((_archiveThread != null) && (_archiveThread.IsAlive))
                return;
            //new thread for archiving
            _archiveThread = new Thread(ArchiveMachine);
            _archiveThread.Start();
        }

        private void ArchiveMachine()
        {
            //for proper CultureInfo-depending calls to ToString, etc. methods inside the thread
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(string.Empty);
            ArchiveMachine archive = new ArchiveMachine();
            // Both handlers are attached before the request is sent, so a result that arrives at
            // once is not missed.
            archive.OnlineHandlerActionCompleteEvent += new OnlineHandlerBase.OnlineHandlerActionComplete(OnArchiveComplete);
            archive.OnlineHandlerErrorEvent += new OnlineHandlerBase.OnlineHandlerError(OnArchiveError);
            archive.vSendOnlineHandlerRequest(MachineInfo);
        }

        /// <summary>
        /// Maps a server error code to a localized message. Several codes share one message: the
        /// three login failures give the authentication text, inactive and pending accounts give
        /// the suspended text, and any unlisted code gives the general error text.
        /// </summary>
        private string GetActivationErrorCodeString(DalvoniaSharedLib.DalvoniaErrorCodes code)
        {
            switch (code)
            {
                case DalvoniaErrorCodes.LOGIN_ERROR_ACCOUNT_EXPIRED:
                    {
                        return GHelper.GetResourceString("IDS_ERR_ACCOUNT_EXPIRED_CONTACT", true);
                    }
                case DalvoniaErrorCodes.LOGIN_ERROR_ACCOUNT_INACTIEV:
                    {
                        return GHelper.GetResourceString("IDS_ERR_ACCOUNT_SUSPENDED", true);
                    }
                case DalvoniaErrorCodes.LOGIN_ACCOUNT_PENDING_USE:
                    {
                        return GHelper.GetResourceString("IDS_ERR_ACCOUNT_SUSPENDED", true);
                    }
                case DalvoniaErrorCodes.LOGIN_ERROR_USER_INVALID:
                    {
                        return GHelper.GetResourceString("ERR_ONLINE_AUTHENTICATION", true);
                    }
                case DalvoniaErrorCodes.LOGIN_ERROR_WRONG_PASSWD:
                    {
                        return GHelper.GetResourceString("ERR_ONLINE_AUTHENTICATION", true);
                    }
                case DalvoniaErrorCodes.LOGIN_ERROR_ATTEMPTS_EXCEEDED:
                    {
                        return GHelper.GetResourceString("ERR_ONLINE_AUTHENTICATION", true);
                    }
                case DalvoniaErrorCodes.AUTHENTICATION_UNABLE_TO_GET_PERSONAL_SERVER_URL:
                    {
                        return GHelper.GetResourceString("IDS_ERR_NO_SERVER", true);
                    }
                case DalvoniaErrorCodes.ADD_PC_NO_SEATS_AVAILABLE:
                    {
                        return GHelper.GetResourceString("IDS_ERR_SEATS_EXCD", true);
                    }
                case DalvoniaErrorCodes.SIGNUP_INVALID_EMAIL:
                    {
                        return GHelper.GetResourceString("ERR_INVALID_EMAIL", true);
                    }
                case DalvoniaErrorCodes.SIGNUP_USER_ALREADY_EXIST:
                    {
                        return GHelper.GetResourceString("ERR_USER_ALREADY_EXIST", true);
                    }
                case DalvoniaErrorCodes.SIGNUP_USER_COUNTRY_IS_NOT_ZOOLZFREE_COUNTRY:
                    {
                        return GHelper.GetResourceString("IDS_DALVONIA_FRRE_NA_COUNTRY", true);
                    }
                case DalvoniaErrorCodes.SIGNUP_USER_ALREADY_SIGNUP_NEED_VALIDATE:
                    {
                        return GHelper.GetResourceString("IDS_FREE_USER_PENDING_SIGNUP", true);
                    }
                default:
                    {
                        return GHelper.GetResourceString("IDS_ERR_GENERAL", true);
                    }
            }
        }

        /// <summary>
        /// Returns the form to idle, then reports the mapped message in an exclamation box and
        /// leaves the dialog open so the user can try again or go back.
        /// </summary>
        private void OnArchiveError(DalvoniaErrorCodes enumErrorCode, string sXMLResponse)
        {
            SetIdleState();
            GHelper.GMessageBox(GetActivationErrorCodeString(enumErrorCode), GHelper.GetResourceString("APP_TITLE", true),
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// A response counts as success unless it has an /OnlineApi/Response/ErrorCode node whose
        /// numeric text is not NONE. A missing node is treated as success, while a nonzero code is
        /// sent to OnArchiveError with an empty response string.
        /// </summary>
        private void OnArchiveComplete(string sXMLResponse)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(sXMLResponse);
            XmlNode node = doc.SelectSingleNode("/OnlineApi/Response/ErrorCode");
            if (node != null)
            {
                DalvoniaErrorCodes code = (DalvoniaErrorCodes)Convert.ToInt32(node.InnerText);
                if (code != DalvoniaErrorCodes.NONE)
                {
                    OnArchiveError(code, String.Empty);
                    return;
                }
            }

            // Closing must happen on the UI thread, so this blocks the caller until the form has
            // set OK, marked the close as handled and closed.
            this.Invoke((MethodInvoker)delegate
            {
                DialogResult = DialogResult.OK;
                bCloseHandled = true;
                Close();
            });
        }
        #endregion

        /// <summary>
        /// A close that neither the back button nor a successful archive started, such as the
        /// title-bar button, always reports Cancel to the caller.
        /// </summary>
        private void ArchivePrompt_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!bCloseHandled)
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        #region "Windows Form Designer generated code"

        /// <summary>
        /// Owns toolTip1, which is created with this container, so it is released together with the
        /// container in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnlOption2;
        private System.Windows.Forms.Button btnRetry;
        private System.Windows.Forms.Label lblExtractErrorInfo;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Button btnArchive;
        private System.Windows.Forms.Label lblInfoTop;
        private System.Windows.Forms.Panel pnlArchiveHomeFooter;
        private System.Windows.Forms.Button btnArchiveHomeClose;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel pnlArchiveHomeHeader;
        private System.Windows.Forms.Label lblFilters;
        private System.Windows.Forms.PictureBox ImgWarning;
        private System.Windows.Forms.Panel pnlArchiveBuisFooter;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Panel pnlArchiveBuisHeader;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblInfoBottom;
        private System.Windows.Forms.PictureBox ImgHelp;
        private System.Windows.Forms.Label lblArchiveHelp;
        private System.Windows.Forms.DataGridView dgMachineInfo;
        private System.Windows.Forms.Panel pnlArchiveLoader;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox ImgArchiveLoader;
        private System.Windows.Forms.Label lblArchiveLoader;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.DataGridViewTextBoxColumn CompName;
        private System.Windows.Forms.DataGridViewTextBoxColumn BackupSize;
        private System.Windows.Forms.DataGridViewTextBoxColumn LastActivity;

        /// <summary>
        /// Removing a new delegate instance still unsubscribes because delegates compare equal when
        /// they share a target and method; this drops ThemeLoader's reference to the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ThemeLoader.ThemeChanged -= new EventHandler(OnThemeChanged);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The form is designed at 1130x642 with pnlOption2 hidden at 16,16 and pnlMain at 560,16;
        /// InitForm later resizes the window to pnlMain and moves it to the origin, so the other
        /// positions here only lay out the designer surface.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArchivePrompt));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.pnlOption2 = new System.Windows.Forms.Panel();
            this.ImgWarning = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.pnlArchiveHomeHeader = new System.Windows.Forms.Panel();
            this.lblFilters = new System.Windows.Forms.Label();
            this.pnlArchiveHomeFooter = new System.Windows.Forms.Panel();
            this.btnArchiveHomeClose = new System.Windows.Forms.Button();
            this.btnRetry = new System.Windows.Forms.Button();
            this.lblExtractErrorInfo = new System.Windows.Forms.Label();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.lblInfoBottom = new System.Windows.Forms.Label();
            this.ImgHelp = new System.Windows.Forms.PictureBox();
            this.lblArchiveHelp = new System.Windows.Forms.Label();
            this.dgMachineInfo = new System.Windows.Forms.DataGridView();
            this.CompName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BackupSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LastActivity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlArchiveBuisFooter = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this.pnlArchiveBuisHeader = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnArchive = new System.Windows.Forms.Button();
            this.lblInfoTop = new System.Windows.Forms.Label();
            this.pnlArchiveLoader = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ImgArchiveLoader = new System.Windows.Forms.PictureBox();
            this.lblArchiveLoader = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlOption2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ImgWarning)).BeginInit();
            this.pnlArchiveHomeHeader.SuspendLayout();
            this.pnlArchiveHomeFooter.SuspendLayout();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ImgHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgMachineInfo)).BeginInit();
            this.pnlArchiveBuisFooter.SuspendLayout();
            this.pnlArchiveBuisHeader.SuspendLayout();
            this.pnlArchiveLoader.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ImgArchiveLoader)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlOption2
            // 
            this.pnlOption2.BackColor = System.Drawing.Color.White;
            this.pnlOption2.Controls.Add(this.ImgWarning);
            this.pnlOption2.Controls.Add(this.label2);
            this.pnlOption2.Controls.Add(this.pnlArchiveHomeHeader);
            this.pnlOption2.Controls.Add(this.pnlArchiveHomeFooter);
            this.pnlOption2.Controls.Add(this.btnRetry);
            this.pnlOption2.Controls.Add(this.lblExtractErrorInfo);
            this.pnlOption2.Location = new System.Drawing.Point(16, 16);
            this.pnlOption2.Name = "pnlOption2";
            this.pnlOption2.Size = new System.Drawing.Size(536, 392);
            this.pnlOption2.TabIndex = 5;
            this.pnlOption2.Visible = false;
            // 
            // ImgWarning
            // 
            this.ImgWarning.BackColor = System.Drawing.Color.Transparent;
            this.ImgWarning.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImgWarning.BackgroundImage")));
            this.ImgWarning.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ImgWarning.Location = new System.Drawing.Point(23, 275);
            this.ImgWarning.Name = "ImgWarning";
            this.ImgWarning.Size = new System.Drawing.Size(50, 50);
            this.ImgWarning.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ImgWarning.TabIndex = 32;
            this.ImgWarning.TabStop = false;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Arial", 10F);
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.label2.Location = new System.Drawing.Point(80, 272);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(432, 64);
            this.label2.TabIndex = 31;
            this.label2.Text = "Archiving means to close the old backup; so you won't be able to resume backup on it; however, you will be able to restore files from it.";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlArchiveHomeHeader
            // 
            this.pnlArchiveHomeHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.pnlArchiveHomeHeader.Controls.Add(this.lblFilters);
            this.pnlArchiveHomeHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlArchiveHomeHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlArchiveHomeHeader.Name = "pnlArchiveHomeHeader";
            this.pnlArchiveHomeHeader.Size = new System.Drawing.Size(536, 54);
            this.pnlArchiveHomeHeader.TabIndex = 30;
            // 
            // lblFilters
            // 
            this.lblFilters.AutoSize = true;
            this.lblFilters.Font = new System.Drawing.Font("Arial", 16F);
            this.lblFilters.ForeColor = System.Drawing.Color.White;
            this.lblFilters.Location = new System.Drawing.Point(21, 12);
            this.lblFilters.Name = "lblFilters";
            this.lblFilters.Size = new System.Drawing.Size(228, 25);
            this.lblFilters.TabIndex = 24;
            this.lblFilters.Text = "Archive the old backup";
            // 
            // pnlArchiveHomeFooter
            // 
            this.pnlArchiveHomeFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.pnlArchiveHomeFooter.Controls.Add(this.btnArchiveHomeClose);
            this.pnlArchiveHomeFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlArchiveHomeFooter.Location = new System.Drawing.Point(0, 347);
            this.pnlArchiveHomeFooter.Name = "pnlArchiveHomeFooter";
            this.pnlArchiveHomeFooter.Size = new System.Drawing.Size(536, 45);
            this.pnlArchiveHomeFooter.TabIndex = 29;
            // 
            // btnArchiveHomeClose
            // 
            this.btnArchiveHomeClose.BackColor = System.Drawing.Color.Transparent;
            this.btnArchiveHomeClose.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnArchiveHomeClose.BackgroundImage")));
            this.btnArchiveHomeClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnArchiveHomeClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnArchiveHomeClose.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnArchiveHomeClose.FlatAppearance.BorderSize = 0;
            this.btnArchiveHomeClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnArchiveHomeClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
            this.btnArchiveHomeClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnArchiveHomeClose.Font = new System.Drawing.Font("Arial", 13F);
            this.btnArchiveHomeClose.ForeColor = System.Drawing.Color.White;
            this.btnArchiveHomeClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnArchiveHomeClose.Location = new System.Drawing.Point(471, 0);
            this.btnArchiveHomeClose.Name = "btnArchiveHomeClose";
            this.btnArchiveHomeClose.Size = new System.Drawing.Size(65, 45);
            this.btnArchiveHomeClose.TabIndex = 83;
            this.btnArchiveHomeClose.UseVisualStyleBackColor = false;
            // 
            // btnRetry
            // 
            this.btnRetry.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnRetry.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.btnRetry.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRetry.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.btnRetry.FlatAppearance.BorderSize = 0;
            this.btnRetry.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.btnRetry.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(144)))), ((int)(((byte)(219)))));
            this.btnRetry.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRetry.Font = new System.Drawing.Font("Arial", 10F);
            this.btnRetry.ForeColor = System.Drawing.Color.White;
            this.btnRetry.Location = new System.Drawing.Point(118, 176);
            this.btnRetry.Name = "btnRetry";
            this.btnRetry.Size = new System.Drawing.Size(300, 40);
            this.btnRetry.TabIndex = 0;
            this.btnRetry.Text = "Proceed with Archiving old Backup";
            this.btnRetry.UseVisualStyleBackColor = false;
            // 
            // lblExtractErrorInfo
            // 
            this.lblExtractErrorInfo.Font = new System.Drawing.Font("Arial", 10F);
            this.lblExtractErrorInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblExtractErrorInfo.Location = new System.Drawing.Point(24, 64);
            this.lblExtractErrorInfo.Name = "lblExtractErrorInfo";
            this.lblExtractErrorInfo.Size = new System.Drawing.Size(488, 64);
            this.lblExtractErrorInfo.TabIndex = 0;
            this.lblExtractErrorInfo.Text = "Since you are starting a new backup. You will need to Archive* your old  backup. ";
            this.lblExtractErrorInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.White;
            this.pnlMain.Controls.Add(this.lblInfoBottom);
            this.pnlMain.Controls.Add(this.ImgHelp);
            this.pnlMain.Controls.Add(this.lblArchiveHelp);
            this.pnlMain.Controls.Add(this.dgMachineInfo);
            this.pnlMain.Controls.Add(this.pnlArchiveBuisFooter);
            this.pnlMain.Controls.Add(this.pnlArchiveBuisHeader);
            this.pnlMain.Controls.Add(this.btnArchive);
            this.pnlMain.Controls.Add(this.lblInfoTop);
            this.pnlMain.Location = new System.Drawing.Point(560, 16);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(536, 440);
            this.pnlMain.TabIndex = 6;
            // 
            // lblInfoBottom
            // 
            this.lblInfoBottom.Font = new System.Drawing.Font("Arial", 10F);
            this.lblInfoBottom.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblInfoBottom.Location = new System.Drawing.Point(18, 200);
            this.lblInfoBottom.Name = "lblInfoBottom";
            this.lblInfoBottom.Size = new System.Drawing.Size(502, 56);
            this.lblInfoBottom.TabIndex = 36;
            this.lblInfoBottom.Text = "To proceed protecting this computer, you will need to stop backing up the listed computer by archiving* it.";
            this.lblInfoBottom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ImgHelp
            // 
            this.ImgHelp.BackColor = System.Drawing.Color.Transparent;
            this.ImgHelp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImgHelp.BackgroundImage")));
            this.ImgHelp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ImgHelp.Location = new System.Drawing.Point(18, 335);
            this.ImgHelp.Name = "ImgHelp";
            this.ImgHelp.Size = new System.Drawing.Size(50, 50);
            this.ImgHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ImgHelp.TabIndex = 35;
            this.ImgHelp.TabStop = false;
            // 
            // lblArchiveHelp
            // 
            this.lblArchiveHelp.Font = new System.Drawing.Font("Arial", 10F);
            this.lblArchiveHelp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblArchiveHelp.Location = new System.Drawing.Point(71, 329);
            this.lblArchiveHelp.Name = "lblArchiveHelp";
            this.lblArchiveHelp.Size = new System.Drawing.Size(449, 64);
            this.lblArchiveHelp.TabIndex = 34;
            this.lblArchiveHelp.Text = "Archiving means to close the old backup; so you won't be able to resume backup on it; however, you will be able to restore files from it.";
            this.lblArchiveHelp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dgMachineInfo
            // 
            this.dgMachineInfo.AllowUserToAddRows = false;
            this.dgMachineInfo.AllowUserToDeleteRows = false;
            this.dgMachineInfo.AllowUserToResizeRows = false;
            this.dgMachineInfo.BackgroundColor = System.Drawing.Color.White;
            this.dgMachineInfo.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.dgMachineInfo.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgMachineInfo.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgMachineInfo.ColumnHeadersHeight = 30;
            this.dgMachineInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgMachineInfo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.CompName,
            this.BackupSize,
            this.LastActivity});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgMachineInfo.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgMachineInfo.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgMachineInfo.EnableHeadersVisualStyles = false;
            this.dgMachineInfo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.dgMachineInfo.Location = new System.Drawing.Point(18, 116);
            this.dgMachineInfo.MultiSelect = false;
            this.dgMachineInfo.Name = "dgMachineInfo";
            this.dgMachineInfo.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgMachineInfo.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgMachineInfo.RowHeadersVisible = false;
            this.dgMachineInfo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgMachineInfo.ShowCellErrors = false;
            this.dgMachineInfo.ShowCellToolTips = false;
            this.dgMachineInfo.ShowEditingIcon = false;
            this.dgMachineInfo.ShowRowErrors = false;
            this.dgMachineInfo.Size = new System.Drawing.Size(500, 68);
            this.dgMachineInfo.TabIndex = 33;
            // 
            // CompName
            // 
            this.CompName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.CompName.HeaderText = "Computer Name";
            this.CompName.Name = "CompName";
            this.CompName.ReadOnly = true;
            // 
            // BackupSize
            // 
            this.BackupSize.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.BackupSize.HeaderText = "Backup Size";
            this.BackupSize.Name = "BackupSize";
            this.BackupSize.ReadOnly = true;
            // 
            // LastActivity
            // 
            this.LastActivity.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.LastActivity.HeaderText = "Last Activity";
            this.LastActivity.Name = "LastActivity";
            this.LastActivity.ReadOnly = true;
            // 
            // pnlArchiveBuisFooter
            // 
            this.pnlArchiveBuisFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.pnlArchiveBuisFooter.Controls.Add(this.btnClose);
            this.pnlArchiveBuisFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlArchiveBuisFooter.Location = new System.Drawing.Point(0, 395);
            this.pnlArchiveBuisFooter.Name = "pnlArchiveBuisFooter";
            this.pnlArchiveBuisFooter.Size = new System.Drawing.Size(536, 45);
            this.pnlArchiveBuisFooter.TabIndex = 32;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnClose.BackgroundImage")));
            this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClose.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Arial", 13F);
            this.btnClose.ForeColor = System.Drawing.Color.White;
            this.btnClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClose.Location = new System.Drawing.Point(471, 0);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(65, 45);
            this.btnClose.TabIndex = 83;
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // pnlArchiveBuisHeader
            // 
            this.pnlArchiveBuisHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.pnlArchiveBuisHeader.Controls.Add(this.lblTitle);
            this.pnlArchiveBuisHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlArchiveBuisHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlArchiveBuisHeader.Name = "pnlArchiveBuisHeader";
            this.pnlArchiveBuisHeader.Size = new System.Drawing.Size(536, 54);
            this.pnlArchiveBuisHeader.TabIndex = 31;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Arial", 16F);
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(21, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(224, 25);
            this.lblTitle.TabIndex = 24;
            this.lblTitle.Text = "Archive Old Computer";
            // 
            // btnArchive
            // 
            this.btnArchive.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.btnArchive.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnArchive.FlatAppearance.BorderSize = 0;
            this.btnArchive.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.btnArchive.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(144)))), ((int)(((byte)(219)))));
            this.btnArchive.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnArchive.Font = new System.Drawing.Font("Arial", 10F);
            this.btnArchive.ForeColor = System.Drawing.Color.White;
            this.btnArchive.Location = new System.Drawing.Point(174, 272);
            this.btnArchive.Name = "btnArchive";
            this.btnArchive.Size = new System.Drawing.Size(170, 40);
            this.btnArchive.TabIndex = 1;
            this.btnArchive.Text = "Archive Old Computer";
            this.btnArchive.UseVisualStyleBackColor = false;
            this.btnArchive.Click += new System.EventHandler(this.btnArchive_Click);
            // 
            // lblInfoTop
            // 
            this.lblInfoTop.Font = new System.Drawing.Font("Arial", 10F);
            this.lblInfoTop.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblInfoTop.Location = new System.Drawing.Point(18, 72);
            this.lblInfoTop.Name = "lblInfoTop";
            this.lblInfoTop.Size = new System.Drawing.Size(488, 32);
            this.lblInfoTop.TabIndex = 0;
            this.lblInfoTop.Text = "Dalvonia detected that this computer is associated to this account:";
            this.lblInfoTop.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlArchiveLoader
            // 
            this.pnlArchiveLoader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.pnlArchiveLoader.Controls.Add(this.panel1);
            this.pnlArchiveLoader.Location = new System.Drawing.Point(104, 416);
            this.pnlArchiveLoader.Name = "pnlArchiveLoader";
            this.pnlArchiveLoader.Size = new System.Drawing.Size(200, 150);
            this.pnlArchiveLoader.TabIndex = 11;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.ImgArchiveLoader);
            this.panel1.Controls.Add(this.lblArchiveLoader);
            this.panel1.Location = new System.Drawing.Point(4, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(192, 142);
            this.panel1.TabIndex = 0;
            // 
            // ImgArchiveLoader
            // 
            this.ImgArchiveLoader.BackColor = System.Drawing.Color.Transparent;
            this.ImgArchiveLoader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ImgArchiveLoader.Image = ((System.Drawing.Image)(resources.GetObject("ImgArchiveLoader.Image")));
            this.ImgArchiveLoader.Location = new System.Drawing.Point(63, 16);
            this.ImgArchiveLoader.Name = "ImgArchiveLoader";
            this.ImgArchiveLoader.Size = new System.Drawing.Size(64, 64);
            this.ImgArchiveLoader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ImgArchiveLoader.TabIndex = 1;
            this.ImgArchiveLoader.TabStop = false;
            // 
            // lblArchiveLoader
            // 
            this.lblArchiveLoader.BackColor = System.Drawing.Color.White;
            this.lblArchiveLoader.Font = new System.Drawing.Font("Arial", 10F);
            this.lblArchiveLoader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblArchiveLoader.Location = new System.Drawing.Point(1, 112);
            this.lblArchiveLoader.Name = "lblArchiveLoader";
            this.lblArchiveLoader.Size = new System.Drawing.Size(190, 30);
            this.lblArchiveLoader.TabIndex = 0;
            this.lblArchiveLoader.Text = "Archiving Machine...";
            this.lblArchiveLoader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ArchivePrompt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1130, 642);
            this.Controls.Add(this.pnlArchiveLoader);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.pnlOption2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "ArchivePrompt";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ArchivePrompt";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ArchivePrompt_FormClosing);
            this.Load += new System.EventHandler(this.ArchivePrompt_Load);
            this.Shown += new System.EventHandler(this.ArchivePrompt_Shown);
            this.pnlOption2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ImgWarning)).EndInit();
            this.pnlArchiveHomeHeader.ResumeLayout(false);
            this.pnlArchiveHomeHeader.PerformLayout();
            this.pnlArchiveHomeFooter.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ImgHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgMachineInfo)).EndInit();
            this.pnlArchiveBuisFooter.ResumeLayout(false);
            this.pnlArchiveBuisHeader.ResumeLayout(false);
            this.pnlArchiveBuisHeader.PerformLayout();
            this.pnlArchiveLoader.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ImgArchiveLoader)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
