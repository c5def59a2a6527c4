/*
 * Shows a dialog that lets the user skip or remove one pending file from the backup queue. Skip
 * and Remove each start a worker thread. The worker shows a loader overlay, calls the backup
 * manager, then polls the last backup status every 500 ms until it stops naming this file or the
 * manager leaves Pending. It then closes the form by marshalling back to the UI thread. Remove
 * also records the file in QueueGUI.xml with exclude="1". The _bSafeToClose flag blocks closing
 * while a worker runs, and theme colours are reapplied on every ThemeChanged event until Dispose
 * unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Dalvonia.Theme;
using DalvoniaSharedLib;
using ZetaLongPaths;


namespace Dalvonia.Forms
{
    public class IgnoreFile : Form
    {
        /// <summary>
        /// Holds the Skip or Remove worker; it is never reset to null, so once either has started,
        /// Cancel stays inert for the life of the form.
        /// </summary>
        private Thread _threadProcedure;
        private readonly string _fileName;
        /// <summary>
        /// False only while a worker is running; FormClosing cancels every close attempt in that
        /// window, and ActionCompleted sets it back to true right before calling Close.
        /// </summary>
        private bool _bSafeToClose;
        /// <summary>
        /// Created lazily the first time ActionCompleted is called from a non-UI thread, then
        /// reused for later marshalled calls.
        /// </summary>
        PendingCompleteDelegate _delPendingComplete;

        /// <summary>
        /// InitializeComponent must run first because the other Init methods and LoadColors set
        /// properties on the controls it creates.
        /// </summary>
        public IgnoreFile(string fileName)
        {
            InitializeComponent();
            InitFormFonts();
            InitForm();
            InitMain();
            LoadColors();
            _fileName = fileName;
            _bSafeToClose = true;
            // The last argument is 0 for a light theme and 1 otherwise.
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.MainBackColor), ThemeLoader.GetColor(ColorIds.MainTextColor), Policy.IsLightTheme() ? 0 : 1);
            ThemeLoader.ThemeChanged += OnThemeChanged;
        }

        private void OnThemeChanged(object sender, EventArgs e)
        {
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.MainBackColor), ThemeLoader.GetColor(ColorIds.MainTextColor),
                Policy.IsLightTheme() ? 0 : 1);
            // LoadColors runs after the generic recolouring, so its per-control assignments are
            // the values left in place for any property both set.
            ThemeLoader.ChangeControlColors(this);
            LoadColors();
        }

        /// <summary>
        /// pnlLoader takes the button colour while panel9 inside it takes the main colour; panel9
        /// sits at (4,4) and is 192x112 inside the 200x120 loader, which leaves a 4-pixel coloured
        /// frame.
        /// </summary>
        private void LoadColors()
        {
            this.BackColor = ThemeLoader.GetColor(ColorIds.MainBackColor);
            this.ForeColor = ThemeLoader.GetColor(ColorIds.MainTextColor);
            pnlMain.BackColor = ThemeLoader.GetColor(ColorIds.MainBackColor);
            pnlMain.ForeColor = ThemeLoader.GetColor(ColorIds.MainTextColor);
            panel9.BackColor = ThemeLoader.GetColor(ColorIds.MainBackColor);
            panel9.ForeColor = ThemeLoader.GetColor(ColorIds.MainTextColor);
            lblLoader.BackColor = ThemeLoader.GetColor(ColorIds.MainBackColor);
            lblLoader.ForeColor = ThemeLoader.GetColor(ColorIds.MainTextColor);
            lblInfo.BackColor = ThemeLoader.GetColor(ColorIds.MainBackColor);
            lblInfo.ForeColor = ThemeLoader.GetColor(ColorIds.MainTextColor);
            rtfFixed.BackColor = ThemeLoader.GetColor(ColorIds.MainBackColor);
            rtfFixed.ForeColor = ThemeLoader.GetColor(ColorIds.MainTextColor);
            pnlHeader.BackColor = ThemeLoader.GetColor(ColorIds.Header1BackColor);
            lblTitle.ForeColor = ThemeLoader.GetColor(ColorIds.Header1TitleTextColor);
            btnSkip.BackColor = ThemeLoader.GetColor(ColorIds.Button1BackColor);
            btnSkip.ForeColor = ThemeLoader.GetColor(ColorIds.Button1TextColor);
            btnSkip.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.Button1MouseOverBackColor);
            btnSkip.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.Button1MouseDownBackColor);
            btnRemove.BackColor = ThemeLoader.GetColor(ColorIds.Button1BackColor);
            btnRemove.ForeColor = ThemeLoader.GetColor(ColorIds.Button1TextColor);
            btnRemove.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.Button1MouseOverBackColor);
            btnRemove.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.Button1MouseDownBackColor);
            btnCancel.BackColor = ThemeLoader.GetColor(ColorIds.Button1BackColor);
            btnCancel.ForeColor = ThemeLoader.GetColor(ColorIds.Button1TextColor);
            btnCancel.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.Button1MouseOverBackColor);
            btnCancel.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.Button1MouseDownBackColor);
            pnlLoader.BackColor = ThemeLoader.GetColor(ColorIds.Button1BackColor);
        }

        private void InitFormFonts()
        {
            // Only the font family changes; the designer sizes are kept: 16 pt for the title, 10
            // pt for the buttons and loader text.
            string strFont = GHelper.GetFont();
            lblTitle.Font = new Font(strFont, 16, FontStyle.Regular, GraphicsUnit.Point);
            btnSkip.Font = new Font(strFont, 10, FontStyle.Regular, GraphicsUnit.Point);
            btnRemove.Font = new Font(strFont, 10, FontStyle.Regular, GraphicsUnit.Point);
            btnCancel.Font = new Font(strFont, 10, FontStyle.Regular, GraphicsUnit.Point);
            lblLoader.Font = new Font(strFont, 10, FontStyle.Regular, GraphicsUnit.Point);
        }

        private void InitForm()
        {
            Text = GHelper.GetResourceString("APP_TITLE", true);
            Icon = (Icon)GHelper.GetResourceImage("CLOUD_MAIN", this);
            // The form is first set to pnlMain's 500x320, so the client area shrinks below that by
            // the frame thickness.
            Size = pnlMain.Size;

            // Frame thickness is measured after the resize. If the client area came out 484x281,
            // the frame is 16x39 and the form grows to 516x359, giving exactly a 500x320 client
            // area. lblInfo and pnlLoader lie outside that area.
            int heightFrame = Height - ClientRectangle.Height;
            int widthFrame = Width - ClientRectangle.Width;

            Width += widthFrame;
            Height += heightFrame;
            pnlMain.Location = new Point(0, 0);

            StartPosition = FormStartPosition.CenterParent;
        }

        private void InitMain()
        {
            lblTitle.Text = GHelper.GetResourceString("IDS_IGNORE_FILE", true);
            btnSkip.Text = GHelper.GetResourceString("SKIP", true);
            btnRemove.Text = GHelper.GetResourceString("REMOVE", true);
            btnCancel.Text = GHelper.GetResourceString("ID_CANCEL", true);
            ImgLoader.Image = (Image)GHelper.GetResourceImage("RESTORE_LOADER", this);

            object info = GHelper.GetResourceObject("IGNORE_INFO");
            // The IGNORE_INFO resource is cast to string and loaded as RTF, so a non-string
            // resource throws InvalidCastException here.
            rtfFixed.Rtf = (string)info;
            rtfFixed.SelectionProtected = false;
        }

        private void SkipFile()
        {
            // Runs on the worker thread; a CultureInfo built from an empty name is the invariant
            // culture, so culture-sensitive formatting on this thread doesn't follow the user's
            // locale.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(string.Empty);
            ShowLoader(LoaderState.StateSkip);
            var filesList = new List<string> { _fileName };
            // Set only after ShowLoader has disabled the buttons, so from here on the dialog
            // cannot be closed until ActionCompleted runs.
            _bSafeToClose = false;
            DalvoniaGUI.oBackupManager.vSkipFileFromPending(filesList);

            // Waits while the latest status names this file and is in neither VSS nor xdelta
            // progress. The wait ends when the status becomes null, switches to another file or a
            // progress phase, or the manager leaves Pending.
            while (DalvoniaGUI._lastBackupStatus != null && !DalvoniaGUI._lastBackupStatus.IsVSSProgress &&
                   !DalvoniaGUI._lastBackupStatus.IsXdeltaProgress &&
                   (DalvoniaGUI._lastBackupStatus.FileName != null &&
                    DalvoniaGUI._lastBackupStatus.FileName.CompareTo(_fileName) == 0))
            {
                if (DalvoniaGUI.oBackupManager?.GetBackupManagerStatus() != BackupManagerStatus.Pending)
                    break;

                Thread.Sleep(500);
            }

            // Always reports Success; the error code and the parameter dictionary are passed along
            // but ActionCompleted only closes the form.
            ActionCompleted(DalvoniaErrorCodes.Success, null);
        }

        private void BtnSkipClick(object sender, EventArgs e)
        {
            // The work runs off the UI thread so the polling loop's Thread.Sleep doesn't freeze
            // the dialog while the loader is shown.
            _threadProcedure = new Thread(SkipFile);
            _threadProcedure.Start();
        }

        private void RemoveFile()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo(string.Empty);
            ShowLoader(LoaderState.StateRemove);
            var filesList = new List<string> { _fileName };
            _bSafeToClose = false;
            DalvoniaGUI.oBackupManager.vRemoveFileFromPending(filesList);

            // The GUI queue file lives in the job folder; its root is Data, with one Item element
            // per path carrying type, path and exclude attributes.
            string strFile = ZlpPathHelper.Combine(Settings.GetInstance()._DalvoniaPaths.JobFolder, "QueueGUI.xml");

            XmlDocument doc = new XmlDocument();

            if (ZlpIOHelper.FileExists(strFile))
            {
                doc.Load(strFile);
                // The path is matched against the path attribute as a double-quoted XPath string
                // literal.
                if (doc.SelectSingleNode("Data/Item[@path=\"" + _fileName + "\"]") != null)
                {
                    XmlNode node = doc.SelectSingleNode("Data/Item[@path=\"" + _fileName + "\"]");
                    XmlAttribute attributeExclude = doc.CreateAttribute("exclude");
                    attributeExclude.InnerText = "1";
                    if (node?.Attributes != null)
                    {
                        // XmlAttributeCollection.Append replaces an existing attribute of the same
                        // name, so an item already carrying exclude ends up with a single
                        // exclude="1".
                        node.Attributes.Append(attributeExclude);
                    }
                }
                else
                {
                    // When the file exists but has no Data root, nodeData is null, no item is
                    // added, and the unchanged document is still saved.
                    XmlNode nodeData = doc.SelectSingleNode("Data");
                    XmlElement elementNew = doc.CreateElement("Item");
                    XmlAttribute attributeType = doc.CreateAttribute("type");
                    XmlAttribute attributePath = doc.CreateAttribute("path");
                    XmlAttribute attributeExclude = doc.CreateAttribute("exclude");

                    attributeType.InnerText = "1";
                    elementNew.Attributes.Append(attributeType);
                    attributePath.InnerText = _fileName;
                    elementNew.Attributes.Append(attributePath);
                    attributeExclude.InnerText = "1";
                    elementNew.Attributes.Append(attributeExclude);
                    nodeData?.AppendChild(elementNew);
                }

                Settings.SaveXml(doc, strFile);
            }
            else
            {
                // With no queue file yet, a fresh document is built with a Data root holding this
                // one item, then written to the same path.
                XmlNode nodeData = doc.CreateElement("Data");
                doc.AppendChild(nodeData);

                XmlElement elementNew = doc.CreateElement("Item");

                XmlAttribute attributeType = doc.CreateAttribute("type");
                attributeType.InnerText = "1";
                elementNew.Attributes.Append(attributeType);

                XmlAttribute attributePath = doc.CreateAttribute("path");
                attributePath.InnerText = _fileName;
                elementNew.Attributes.Append(attributePath);

                XmlAttribute attributeExclude = doc.CreateAttribute("exclude");
                attributeExclude.InnerText = "1";
                elementNew.Attributes.Append(attributeExclude);

                nodeData.AppendChild(elementNew);

                Settings.SaveXml(doc, strFile);
            }

            // Same wait as in SkipFile: it ends once the status stops naming this file, enters a
            // progress phase, or the manager is no longer Pending.
            while (DalvoniaGUI._lastBackupStatus != null && !DalvoniaGUI._lastBackupStatus.IsVSSProgress &&
                   !DalvoniaGUI._lastBackupStatus.IsXdeltaProgress &&
                   (DalvoniaGUI._lastBackupStatus.FileName != null &&
                    DalvoniaGUI._lastBackupStatus.FileName.CompareTo(_fileName) == 0))
            {
                if (DalvoniaGUI.oBackupManager?.GetBackupManagerStatus() != BackupManagerStatus.Pending)
                    break;

                Thread.Sleep(500);
            }

            ActionCompleted(DalvoniaErrorCodes.Success, null);
        }

        private void BtnRemoveClick(object sender, EventArgs e)
        {
            _threadProcedure = new Thread(RemoveFile);
            _threadProcedure.Start();
        }

        private void BtnCancelClick(object sender, EventArgs e)
        {
            // Once any worker has started, Cancel does nothing, so the dialog only closes through
            // ActionCompleted.
            if (_threadProcedure != null)
                return;

            Close();
        }

        private delegate void PendingCompleteDelegate(DalvoniaErrorCodes errorCode, Dictionary<string, string> param);
        private void ActionCompleted(DalvoniaErrorCodes errorCode, Dictionary<string, string> param)
        {
            // Invoke blocks the worker until the UI thread has run this method again with the same
            // arguments, so the worker ends only after Close has been called.
            if (InvokeRequired)
            {
                if (_delPendingComplete == null)
                    _delPendingComplete = ActionCompleted;
                Invoke(_delPendingComplete, new object[] { errorCode, param });
                return;
            }

            // Must be set before Close, otherwise FormClosing would cancel the close because a
            // worker had cleared the flag.
            _bSafeToClose = true;

            Close();
        }

        /// <summary>
        /// Selects which localised text the loader label shows.
        /// </summary>
        private enum LoaderState
        {
            StateRemove,
            StateSkip
        }

        private delegate void ShowLoaderDelegate(LoaderState state);
        /// <summary>
        /// Called from the worker, so it marshals to the UI thread; besides setting the label, it
        /// disables all three buttons and shows the overlay.
        /// </summary>
        private void ShowLoader(LoaderState state)
        {
            if (InvokeRequired)
            {
                Invoke(new ShowLoaderDelegate(ShowLoader), new object[] { state });
                return;
            }

            switch (state)
            {
                case LoaderState.StateRemove:
                    lblLoader.Text = GHelper.GetResourceString("IDS_REMOVING_FILE", true);
                    break;

                case LoaderState.StateSkip:
                    lblLoader.Text = GHelper.GetResourceString("IDS_SKIPPING_FILE", true);
                    break;
            }

            btnSkip.Enabled = false;
            btnRemove.Enabled = false;
            btnCancel.Enabled = false;
            pnlLoader.Visible = true;
        }

        private void IgnoreFile_Load(object sender, EventArgs e)
        {
            // Centres the loader over pnlMain: with 500x320 and 200x120 it lands at left 150, top
            // 100. It stays hidden until ShowLoader makes it visible.
            pnlLoader.Left = pnlMain.Width / 2 - pnlLoader.Width / 2;
            pnlLoader.Top = pnlMain.Height / 2 - pnlLoader.Height / 2;
            pnlLoader.Visible = false;
        }

        private void IgnoreFile_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Covers every close path, including the title-bar close button, not just Cancel.
            e.Cancel = !_bSafeToClose;
        }

        //force it not to change cursor to edit when entering or leaving or when the window appears
        private void rtfFixed_Enter(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
            // Moves focus off the read-only rich text box onto lblInfo, which sits outside the
            // visible client area.
            lblInfo.Focus();
        }

        private void rtfFixed_Leave(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
        }

        private void rtfFixed_MouseMove(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Default;
        }

        private void rtfFixed_MouseHover(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
        }

        private void rtfFixed_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
        }

        private void rtfFixed_MouseEnter(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
        }

        private void rtfFixed_MouseDown(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Default;
        }

        private void rtfFixed_MouseUp(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Default;
        }

        private void IgnoreFile_Shown(object sender, EventArgs e)
        {
            // Repeats rtfFixed's colours once the form is first shown, on top of the same
            // assignments in LoadColors.
            rtfFixed.BackColor = ThemeLoader.GetColor(ColorIds.MainBackColor);
            rtfFixed.ForeColor = ThemeLoader.GetColor(ColorIds.MainTextColor);
        }

        #region Visual_Prop

        protected override void Dispose(bool disposing)
        {
            // Unsubscribes from the static ThemeChanged event first, so a disposed form isn't
            // recoloured and isn't kept reachable by that event.
            ThemeLoader.ThemeChanged -= OnThemeChanged;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private IContainer components;
        private Button btnRemove;
        private Button btnSkip;
        private Button btnCancel;
        private Label lblInfo;
        private Panel pnlMain;
        private Panel pnlHeader;
        private Label lblTitle;
        private Panel pnlLoader;
        private Panel panel9;
        private PictureBox ImgLoader;
        private Label lblLoader;
        private RichTextBox rtfFixed;

        /// <summary>
        /// Designer layout. Colours and fonts set here are replaced by LoadColors and
        /// InitFormFonts, the loader image by InitMain, and pnlLoader's position at (524,117) by
        /// the Load handler.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(IgnoreFile));
            btnRemove = new Button();
            btnSkip = new Button();
            btnCancel = new Button();
            lblInfo = new Label();
            pnlMain = new Panel();
            rtfFixed = new RichTextBox();
            pnlHeader = new Panel();
            lblTitle = new Label();
            pnlLoader = new Panel();
            panel9 = new Panel();
            ImgLoader = new PictureBox();
            lblLoader = new Label();
            pnlMain.SuspendLayout();
            pnlHeader.SuspendLayout();
            pnlLoader.SuspendLayout();
            panel9.SuspendLayout();
            ((ISupportInitialize)ImgLoader).BeginInit();
            SuspendLayout();
            // 
            // btnRemove
            // 
            btnRemove.BackColor = Color.FromArgb(0, 114, 198);
            btnRemove.Cursor = Cursors.Hand;
            btnRemove.FlatAppearance.BorderSize = 0;
            btnRemove.FlatAppearance.MouseDownBackColor = Color.FromArgb(0, 114, 198);
            btnRemove.FlatAppearance.MouseOverBackColor = Color.FromArgb(43, 144, 219);
            btnRemove.FlatStyle = FlatStyle.Flat;
            btnRemove.Font = new Font("Arial", 10F);
            btnRemove.ForeColor = Color.White;
            btnRemove.Location = new Point(188, 251);
            btnRemove.Name = "btnRemove";
            btnRemove.Size = new Size(130, 40);
            btnRemove.TabIndex = 2;
            btnRemove.Text = "Remove";
            btnRemove.UseVisualStyleBackColor = false;
            btnRemove.Click += BtnRemoveClick;
            // 
            // btnSkip
            // 
            btnSkip.BackColor = Color.FromArgb(0, 114, 198);
            btnSkip.Cursor = Cursors.Hand;
            btnSkip.FlatAppearance.BorderSize = 0;
            btnSkip.FlatAppearance.MouseDownBackColor = Color.FromArgb(0, 114, 198);
            btnSkip.FlatAppearance.MouseOverBackColor = Color.FromArgb(43, 144, 219);
            btnSkip.FlatStyle = FlatStyle.Flat;
            btnSkip.Font = new Font("Arial", 10F);
            btnSkip.ForeColor = Color.White;
            btnSkip.Location = new Point(25, 251);
            btnSkip.Name = "btnSkip";
            btnSkip.Size = new Size(130, 40);
            btnSkip.TabIndex = 0;
            btnSkip.Text = "Skip";
            btnSkip.UseVisualStyleBackColor = false;
            btnSkip.Click += BtnSkipClick;
            // 
            // btnCancel
            // 
            btnCancel.BackColor = Color.FromArgb(0, 114, 198);
            btnCancel.Cursor = Cursors.Hand;
            btnCancel.FlatAppearance.BorderSize = 0;
            btnCancel.FlatAppearance.MouseDownBackColor = Color.FromArgb(0, 114, 198);
            btnCancel.FlatAppearance.MouseOverBackColor = Color.FromArgb(43, 144, 219);
            btnCancel.FlatStyle = FlatStyle.Flat;
            btnCancel.Font = new Font("Arial", 10F);
            btnCancel.ForeColor = Color.White;
            btnCancel.Location = new Point(350, 251);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(130, 40);
            btnCancel.TabIndex = 1;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = false;
            btnCancel.Click += BtnCancelClick;
            // 
            // lblInfo
            // 
            lblInfo.Font = new Font("Arial", 10F);
            lblInfo.ForeColor = Color.FromArgb(51, 51, 51);
            lblInfo.Location = new Point(147, 347);
            lblInfo.Name = "lblInfo";
            lblInfo.Size = new Size(460, 143);
            lblInfo.TabIndex = 0;
            lblInfo.Text = resources.GetString("lblInfo.Text");
            lblInfo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pnlMain
            // 
            pnlMain.BackColor = Color.White;
            pnlMain.Controls.Add(rtfFixed);
            pnlMain.Controls.Add(btnRemove);
            pnlMain.Controls.Add(pnlHeader);
            pnlMain.Controls.Add(btnSkip);
            pnlMain.Controls.Add(btnCancel);
            pnlMain.Location = new Point(0, 0);
            pnlMain.Name = "pnlMain";
            pnlMain.Size = new Size(500, 320);
            pnlMain.TabIndex = 3;
            // 
            // rtfFixed
            // 
            rtfFixed.BackColor = Color.White;
            rtfFixed.BorderStyle = BorderStyle.None;
            rtfFixed.Cursor = Cursors.Default;
            rtfFixed.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            rtfFixed.Location = new Point(10, 60);
            rtfFixed.Name = "rtfFixed";
            rtfFixed.ReadOnly = true;
            rtfFixed.ScrollBars = RichTextBoxScrollBars.None;
            rtfFixed.Size = new Size(480, 173);
            rtfFixed.TabIndex = 65;
            rtfFixed.Text = "";
            rtfFixed.Enter += rtfFixed_Enter;
            rtfFixed.Leave += rtfFixed_Leave;
            rtfFixed.MouseDown += rtfFixed_MouseDown;
            rtfFixed.MouseEnter += rtfFixed_MouseEnter;
            rtfFixed.MouseLeave += rtfFixed_MouseLeave;
            rtfFixed.MouseHover += rtfFixed_MouseHover;
            rtfFixed.MouseMove += rtfFixed_MouseMove;
            rtfFixed.MouseUp += rtfFixed_MouseUp;
            // 
            // pnlHeader
            // 
            pnlHeader.BackColor = Color.FromArgb(51, 51, 51);
            pnlHeader.Controls.Add(lblTitle);
            pnlHeader.Dock = DockStyle.Top;
            pnlHeader.Location = new Point(0, 0);
            pnlHeader.Name = "pnlHeader";
            pnlHeader.Size = new Size(500, 54);
            pnlHeader.TabIndex = 64;
            // 
            // lblTitle
            // 
            lblTitle.AutoSize = true;
            lblTitle.Font = new Font("Arial", 16F);
            lblTitle.ForeColor = Color.White;
            lblTitle.Location = new Point(21, 12);
            lblTitle.Name = "lblTitle";
            lblTitle.Size = new Size(113, 25);
            lblTitle.TabIndex = 24;
            lblTitle.Text = "Ignore File";
            // 
            // pnlLoader
            // 
            pnlLoader.BackColor = Color.FromArgb(0, 114, 198);
            pnlLoader.Controls.Add(panel9);
            pnlLoader.Location = new Point(524, 117);
            pnlLoader.Name = "pnlLoader";
            pnlLoader.Size = new Size(200, 120);
            pnlLoader.TabIndex = 10;
            // 
            // panel9
            // 
            panel9.BackColor = Color.White;
            panel9.Controls.Add(ImgLoader);
            panel9.Controls.Add(lblLoader);
            panel9.Location = new Point(4, 4);
            panel9.Name = "panel9";
            panel9.Size = new Size(192, 112);
            panel9.TabIndex = 0;
            // 
            // ImgLoader
            // 
            ImgLoader.BackgroundImageLayout = ImageLayout.Center;
            ImgLoader.Image = (Image)resources.GetObject("ImgLoader.Image");
            ImgLoader.Location = new Point(57, 3);
            ImgLoader.Name = "ImgLoader";
            ImgLoader.Size = new Size(64, 64);
            ImgLoader.SizeMode = PictureBoxSizeMode.Zoom;
            ImgLoader.TabIndex = 1;
            ImgLoader.TabStop = false;
            // 
            // lblLoader
            // 
            lblLoader.BackColor = Color.White;
            lblLoader.Font = new Font("Arial", 10F);
            lblLoader.ForeColor = Color.FromArgb(51, 51, 51);
            lblLoader.Location = new Point(1, 82);
            lblLoader.Name = "lblLoader";
            lblLoader.Size = new Size(190, 30);
            lblLoader.TabIndex = 0;
            lblLoader.Text = "Loading...";
            lblLoader.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // IgnoreFile
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Color.White;
            ClientSize = new Size(779, 532);
            Controls.Add(pnlLoader);
            Controls.Add(pnlMain);
            Controls.Add(lblInfo);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "IgnoreFile";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Dalvonia";
            FormClosing += IgnoreFile_FormClosing;
            Load += IgnoreFile_Load;
            Shown += IgnoreFile_Shown;
            pnlMain.ResumeLayout(false);
            pnlHeader.ResumeLayout(false);
            pnlHeader.PerformLayout();
            pnlLoader.ResumeLayout(false);
            panel9.ResumeLayout(false);
            ((ISupportInitialize)ImgLoader).EndInit();
            ResumeLayout(false);

        }
        #endregion
    }
}
