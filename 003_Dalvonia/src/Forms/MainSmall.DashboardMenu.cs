/*
 * Keeps the form's cold-storage smart-selection entries in step with a set of data-type flags, and
 * runs the dashboard menu, the OCR and SQL panel buttons and the menu button's hover images. On
 * the flag side, btnAddCSSS_Click gets a new flag set from SmartSelectionDialog and passes it to
 * ApplyColdSSData, which adds or removes one entry per flag in _FilesFoldersListColdStorage. The
 * handler then stores the flags in _coldStorageSS and refreshes the bindings. On the menu side,
 * btnMenu_Click builds a fresh strip through LoadDashMenu before each show, and SetupMenu fills it
 * when it opens. Every item handler passes the click on to DalvoniaGUI.sysTray. The shared
 * _menuShowing flag is set by btnMenu_Click and cleared by dashMenu_Closing and by every item
 * handler, and it decides whether the next button click hides or opens the menu.
 */
using System;
using Dalvonia.Theme;
using System.Drawing;
using Dalvonia.CommonTypes;
using System.Windows.Forms;
using Platforms;

namespace Dalvonia.Forms
{
    public partial class MainSmall : Form
    {
        /// <summary>
        /// Brings _FilesFoldersListColdStorage into line with newData for ten flags: Favourites,
        /// Books, Desktop, Documents, Email, FinanceData, Music, Office, Pictures and Video. For
        /// each flag that is set, an entry is built and stored; for each flag that is clear, the
        /// matching entry is removed. The result depends only on newData and not on the previous
        /// flags. Example: newData = Books | Music stores the Books and Music entries and issues
        /// removals for the other eight keys.
        /// </summary>
        private void ApplyColdSSData(DalvoniaDataManager.DalvoniaData newData)
        {
            // One data manager instance serves every GetDataObject call in this pass.
            DalvoniaDataManager.DalvoniaDataManager dm = new DalvoniaDataManager.DalvoniaDataManager();

            // The masked value must equal the whole flag for the entry to count as selected;
            // otherwise control falls to the else branch, which removes the entry.
            if (((newData) & (DalvoniaDataManager.DalvoniaData.Favourites)) == DalvoniaDataManager.DalvoniaData.Favourites)
            {
                // Path is left empty and Name is "<SMARTSELECTION>\<BOOKMARKS>", built from the
                // current resource strings. That name is the source of the dictionary key.
                DalvoniaDataManager.ColdStorageDataObject obj = new DalvoniaDataManager.ColdStorageDataObject
                {
                    dataObj = dm.GetDataObject(DalvoniaDataManager.DalvoniaData.Favourites, null),
                    dataType = DalvoniaDataManager.DalvoniaData.Favourites,
                    Name = string.Format("{0}\\{1}", GHelper.GetResourceString("SMARTSELECTION"), GHelper.GetResourceString("BOOKMARKS")),
                    Path = string.Empty
                };

                // The key is Platform.ComputeHash of Name. The removal in the else branch rebuilds
                // the same string, so adding and removing only meet on the same key while the
                // resource strings are unchanged. Assigning through the indexer replaces any
                // existing entry, so applying the same flags again leaves one entry per flag.
                _FilesFoldersListColdStorage[Platform.ComputeHash(obj.Name)] = obj;
            }
            else
                _FilesFoldersListColdStorage.Remove(Platform.ComputeHash(string.Format("{0}\\{1}", GHelper.GetResourceString("SMARTSELECTION"), GHelper.GetResourceString("BOOKMARKS"))));

            // Same add-or-remove pattern as Favourites, keyed on the localized Books name.
            if (((newData) & (DalvoniaDataManager.DalvoniaData.Books)) == DalvoniaDataManager.DalvoniaData.Books)
            {
                DalvoniaDataManager.ColdStorageDataObject obj = new DalvoniaDataManager.ColdStorageDataObject()
                {
                    dataObj = dm.GetDataObject(DalvoniaDataManager.DalvoniaData.Books, null),
                    dataType = DalvoniaDataManager.DalvoniaData.Books,
                    Name = string.Format("{0}\\{1}", GHelper.GetResourceString("SMARTSELECTION"), GHelper.GetResourceString("BOOKS")),
                    Path = string.Empty
                };

                _FilesFoldersListColdStorage[Platform.ComputeHash(obj.Name)] = obj;
            }
            else
                _FilesFoldersListColdStorage.Remove(Platform.ComputeHash(string.Format("{0}\\{1}", GHelper.GetResourceString("SMARTSELECTION"), GHelper.GetResourceString("BOOKS"))));

            // Same pattern for Desktop.
            if (((newData) & (DalvoniaDataManager.DalvoniaData.Desktop)) == DalvoniaDataManager.DalvoniaData.Desktop)
            {
                DalvoniaDataManager.ColdStorageDataObject obj = new DalvoniaDataManager.ColdStorageDataObject()
                {
                    dataObj = dm.GetDataObject(DalvoniaDataManager.DalvoniaData.Desktop, null),
                    dataType = DalvoniaDataManager.DalvoniaData.Desktop,
                    Name = string.Format("{0}\\{1}", GHelper.GetResourceString("SMARTSELECTION"), GHelper.GetResourceString("DESKTOP")),
                    Path = string.Empty
                };

                _FilesFoldersListColdStorage[Platform.ComputeHash(obj.Name)] = obj;
            }
            else
                _FilesFoldersListColdStorage.Remove(Platform.ComputeHash(string.Format("{0}\\{1}", GHelper.GetResourceString("SMARTSELECTION"), GHelper.GetResourceString("DESKTOP"))));

            // Same pattern for Documents.
            if (((newData) & (DalvoniaDataManager.DalvoniaData.Documents)) == DalvoniaDataManager.DalvoniaData.Documents)
            {
                DalvoniaDataManager.ColdStorageDataObject obj = new DalvoniaDataManager.ColdStorageDataObject()
                {
                    dataObj = dm.GetDataObject(DalvoniaDataManager.DalvoniaData.Documents, null),
                    dataType = DalvoniaDataManager.DalvoniaData.Documents,
                    Name = string.Format("{0}\\{1}", GHelper.GetResourceString("SMARTSELECTION"), GHelper.GetResourceString("DOCUMENTS")),
                    Path = string.Empty
                };

                _FilesFoldersListColdStorage[Platform.ComputeHash(obj.Name)] = obj;
            }
            else
                _FilesFoldersListColdStorage.Remove(Platform.ComputeHash(string.Format("{0}\\{1}", GHelper.GetResourceString("SMARTSELECTION"), GHelper.GetResourceString("DOCUMENTS"))));

            // Email uses the resource key "MAIL" for its name, both here and in the removal below.
            if (((newData) & (DalvoniaDataManager.DalvoniaData.Email)) == DalvoniaDataManager.DalvoniaData.Email)
            {
                DalvoniaDataManager.ColdStorageDataObject obj = new DalvoniaDataManager.ColdStorageDataObject()
                {
                    dataObj = dm.GetDataObject(DalvoniaDataManager.DalvoniaData.Email, null),
                    dataType = DalvoniaDataManager.DalvoniaData.Email,
                    Name = string.Format("{0}\\{1}", GHelper.GetResourceString("SMARTSELECTION"), GHelper.GetResourceString("MAIL")),
                    Path = string.Empty
                };

                _FilesFoldersListColdStorage[Platform.ComputeHash(obj.Name)] = obj;
            }
            else
                _FilesFoldersListColdStorage.Remove(Platform.ComputeHash(string.Format("{0}\\{1}", GHelper.GetResourceString("SMARTSELECTION"), GHelper.GetResourceString("MAIL"))));

            // FinanceData uses the resource key "FINANIAL" as it stands, both when adding and when
            // removing, so the two keys match.
            if (((newData) & (DalvoniaDataManager.DalvoniaData.FinanceData)) == DalvoniaDataManager.DalvoniaData.FinanceData)
            {
                DalvoniaDataManager.ColdStorageDataObject obj = new DalvoniaDataManager.ColdStorageDataObject()
                {
                    dataObj = dm.GetDataObject(DalvoniaDataManager.DalvoniaData.FinanceData, null),
                    dataType = DalvoniaDataManager.DalvoniaData.FinanceData,
                    Name = string.Format("{0}\\{1}", GHelper.GetResourceString("SMARTSELECTION"), GHelper.GetResourceString("FINANIAL")),
                    Path = string.Empty
                };

                _FilesFoldersListColdStorage[Platform.ComputeHash(obj.Name)] = obj;
            }
            else
                _FilesFoldersListColdStorage.Remove(Platform.ComputeHash(string.Format("{0}\\{1}", GHelper.GetResourceString("SMARTSELECTION"), GHelper.GetResourceString("FINANIAL"))));

            // Same pattern for Music.
            if (((newData) & (DalvoniaDataManager.DalvoniaData.Music)) == DalvoniaDataManager.DalvoniaData.Music)
            {
                DalvoniaDataManager.ColdStorageDataObject obj = new DalvoniaDataManager.ColdStorageDataObject()
                {
                    dataObj = dm.GetDataObject(DalvoniaDataManager.DalvoniaData.Music, null),
                    dataType = DalvoniaDataManager.DalvoniaData.Music,
                    Name = string.Format("{0}\\{1}", GHelper.GetResourceString("SMARTSELECTION"), GHelper.GetResourceString("MUSIC")),
                    Path = string.Empty
                };

                _FilesFoldersListColdStorage[Platform.ComputeHash(obj.Name)] = obj;
            }
            else
                _FilesFoldersListColdStorage.Remove(Platform.ComputeHash(string.Format("{0}\\{1}", GHelper.GetResourceString("SMARTSELECTION"), GHelper.GetResourceString("MUSIC"))));

            // Same pattern for Office.
            if (((newData) & (DalvoniaDataManager.DalvoniaData.Office)) == DalvoniaDataManager.DalvoniaData.Office)
            {
                DalvoniaDataManager.ColdStorageDataObject obj = new DalvoniaDataManager.ColdStorageDataObject()
                {
                    dataObj = dm.GetDataObject(DalvoniaDataManager.DalvoniaData.Office, null),
                    dataType = DalvoniaDataManager.DalvoniaData.Office,
                    Name = string.Format("{0}\\{1}", GHelper.GetResourceString("SMARTSELECTION"), GHelper.GetResourceString("OFFICE")),
                    Path = string.Empty
                };

                _FilesFoldersListColdStorage[Platform.ComputeHash(obj.Name)] = obj;
            }
            else
                _FilesFoldersListColdStorage.Remove(Platform.ComputeHash(string.Format("{0}\\{1}", GHelper.GetResourceString("SMARTSELECTION"), GHelper.GetResourceString("OFFICE"))));

            // Pictures uses the resource key "PHOTOS".
            if (((newData) & (DalvoniaDataManager.DalvoniaData.Pictures)) == DalvoniaDataManager.DalvoniaData.Pictures)
            {
                DalvoniaDataManager.ColdStorageDataObject obj = new DalvoniaDataManager.ColdStorageDataObject()
                {
                    dataObj = dm.GetDataObject(DalvoniaDataManager.DalvoniaData.Pictures, null),
                    dataType = DalvoniaDataManager.DalvoniaData.Pictures,
                    Name = string.Format("{0}\\{1}", GHelper.GetResourceString("SMARTSELECTION"), GHelper.GetResourceString("PHOTOS")),
                    Path = string.Empty
                };

                _FilesFoldersListColdStorage[Platform.ComputeHash(obj.Name)] = obj;
            }
            else
                _FilesFoldersListColdStorage.Remove(Platform.ComputeHash(string.Format("{0}\\{1}", GHelper.GetResourceString("SMARTSELECTION"), GHelper.GetResourceString("PHOTOS"))));

            // Video uses the resource key "VIDEOS". This is the last flag handled, and nothing
            // else in the collection is touched.
            if (((newData) & (DalvoniaDataManager.DalvoniaData.Video)) == DalvoniaDataManager.DalvoniaData.Video)
            {
                DalvoniaDataManager.ColdStorageDataObject obj = new DalvoniaDataManager.ColdStorageDataObject()
                {
                    dataObj = dm.GetDataObject(DalvoniaDataManager.DalvoniaData.Video, null),
                    dataType = DalvoniaDataManager.DalvoniaData.Video,
                    Name = string.Format("{0}\\{1}", GHelper.GetResourceString("SMARTSELECTION"), GHelper.GetResourceString("VIDEOS")),
                    Path = string.Empty
                };

                _FilesFoldersListColdStorage[Platform.ComputeHash(obj.Name)] = obj;
            }
            else
                _FilesFoldersListColdStorage.Remove(Platform.ComputeHash(string.Format("{0}\\{1}", GHelper.GetResourceString("SMARTSELECTION"), GHelper.GetResourceString("VIDEOS"))));
        }

        #region events

        /// <summary>
        /// Passes the link click on to the preferences button handler, with this form as the sender
        /// and null event args.
        /// </summary>
        private void lnkAutoExclude_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            btnSettingsPrefen_Click(this, null);
        }

        /// <summary>
        /// The delay box can be edited only while run-on-startup is checked.
        /// </summary>
        private void ckbRunOnStartup_CheckedChanged(object sender, EventArgs e)
        {
            numDelay.Enabled = ckbRunOnStartup.Checked;
        }

        /// <summary>
        /// Lets the user edit the cold-storage smart selection, then applies the result. Cancel and
        /// an unchanged flag set both return early, so neither marks the form as needing a save.
        /// </summary>
        private void btnAddCSSS_Click(object sender, EventArgs e)
        {
            SmartSelectionDialog frmSS = new SmartSelectionDialog();
            frmSS.StartPosition = FormStartPosition.CenterParent;

            // The dialog is seeded with the current flags, so it opens showing what is already
            // selected.
            frmSS.DataType = _coldStorageSS;

            // Only Cancel aborts; any other dialog result goes on to read the saved selection.
            if (frmSS.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            DalvoniaDataManager.DalvoniaData newData = frmSS.GetSavedSS();
            // Comparing against _coldStorageSS avoids a needless rebuild and a false save prompt
            // when the user confirms without changing anything.
            if (newData == _coldStorageSS)
            {
                return;
            }

            _IsSaveRequired = true;
            // ApplyColdSSData works from newData alone. _coldStorageSS is updated after it, so the
            // stored flags change only once the list has been rebuilt.
            ApplyColdSSData(newData);
            _coldStorageSS = newData;
            // When at least one entry exists after the update, the remove button is shown in the
            // theme's red and enabled, and the empty-list label is hidden.
            if (_FilesFoldersListColdStorage.Count > 0)
            {
                btnRemoveColdStorage.BackColor = ThemeLoader.GetColor(ColorIds.Red);
                btnRemoveColdStorage.Enabled = true;
                lblNoPathsXPColdStorage.Visible = false;
            }

            // Bindings are refreshed last so the list view shows the collection as just rebuilt.
            UpdateColdStorageBindings();
        }

        /// <summary>
        /// The hover colour changes only while SignUpIdle is true, so the button keeps its current
        /// look during sign-up.
        /// </summary>
        private void btnCreateAccount_MouseEnter(object sender, EventArgs e)
        {
            if (SignUpIdle)
            {
                btnCreateAccount.BackColor = ThemeLoader.GetColor(ColorIds.Gray);
            }
        }

        /// <summary>
        /// Restores the resting Gray3 colour, again only while SignUpIdle is true.
        /// </summary>
        private void btnCreateAccount_MouseLeave(object sender, EventArgs e)
        {
            if (SignUpIdle)
            {
                btnCreateAccount.BackColor = ThemeLoader.GetColor(ColorIds.Gray3);
            }
        }
        #endregion

        /// <summary>
        /// Toggles the dashboard menu. If a strip exists and _menuShowing is true, it is hidden and
        /// the method returns. Otherwise a new strip is built and shown, and the flag is set.
        /// </summary>
        private void btnMenu_Click(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.dashMenu != null)
            {
                if (this._menuShowing == true)
                {
                    this.dashMenu.Hide();
                    this._menuShowing = false;
                    return;
                }
            }
            LoadDashMenu();
            // The point (0, btnMenu.Height) is in the button's own coordinates, so the menu's
            // top-left corner sits at the button's bottom-left corner.
            this.dashMenu.Show(this.btnMenu, new Point(0, this.btnMenu.Height));
            this._menuShowing = true;
        }

        /// <summary>
        /// Replaces dashMenu with a new, empty ContextMenuStrip. Items are added only in SetupMenu
        /// when the strip opens, so each show starts from an empty list and no items are
        /// duplicated.
        /// </summary>
        private void LoadDashMenu()
        {
            this.dashMenu = new ContextMenuStrip();
            this.dashMenu.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;

            // No image margin is needed because every item is added with a null image.
            this.dashMenu.ShowImageMargin = false;

            this.dashMenu.Renderer = new CustomContextMenuRenderer();

            // The Opening and Closing handlers are attached to each new strip, because the strip
            // is recreated on every show.
            this.dashMenu.Opening += SetupMenu;
            this.dashMenu.Closing += dashMenu_Closing;

            this.dashMenu.Refresh();
        }

        /// <summary>
        /// If the pointer is still over btnMenu when the menu closes, _menuShowing stays true. The
        /// button press that closed the menu is then handled by btnMenu_Click as a hide instead of
        /// reopening the menu at once. Closing for any other reason clears the flag, so the next
        /// click opens the menu.
        /// </summary>
        private void dashMenu_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            if (!IsMouseInBounds(this.btnMenu))
            {
                this._menuShowing = false;
            }
        }

        /// <summary>
        /// Fills the strip in order: website, run now, search, restore, Tools submenu, then About
        /// and Help, with separators between groups. The update item and the Exit item are added
        /// only when their checks pass. Every item uses the GHelper.GetFont family at 10 points.
        /// </summary>
        private void SetupMenu(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Settings settings = Settings.GetInstance();
            string defaultFont = GHelper.GetFont();
            float defaultSize = 10f;

            // The website entry is the only bold item.
            this.dashMenu.Items.Add(GHelper.GetResourceString("TRAY_MENU_LAUNCH_WEBSITE"), null, this.OnOpenDalvoniaSite).Font = new Font(defaultFont, defaultSize, FontStyle.Bold, GraphicsUnit.Point);
            this.dashMenu.Items.Add("-");

            // Run now is enabled only when EnableRunBackupNow is on and GetBackupManagerStatus
            // returns a non-zero value. When the setting is off, the item is always disabled.
            var backupItem = this.dashMenu.Items.Add(GHelper.GetResourceString("TRAY_MENU_RUNNOW"), null, this.OnRunNow);
            backupItem.Font = new Font(defaultFont, defaultSize, FontStyle.Regular, GraphicsUnit.Point);
            if (settings._Configurations.EnableRunBackupNow)
            {
                backupItem.Enabled = (DalvoniaGUI.oBackupManager.GetBackupManagerStatus() != 0);
            }
            else
            {
                backupItem.Enabled = false;
            }

            this.dashMenu.Items.Add(GHelper.GetResourceString("TRAY_MENU_SEARCH"), null, this.OnOpenSearch).Font = new Font(defaultFont, defaultSize, FontStyle.Regular, GraphicsUnit.Point);
            this.dashMenu.Items.Add(GHelper.GetResourceString("TRAY_MENU_RESTORE"), null, this.OnOpenRestore).Font = new Font(defaultFont, defaultSize, FontStyle.Regular, GraphicsUnit.Point);

            // The separator is given the theme's background and foreground colours so it matches
            // the themed strip.
            var renderer = this.dashMenu.Items.Add("-");
            renderer.BackColor = ThemeLoader.GetColor(ColorIds.Background);
            renderer.ForeColor = ThemeLoader.GetColor(ColorIds.Foreground);

            // The Tools item has no click handler because it only opens a submenu. Items.Add with
            // text creates a ToolStripMenuItem, which is why the casts below work.
            var toolsItem = this.dashMenu.Items.Add(GHelper.GetResourceString("IDS_SYSTRAY_TOOLS"), null, null);
            toolsItem.Font = new Font(defaultFont, defaultSize, FontStyle.Regular, GraphicsUnit.Point);
            (toolsItem as ToolStripMenuItem).DropDown.Renderer = new CustomContextMenuRenderer();

            (toolsItem as ToolStripMenuItem).DropDownItems.Add(GHelper.GetResourceString("TRAY_MENU_SYNC"), null, this.GetUserFlagsOnce).Font = new Font(defaultFont, defaultSize, FontStyle.Regular, GraphicsUnit.Point);
            (toolsItem as ToolStripMenuItem).DropDownItems.Add(GHelper.GetResourceString("IDS_TRAY_CHECK_UPDATE"), null, this.CheckUpdate).Font = new Font(defaultFont, defaultSize, FontStyle.Regular, GraphicsUnit.Point);

            // The update entry appears only when the offline check returns UpdateAvailableOffline;
            // any other result leaves it out.
            UpdateManager updateManager = new UpdateManager();
            if (updateManager.IsNewUpdateAvailableOffline() == UpdateManager.UpdateResult.UpdateAvailableOffline)
            {
                this.dashMenu.Items.Add(GHelper.GetResourceString("IDS_TRAY_UPDATE_AVAILABLE"), null, this.OnUpdateAvailable).Font = new Font(defaultFont, defaultSize, FontStyle.Regular, GraphicsUnit.Point);
            }
            this.dashMenu.Items.Add("-");

            this.dashMenu.Items.Add(GHelper.GetResourceString("ABOUT_TITLE"), null, this.OnAbout).Font = new Font(defaultFont, defaultSize, FontStyle.Regular, GraphicsUnit.Point);
            this.dashMenu.Items.Add(GHelper.GetResourceString("TRAY_MANU_HELP"), null, this.OnHelp).Font = new Font(defaultFont, defaultSize, FontStyle.Regular, GraphicsUnit.Point);

            // Exit is offered only when the EnableAppExit configuration is on.
            if (_settingsObj._Configurations.EnableAppExit)
            {
                this.dashMenu.Items.Add(GHelper.GetResourceString("TRAY_MENU_EXIT"), null, this.OnExit).Font = new Font(defaultFont, defaultSize, FontStyle.Regular, GraphicsUnit.Point);
            }
            // Leaves the opening uncancelled so the freshly filled menu is displayed.
            e.Cancel = false;
        }

        #region Click Handling

        /// <summary>
        /// Each item handler calls the matching sysTray method and then clears _menuShowing. A
        /// clicked item closes the menu, so the next btnMenu click must open it again rather than
        /// try to hide it.
        /// </summary>
        private void OnOpenDalvoniaSite(object sender, EventArgs e)
        {
            DalvoniaGUI.sysTray.OnOpenDalvoniaSite(sender, e);
            this._menuShowing = false;
        }

        private void OnRunNow(object sender, EventArgs e)
        {
            DalvoniaGUI.sysTray.OnRunNow(sender, e);
            this._menuShowing = false;
        }

        private void OnOpenSearch(object sender, EventArgs e)
        {
            DalvoniaGUI.sysTray.OnOpenSearch(sender, e);
            this._menuShowing = false;
        }

        private void OnAbout(object sender, EventArgs e)
        {
            DalvoniaGUI.sysTray.OnAbout(sender, e);
            this._menuShowing = false;
        }

        private void OnHelp(object sender, EventArgs e)
        {
            DalvoniaGUI.sysTray.OnHelp(sender, e);
            this._menuShowing = false;
        }

        /// <summary>
        /// Exit calls sysTray's OnExitEx.
        /// </summary>
        private void OnExit(object sender, EventArgs e)
        {
            DalvoniaGUI.sysTray.OnExitEx(sender, e);
            this._menuShowing = false;
        }

        /// <summary>
        /// The Tools sync entry calls sysTray's GetUserFlagsOnce.
        /// </summary>
        private void GetUserFlagsOnce(object sender, EventArgs e)
        {
            DalvoniaGUI.sysTray.GetUserFlagsOnce(sender, e);
            this._menuShowing = false;
        }

        /// <summary>
        /// The Tools update-check entry calls sysTray's CheckUpdate.
        /// </summary>
        private void CheckUpdate(object sender, EventArgs e)
        {
            DalvoniaGUI.sysTray.CheckUpdate(sender, e);
            this._menuShowing = false;
        }

        /// <summary>
        /// Reached only from the update entry, which SetupMenu adds when the offline check found an
        /// update.
        /// </summary>
        private void OnUpdateAvailable(object sender, EventArgs e)
        {
            DalvoniaGUI.sysTray.OnUpdateAvailable(sender, e);
            this._menuShowing = false;
        }

        private void OnOpenRestore(object sender, EventArgs e)
        {
            DalvoniaGUI.sysTray.OnOpenRestore(sender, e);
            this._menuShowing = false;
        }

        /// <summary>
        /// Opens the OCR page unless the setup is policy based, in which case a modal OCR policy
        /// notice is shown instead. The method does not read the mouse args, so the wrappers below
        /// pass null.
        /// </summary>
        private void pnlOCRButton_MouseClick(object sender, MouseEventArgs e)
        {
            if (!_bIsPolicyBased)
            {
                // The tooltip reads "SAVE" in both activation states; only the button text and
                // image change with the state.
                toolTip1.SetToolTip(btnOCRNext, GHelper.GetResourceString("SAVE"));
                // An activated state shows the Save text with the done image. Any other state
                // shows Next with the next image.
                if (_settingsObj._State == Settings.ActivationState.Activated)
                {
                    btnOCRNext.Text = GHelper.GetResourceString("SAVE");
                    btnOCRNext.Image = (Image)GHelper.GetResourceImage("IMG_DONE", this);
                }
                else
                {
                    btnOCRNext.Text = GHelper.GetResourceString("BTN_NEXT");
                    btnOCRNext.Image = (Image)GHelper.GetResourceImage("IMG_NEXT", this);
                }
                GotoPage((Pages.PanelOCR));
            }
            else
            {
                new PolicyChangeNotification(PolicyChangeNotification.Mode.ModeOCR)
                {
                    StartPosition = FormStartPosition.CenterParent
                }.ShowDialog();

            }
        }

        /// <summary>
        /// The label, icon and panel all send their clicks and hover events to the same two
        /// handlers, so the whole OCR tile acts as one button.
        /// </summary>
        private void lblOCRTextButton_MouseClick(object sender, MouseEventArgs e)
        {
            this.pnlOCRButton_MouseClick(sender, e);
        }

        private void lblOCRTextButton_MouseEnter(object sender, EventArgs e)
        {
            // The hover colour changes only while the panel is enabled, so a disabled tile keeps
            // its look.
            if (pnlOCRButton.Enabled)
                pnlOCRButton.BackColor = ThemeLoader.GetColor(ColorIds.Light_Blue);
        }

        /// <summary>
        /// Restores the non-hover Light_Blue2 colour, again only while the panel is enabled.
        /// </summary>
        private void lblOCRTextButton_MouseLeave(object sender, EventArgs e)
        {
            if (pnlOCRButton.Enabled)
                pnlOCRButton.BackColor = ThemeLoader.GetColor(ColorIds.Light_Blue2);
        }

        private void ImgOCRIcon_Click(object sender, EventArgs e)
        {
            // Passes null mouse args, which pnlOCRButton_MouseClick ignores.
            this.pnlOCRButton_MouseClick(sender, null);
        }

        private void ImgOCRIcon_MouseEnter(object sender, EventArgs e)
        {
            this.lblOCRTextButton_MouseEnter(sender, e);
        }

        private void ImgOCRIcon_MouseLeave(object sender, EventArgs e)
        {
            this.lblOCRTextButton_MouseLeave(sender, e);
        }

        private void lblOCRButton_Click(object sender, EventArgs e)
        {
            // Passes null mouse args, the same as the icon click.
            this.pnlOCRButton_MouseClick(sender, null);
        }

        private void lblOCRButton_MouseEnter(object sender, EventArgs e)
        {
            this.lblOCRTextButton_MouseEnter(sender, e);
        }

        private void lblOCRButton_MouseLeave(object sender, EventArgs e)
        {
            this.lblOCRTextButton_MouseLeave(sender, e);
        }

        private void pnlOCRButton_MouseEnter(object sender, EventArgs e)
        {
            this.lblOCRTextButton_MouseEnter(sender, e);
        }

        private void pnlOCRButton_MouseLeave(object sender, EventArgs e)
        {
            this.lblOCRTextButton_MouseLeave(sender, e);
        }

        /// <summary>
        /// Opens the SQL page only when openSql becomes true. That needs machine info loaded from
        /// disk and then either SQL already activated or the activation dialog returning OK. If
        /// loading from disk fails, nothing is shown and the page does not change. A policy-based
        /// setup shows the SQL policy notice instead.
        /// </summary>
        private void pnlSQL_MouseClick(object sender, MouseEventArgs e)
        {
            if (!_bIsPolicyBased)
            {
                bool openSql = false;
                MachineInfo machineInfo = new MachineInfo();
                if (machineInfo.bloadMachineInfoFromDisk())
                {
                    if (!machineInfo.IsSqlActivated)
                    {
                        var onlineSettings = Settings.GetInstance()._OnlineSettings;
                        // When MSSQL is not enabled in the online settings, an activation error
                        // form is shown and openSql stays false.
                        if (onlineSettings.IsMSSQLEnabled)
                        {
                            var SqlActivation = new Dalvonia.Forms.SQLRunNow.MSSQLActivation();
                            openSql = (SqlActivation.ShowDialog() == System.Windows.Forms.DialogResult.OK);
                        }
                        else
                        {
                            new ErrorForm(ErrorType.SQLNeedsActivation)
                            {
                                StartPosition = FormStartPosition.CenterParent
                            }.ShowDialog();
                        }
                    }
                    else
                    {
                        openSql = true;
                    }
                }
                if (openSql)
                {
                    GotoPage(Pages.PanelSQL);
                }
            }
            else
            {
                new PolicyChangeNotification(PolicyChangeNotification.Mode.ModeSQL)
                {
                    StartPosition = FormStartPosition.CenterParent
                }.ShowDialog();
            }
        }

        /// <summary>
        /// Hover colours apply only while the SQL panel is enabled.
        /// </summary>
        private void pnlSQL_MouseEnter(object sender, EventArgs e)
        {
            if (pnlSQLButton.Enabled)
                pnlSQLButton.BackColor = ThemeLoader.GetColor(ColorIds.Green_Cyan);
        }

        /// <summary>
        /// Restores the resting Green_Cyan2 colour while the SQL panel is enabled.
        /// </summary>
        private void pnlSQLMouseLeave(object sender, EventArgs e)
        {
            if (pnlSQLButton.Enabled)
                pnlSQLButton.BackColor = ThemeLoader.GetColor(ColorIds.Green_Cyan2);
        }

        #endregion

        /// <summary>
        /// MouseEnter and MouseHover both set the hover image, and MouseLeave puts back the plain
        /// one.
        /// </summary>
        private void btnMenu_MouseEnter(object sender, EventArgs e)
        {
            btnMenu.Image = GHelper.GetResourceImage("HB_MENU_HOVER", this);
        }

        private void btnMenu_MouseHover(object sender, EventArgs e)
        {
            btnMenu.Image = GHelper.GetResourceImage("HB_MENU_HOVER", this);
        }

        private void btnMenu_MouseLeave(object sender, EventArgs e)
        {
            btnMenu.Image = GHelper.GetResourceImage("HB_MENU", this);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Detaches from the ThemeChanged event only when disposing, so the event no longer calls
        /// into this form or keeps a reference to it. Form components are disposed only when
        /// disposing and not null. IsDead is set on every call, before the base Dispose runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ThemeLoader.ThemeChanged -= OnThemeChanged;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            this.IsDead = true;
            base.Dispose(disposing);
        }

        #endregion Windows Form Designer generated code

        /// <summary>
        /// Set to true by Dispose and otherwise left as is. It is a plain auto-property with a
        /// public setter.
        /// </summary>
        public bool IsDead
        {
            get;
            set;
        }
    }
}
