/*
 * Shows progress for a Hybrid+ re-index that runs on a background thread while the form stays
 * responsive. The constructor builds, localizes and themes the controls. Load subscribes to the
 * backup manager's progress event, and Shown starts the worker thread, whose updates are
 * marshalled back to the UI thread to resize the bar. The form only closes when `_bUserClose` has
 * been set, either by the worker finishing or by the abort path. The abort path waits for the
 * worker thread and then closes the form, and any other close request is turned into the cancel
 * prompt.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Dalvonia.CommonTypes;
using Dalvonia.HybridBackup;
using Dalvonia.Theme;
using DalvoniaSharedLib;

namespace Dalvonia.Forms.Hybrid
{
    public partial class HybridReindexProgress : Form
    {
        /// <summary>
        /// InitializeComponent must run first because the later calls overwrite the designer's
        /// fonts, texts and colors. The Dispose override in the designer part removes the
        /// ThemeChanged handler added here.
        /// </summary>
        public HybridReindexProgress()
        {
            InitializeComponent();
            InitFonts();
            InitForm();
            LoadColors();
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.WINDOW_BACKGROUND), ThemeLoader.GetColor(ColorIds.WINDOW_TEXT), Policy.IsLightTheme() ? 0 : 1);
            ThemeLoader.ThemeChanged += OnThemeChanged;
        }

        /// <summary>
        /// ChangeControlColors runs before LoadColors, so the specific colors set in LoadColors win
        /// over the generic ones.
        /// </summary>
        private void OnThemeChanged(object sender, EventArgs e)
        {
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.WINDOW_BACKGROUND), ThemeLoader.GetColor(ColorIds.WINDOW_TEXT), Policy.IsLightTheme() ? 0 : 1);
            ThemeLoader.ChangeControlColors(this);
            LoadColors();
        }

        /// <summary>
        /// Also reloads the loader image, presumably because `GHelper.GetResourceImage` receives
        /// the form and may return a theme-dependent variant.
        /// </summary>
        private void LoadColors()
        {
            this.BackColor = ThemeLoader.GetColor(ColorIds.WINDOW_BACKGROUND);
            this.ForeColor = ThemeLoader.GetColor(ColorIds.WINDOW_TEXT);

            lblInfo.BackColor = ThemeLoader.GetColor(ColorIds.WINDOW_BACKGROUND);
            lblInfo.ForeColor = ThemeLoader.GetColor(ColorIds.WINDOW_TEXT);

            pnlVerifyInner.BackColor = ThemeLoader.GetColor(ColorIds.WINDOW_BACKGROUND);
            pnlVerifyInner.ForeColor = ThemeLoader.GetColor(ColorIds.WINDOW_TEXT);

            lblAborting.BackColor = ThemeLoader.GetColor(ColorIds.WINDOW_BACKGROUND);
            lblAborting.ForeColor = ThemeLoader.GetColor(ColorIds.WINDOW_TEXT);

            pnlHeader.BackColor = ThemeLoader.GetColor(ColorIds.PANEL_TITLE_BACKGROUND);
            lblTitle.ForeColor = ThemeLoader.GetColor(ColorIds.PANEL_TITLE_TEXT);

            pnlLoader.BackColor = ThemeLoader.GetColor(ColorIds.PANEL_BORDER);

            //ProgressBar
            panelProgressBar.BackColor = ThemeLoader.GetColor(ColorIds.SUCCESS_BACKGROUND);
            panelProgressBarInner.BackColor = ThemeLoader.GetColor(ColorIds.BUTTON_SECONDARY_BACKGROUND);
            lblProgressPercentage.ForeColor = ThemeLoader.GetColor(ColorIds.PROGRESSBAR_TEXT);

            //Buttons
            pnlFooter.BackColor = ThemeLoader.GetColor(ColorIds.PANEL_BACKGROUND);
            imgLoader.Image = (Image)GHelper.GetResourceImage("RESTORE_LOADER", this);
        }

        /// <summary>
        /// Centers the aborting panel on the form's outer size. For example, a 510×311 form and a
        /// 200×130 panel give Left = 255 − 100 = 155 and Top = 155 − 65 = 90.
        /// </summary>
        void InitForm()
        {
            panelProgressBar.Width = 0;
            lblProgressPercentage.Text = "0%";
            this.toolTip1.OwnerDraw = true;
            toolTip1.Draw += new DrawToolTipEventHandler(toolTip1_Draw);
            toolTip1.SetToolTip(btnCancel, GHelper.GetResourceString("CANCEL"));

            lblInfo.Text = GHelper.GetResourceString("IDS_HYBRID_REINDEX_INFO");
            lblTitle.Text = GHelper.GetResourceString("IDS_HYBRID_TITLE");
            lblAborting.Text = GHelper.GetResourceString("IDS_ABORTING");

            imgLoader.Image = (Image)GHelper.GetResourceImage("RESTORE_LOADER", this);
            btnCancel.Image = (Image)GHelper.GetResourceImage("IMG_BACK_SMALL", this);

            this.Text = GHelper.GetResourceString("APP_TITLE");

            pnlLoader.Left = (this.Width / 2) - (pnlLoader.Width / 2);
            pnlLoader.Top = (this.Height / 2) - (pnlLoader.Height / 2);
        }

        /// <summary>
        /// Paints owner-drawn tooltips in theme colors. The border rectangle is one pixel smaller
        /// so its right and bottom edges stay inside the bounds, and the text is inset 3 px
        /// horizontally and 2 px vertically.
        /// </summary>
        void toolTip1_Draw(object sender, DrawToolTipEventArgs e)
        {
            e.Graphics.FillRectangle(new SolidBrush(ThemeLoader.GetColor(ColorIds.TOOLTIP_BACKGROUND)), e.Bounds);
            e.Graphics.DrawRectangle(new Pen(ThemeLoader.GetColor(ColorIds.TOOLTIP_BORDER)), new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1));
            TextRenderer.DrawText(e.Graphics, e.ToolTipText, e.Font, new Rectangle(e.Bounds.X + 3, e.Bounds.Y + 2, e.Bounds.Width - 6, e.Bounds.Height - 4), ThemeLoader.GetColor(ColorIds.TOOLTIP_TEXT), ThemeLoader.GetColor(ColorIds.TOOLTIP_BACKGROUND), TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }


        /// <summary>
        /// Replaces the designer's fixed Arial fonts with the configured font at the same sizes.
        /// </summary>
        void InitFonts() { 

            string font = GHelper.GetFont();

            lblTitle.Font = new Font(font, 16, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblInfo.Font = new Font(font, 10, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblProgressPercentage.Font = new Font(font, 20, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblAborting.Font = new Font(font, 10, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        }

        /// <summary>
        /// Hides the aborting panel until a cancel is confirmed, then starts listening for
        /// progress.
        /// </summary>
        void HybridReindexProgressLoad(object sender, EventArgs e)
        {
            pnlLoader.Visible = false;
            DalvoniaGUI.oBackupManager.HybridReindexProgressEvent += ReIndexProgress;

        }

        /// <summary>
        /// Closing is allowed only when `_bUserClose` is true, and only HybridComplete and
        /// CloseDialog set it. `_aborted` keeps a later close attempt from prompting again after
        /// the user has already confirmed the abort.
        /// </summary>
        private bool _bUserClose;
        private bool _aborted;

        /// <summary>
        /// Called from the worker thread, this re-enters itself on the UI thread through a
        /// synchronous Invoke with a cached delegate. The bar width is a fraction of the inner
        /// panel: 37% of 394 gives 145.78, which is truncated to 145. Any exception is swallowed.
        /// </summary>
        void ReIndexProgress(int Percentage, long totalFiles, long totalSize)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    if (_delProgress == null)
                    {
                        _delProgress = new PreogressDelegate(ReIndexProgress);
                    }
                    this.Invoke(_delProgress, new object[] { Percentage, totalFiles, totalSize });
                }
                else
                {
                    lblProgressPercentage.Text = string.Format("{0}%", Percentage);
                    double width = panelProgressBarInner.Width * (((double)Percentage) / 100.0);
                    panelProgressBar.Width = (int)width;
                }
            }
            catch (Exception) { }
        }

        private Thread _reIndexThread;

        /// <summary>
        /// Starting the worker in Shown ensures the form's handle exists before progress callbacks
        /// Invoke onto it.
        /// </summary>
        void HybridReindexProgressShown(object sender, EventArgs e)
        {
            _reIndexThread = new Thread(new ThreadStart(this.StartHybridReIndex));
            _reIndexThread.Start();
        }

        /// <summary>
        /// Connects to the remote location only when Hybrid backup and its password protection are
        /// both enabled. HybridComplete runs only if ReIndexHybridBackup returns normally. An
        /// exception is logged and the form is left open, which includes the ThreadAbortException
        /// raised by the forced abort.
        /// </summary>
        void StartHybridReIndex()
        {

            try
            {


                if (Settings.GetInstance()._Configurations.EnbaleHybridBackup && Settings.GetInstance()._Configurations.EnabledHybridPasswordProtection) //Hybrid
                {
                   HybridNetworkLocationsAccess.INSTANCE.ConnectToRemoteNetworkLocation();
                }

                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(string.Empty);
                DalvoniaGUI.oBackupManager.ReIndexHybridBackup();
                HybridComplete();
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Uses BeginInvoke, so the worker thread queues the close and exits without waiting on the
        /// UI thread.
        /// </summary>
        void HybridComplete()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new CompleteDelegate(HybridComplete));
            }
            else
            {
                _bUserClose = true;
                this.Close();
            } 
        }

        /// <summary>
        /// The prompt defaults to No. The abort runs on its own thread because it Joins the worker,
        /// which may be blocked in a synchronous Invoke from ReIndexProgress. Joining from the UI
        /// thread would stall until the timeout. FormClosing also calls this with null event args,
        /// which is harmless because they are not used.
        /// </summary>
        void BtnCancelClick(object sender, EventArgs e)
        {
            var result = GHelper.GMessageBox(GHelper.GetResourceString("IDS_PROMPT_ABORT_HYBRID_INDEX"), GHelper.GetResourceString("APP_TITLE"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            if (result == DialogResult.No)
                return;
            pnlLoader.Visible = true;
            _aborted = true;
            Thread t = new Thread(new ThreadStart(AbortReIndexing));
            t.Start();
        }

        /// <summary>
        /// Requests a cooperative stop, then waits up to 10 000 ms for the worker. Only if it is
        /// still running is it force-aborted, followed by an unbounded Join, and the form is then
        /// closed on the UI thread.
        /// </summary>
        void AbortReIndexing()
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(string.Empty);
            DalvoniaGUI.oBackupManager.AbortHybridReIndexing();

            if (!_reIndexThread.Join(10 * 1000))
            {
                _reIndexThread.Abort();
                _reIndexThread.Join();
            }
            CloseDialog();
        }

        /// <summary>
        /// Any exception from Invoke or Close is ignored, so the abort thread always ends quietly.
        /// </summary>
        void CloseDialog()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new CloseDialogDelegate(CloseDialog));
                }
                else
                {
                    this._bUserClose = true;
                    this.Close();
                }
            }
            catch
            {

            }
        } 

        /// <summary>
        /// A close without `_bUserClose` is always cancelled. The first attempt opens the abort
        /// prompt, and answering No keeps the re-index running. After a confirmed abort, further
        /// attempts are simply cancelled until CloseDialog closes the form.
        /// </summary>
        void HybridReindexProgressFormClosing(object sender, FormClosingEventArgs e)
        {
            
            // Only a close that goes ahead disconnects, under the same condition as the connect step in StartHybridReIndex.
            if (_bUserClose && Settings.GetInstance()._Configurations.EnbaleHybridBackup && Settings.GetInstance()._Configurations.EnabledHybridPasswordProtection)
            {
               HybridNetworkLocationsAccess.INSTANCE.DisconnectFromRemoteNetworkLocation();
            }

            if (_bUserClose)
            {
                return;
            }
            else
            {
                e.Cancel = true;
                if (!_aborted)
                {
                    BtnCancelClick(sender, null);
                }
            }
        }

        /// <summary>
        /// The progress delegate is created once and reused on each marshalled update.
        /// </summary>
        private PreogressDelegate _delProgress;
        private CloseDialogDelegate _delCLose;

        /// <summary>
        /// These delegate types match the marshalled methods' signatures so that Invoke and
        /// BeginInvoke can call them.
        /// </summary>
        private delegate void PreogressDelegate(int Percentage, long totalFiles, long totalSize);
        private delegate void CloseDialogDelegate();
        private delegate void CompleteDelegate();

    }
}
