/*
 * Keeps a grid of SQL databases with a check box per row and a "select all" box in the header in
 * step with labels showing how many databases are checked and their combined size. It also
 * declares the nested data holders, Win32 interop constants and structures, enums and delegate
 * types the form uses. vBindDG rebuilds the grid from a DataTable of name/size rows, adds the
 * check column and header box, styles the grid through InitDGVServerDBs, formats the sizes and
 * then sorts. Checked state is held in three places that must agree: the Checked cells, the names
 * in lstCheckedDBs, and the count and size labels, whose text also serves as the running totals.
 * Sorting alternates direction through _lastOrder, and after every sort dgvServerDBs_Sorted marks
 * rows again from lstCheckedDBs, while checkedProgrammatically must be raised around any change to
 * the header box made from code.
 */
namespace Dalvonia.Forms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Timers;
    using System.Windows.Forms;
    using Dalvonia.CommonTypes;
    using DalvoniaSharedLib;
public partial class MainSmall : Form
{
    /// <summary>
    /// Both timestamps start at DateTime.MinValue, which is earlier than any real time.
    /// </summary>
    private static DateTime _lastSpeedUpdateDate = DateTime.MinValue;
    private static DateTime LastTimeTreeWarningShown = DateTime.MinValue;
    private static Dictionary<string, string> _mappedDrives = null;
    /// <summary>
    /// Insert-after handles for the Win32 SetWindowPos call: -1 topmost, -2 not topmost, 0 top, 1
    /// bottom. The nested HWND class holds the same four values.
    /// </summary>
    private static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
    private static readonly IntPtr HWND_NOTOPMOST = new IntPtr(-2);
    private static readonly IntPtr HWND_TOP = new IntPtr(0);
    private static readonly IntPtr HWND_BOTTOM = new IntPtr(1);

    /// <summary>
    /// Bulk handler for the header box that copies its state into every row's Checked cell. When
    /// checking, every name is added to lstCheckedDBs without duplicates and every row is counted
    /// and summed. When unchecking, the labels are reset to "0" and the list is emptied, so the
    /// loop's totals are used only in the checked case.
    /// </summary>
    private void checkboxHeader_CheckedChanged(object sender, EventArgs e)
    {
        // The header is also changed from code, by single-row clicks and by rebinding. Those
        // callers raise this flag around the change so that this handler does not overwrite the
        // rows' checked state.
        if (this.checkedProgrammatically)
        {
            return;
        }

        int checkedDBsCounter = 0;
        decimal checkedDBsTotalSizeHidden = 0;
        bool isChecked = ((CheckBox)sender).Checked;

        // Refreshes the current cell from its stored value if it is being edited, both before and
        // after the loop, so a pending check-box edit does not contradict the values written here.
        this.dgvServerDBs.RefreshEdit();
        foreach (DataGridViewRow row in this.dgvServerDBs.Rows)
        {
            // A null name cell throws at ToString.
            string dbName = row.Cells[Convert.ToInt32(enumDGServerDBsIndex.DatabaseName)].Value.ToString();

            row.Cells[Convert.ToInt32(enumDGServerDBsIndex.Checked)].Value = isChecked;

            checkedDBsCounter++;
            // Each size is truncated to long before it is added. Example: rows of 1000 and 2500.9
            // give a hidden total of 3500.
            checkedDBsTotalSizeHidden += (long)Convert.ToDecimal(row.Cells[Convert.ToInt32(enumDGServerDBsIndex.DatabaseSizeHidden)].Value.ToString());

            if (isChecked)
            {
                if (!this.lstCheckedDBs.Contains(dbName))
                {
                    this.lstCheckedDBs.Add(dbName);
                }
                continue;
            }
        }

        if (!isChecked)
        {
            this.lblCheckedDBs.Text = "0";
            this.lblCheckedDBsSizeHidden.Text = "0";
            this.lblCheckedDBsSize.Text = "0";
            this.lstCheckedDBs.Clear();
        }
        else
        {
            this.lblCheckedDBs.Text = checkedDBsCounter.ToString();
            this.lblCheckedDBsSizeHidden.Text = checkedDBsTotalSizeHidden.ToString();
            this.lblCheckedDBsSize.Text = this.DBConverter(checkedDBsTotalSizeHidden).ToString();
        }

        this.dgvServerDBs.RefreshEdit();
    }

    /// <summary>
    /// Toggles one row on a click in the content of any cell of a data row; header clicks have
    /// RowIndex -1 and are ignored. The row is read through CurrentRow, and the labels are updated
    /// incrementally instead of being recounted. Their text is parsed back as the running count and
    /// byte total, so it must always hold plain numbers. Example: a hidden label of 3000 and a row
    /// of 1000.7 give 2000 when unchecked, because both values are truncated to long.
    /// </summary>
    private void dgvServerDBs_CellContentClick(object sender, DataGridViewCellEventArgs e)
    {
        if (e.RowIndex != -1)
        {
            string dbName = this.dgvServerDBs.CurrentRow.Cells[Convert.ToInt32(enumDGServerDBsIndex.DatabaseName)].Value.ToString();

            if (Convert.ToBoolean(this.dgvServerDBs.CurrentRow.Cells[Convert.ToInt32(enumDGServerDBsIndex.Checked)].Value))
            {
                //uncheck Logic
                this.dgvServerDBs.CurrentRow.Cells[Convert.ToInt32(enumDGServerDBsIndex.Checked)].Value = false;
                this.lblCheckedDBs.Text = (Convert.ToInt32(lblCheckedDBs.Text) - 1).ToString();
                decimal dataSizeHidden = (long)Convert.ToDecimal(this.lblCheckedDBsSizeHidden.Text) - (long)Convert.ToDecimal(this.dgvServerDBs.CurrentRow.Cells[Convert.ToInt32(enumDGServerDBsIndex.DatabaseSizeHidden)].Value.ToString());
                this.lblCheckedDBsSizeHidden.Text = dataSizeHidden.ToString();
                this.lblCheckedDBsSize.Text = this.DBConverter(dataSizeHidden).ToString();

                if (lstCheckedDBs.Contains(dbName))
                {
                    lstCheckedDBs.Remove(dbName);
                }

                // Any uncheck means that not every row is checked, so the header is cleared under
                // the guard flag. Without the flag, checkboxHeader_CheckedChanged would run and
                // uncheck every row.
                this.checkedProgrammatically = true;
                this.checkboxHeader.Checked = false;
                this.checkedProgrammatically = false;
                return;
            }
            else
            {
                //Check Logic
                this.dgvServerDBs.CurrentRow.Cells[Convert.ToInt32(enumDGServerDBsIndex.Checked)].Value = true;
                // The count label goes up by one and the row's truncated size is added to the
                // hidden byte total, which is then reformatted for display.
                this.lblCheckedDBs.Text = (Convert.ToInt32(lblCheckedDBs.Text) + 1).ToString();
                decimal dataSizeHidden = (long)Convert.ToDecimal(this.lblCheckedDBsSizeHidden.Text) + (long)Convert.ToDecimal(this.dgvServerDBs.CurrentRow.Cells[Convert.ToInt32(enumDGServerDBsIndex.DatabaseSizeHidden)].Value.ToString());
                this.lblCheckedDBsSizeHidden.Text = dataSizeHidden.ToString();
                this.lblCheckedDBsSize.Text = this.DBConverter(dataSizeHidden).ToString();

                if (!lstCheckedDBs.Contains(dbName))
                {
                    lstCheckedDBs.Add(dbName);
                }

                //Check If All Items are Check, then update master checkbox
                bool isAllSelected = true;
                // The scan leaves the method at the first unchecked row, so the header is changed
                // only when every row is checked.
                foreach (DataGridViewRow currentRow in this.dgvServerDBs.Rows)
                {
                    if (!Convert.ToBoolean(currentRow.Cells[Convert.ToInt32(enumDGServerDBsIndex.Checked)].Value))
                    {
                        isAllSelected = false;

                        return;
                    }
                }

                // The guard flag keeps checkboxHeader_CheckedChanged from re-adding every name and
                // recounting when the header turns on.
                this.checkedProgrammatically = true;

                if (isAllSelected)
                {
                    this.checkboxHeader.Checked = true;
                }
                else
                {
                    this.checkboxHeader.Checked = false;
                }

                this.checkedProgrammatically = false;
            }
        }
    }

    /// <summary>
    /// After any sort, checks each row whose name is in lstCheckedDBs, which records checked
    /// databases by name rather than by row position. It also restores the 45-pixel row height.
    /// Checks are only set here, never cleared.
    /// </summary>
    private void dgvServerDBs_Sorted(object sender, EventArgs e)
    {
        foreach (DataGridViewRow row in this.dgvServerDBs.Rows)
        {
            string dbNameInGridCell = Convert.ToString(row.Cells[Convert.ToInt32(enumDGServerDBsIndex.DatabaseName)].Value);
            foreach (string dbName in this.lstCheckedDBs)
            {
                if (dbNameInGridCell == dbName)
                {
                    row.Cells[Convert.ToInt32(enumDGServerDBsIndex.Checked)].Value = true;
                    break;
                }
            }
            row.Height = 45;
        }
    }

    /// <summary>
    /// Clicking the DBSize header sorts by size, and any other header, including the check
    /// column's, sorts by name. The argument only picks the column; the direction comes from the
    /// toggle in SortDataGrid.
    /// </summary>
    private void dgvServerDBs_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
        if (e.ColumnIndex == Convert.ToInt32(enumDGServerDBsIndex.DBSize))
        {
            this.SortDataGrid(sortOrder.SizeAsc);
        }
        else
        {
            this.SortDataGrid(sortOrder.NameAsc);
        }
    }

    /// <summary>
    /// Flips _lastOrder to the opposite direction for the same column. vBindDG calls this just
    /// before SortDataGrid, whose toggle flips it back. Example: NameDesc becomes NameAsc here, and
    /// the toggle then sorts descending and stores NameDesc again.
    /// </summary>
    private void SetLastOrder()
    {
        switch (_lastOrder)
        {
            case sortOrder.NameAsc:
                _lastOrder = sortOrder.NameDesc;
                break;

            case sortOrder.NameDesc:
                _lastOrder = sortOrder.NameAsc;
                break;
            case sortOrder.SizeAsc:
                _lastOrder = sortOrder.SizeDesc;
                break;
            case sortOrder.SizeDesc:
                _lastOrder = sortOrder.SizeAsc;
                break;
        }
    }

    /// <summary>
    /// Sorts by name or by size with alternating direction. If _lastOrder already holds that
    /// column's ascending order, the grid sorts descending; otherwise it sorts ascending.
    /// _lastOrder records the outcome either way. Only name sorting honours bForceOrder, which
    /// replaces the toggled direction with the one given in order.
    /// </summary>
    private void SortDataGrid(sortOrder order, bool bForceOrder = false)
    {
        switch (order)
        {
            case sortOrder.NameAsc:
            case sortOrder.NameDesc:
                ListSortDirection sortDirection = ListSortDirection.Ascending;
                switch (_lastOrder)
                {
                    case sortOrder.NameAsc:
                        sortDirection = ListSortDirection.Descending;
                        _lastOrder = sortOrder.NameDesc;
                        break;
                    default:
                        sortDirection = ListSortDirection.Ascending;
                        _lastOrder = sortOrder.NameAsc;
                        break;
                }

                if (bForceOrder)
                {
                    sortDirection = order == sortOrder.NameAsc ? ListSortDirection.Ascending : ListSortDirection.Descending;
                    if (sortDirection == ListSortDirection.Ascending)
                    {
                        _lastOrder = sortOrder.NameAsc;
                    }
                    else
                    {
                        _lastOrder = sortOrder.NameDesc;
                    }
                }
                this.dgvServerDBs.Sort(this.dgvServerDBs.Columns[Convert.ToInt32(enumDGServerDBsIndex.DatabaseName)], sortDirection); //Must be used instead of using sortorder option in column
                break;
            case sortOrder.SizeAsc:
            case sortOrder.SizeDesc:
                ListSortDirection sizeSortDirection = ListSortDirection.Ascending;
                switch (_lastOrder)
                {
                    case sortOrder.SizeAsc:
                        sizeSortDirection = ListSortDirection.Descending;
                        _lastOrder = sortOrder.SizeDesc;
                        break;
                    default:
                        sizeSortDirection = ListSortDirection.Ascending;
                        _lastOrder = sortOrder.SizeAsc;
                        break;
                }
                // Size sorts use the hidden decimal column because the visible size column is a
                // string column holding formatted text, which would compare as strings.
                this.dgvServerDBs.Sort(this.dgvServerDBs.Columns[Convert.ToInt32(enumDGServerDBsIndex.DatabaseSizeHidden)], sizeSortDirection); //Must be used instead of using sortorder option in column
                break;
        }
    }

    /// <summary>
    /// Makes column 0 of ServersGrid act as a single choice: every row's box is cleared, then the
    /// current row's box is set. The casts require column 0 to hold check-box cells.
    /// </summary>
    private void ServersGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
    {
        foreach (DataGridViewRow row in ServersGrid.Rows)
        {
            ((DataGridViewCheckBoxCell)row.Cells[0]).Value = false;
        }
        if (ServersGrid.Rows != null && ServersGrid.Rows.Count != 0)
            ((DataGridViewCheckBoxCell)ServersGrid.CurrentRow.Cells[0]).Value = true;
    }

    /// <summary>
    /// Sets column widths, row heights, the header style, column names and sort modes. vBindDG
    /// calls this only after the check column has been inserted, because every index used here must
    /// already exist.
    /// </summary>
    private void InitDGVServerDBs()
    {
        //Data Grid Config
        this.dgvServerDBs.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        this.dgvServerDBs.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        this.dgvServerDBs.Columns[Convert.ToInt32(enumDGServerDBsIndex.Checked)].Width = 50;
        this.dgvServerDBs.Columns[Convert.ToInt32(enumDGServerDBsIndex.DatabaseName)].Width = 620;
        this.dgvServerDBs.Columns[Convert.ToInt32(enumDGServerDBsIndex.DBSize)].Width = 110;

        foreach (DataGridViewRow row in this.dgvServerDBs.Rows)
        {
            row.Height = 45;
        }

        DataGridViewCellStyle dataGridViewCellHeaderStyle = new DataGridViewCellStyle()
        {
            Alignment = DataGridViewContentAlignment.MiddleLeft,
            BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DataGridBackColor),
            Font = new Font(GHelper.GetFont(), 10, FontStyle.Regular, GraphicsUnit.Point),
            ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.BoxUnselected),
            SelectionBackColor = SystemColors.Highlight,
            SelectionForeColor = SystemColors.HighlightText
        };

        this.dgvServerDBs.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        this.dgvServerDBs.ColumnHeadersHeight = 45;
        this.dgvServerDBs.ColumnHeadersDefaultCellStyle = dataGridViewCellHeaderStyle;
        this.dgvServerDBs.ColumnHeadersDefaultCellStyle.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DataGridBackColor);
        this.dgvServerDBs.ColumnHeadersDefaultCellStyle.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.BoxUnselected);
        this.dgvServerDBs.CellBorderStyle = DataGridViewCellBorderStyle.None;


        // These lines set each column's Name, not its header text; vBindDG sets the header text
        // separately.
        this.dgvServerDBs.Columns[Convert.ToInt32(enumDGServerDBsIndex.DatabaseName)].Name = GHelper.GetResourceString("DB_NAME");
        this.dgvServerDBs.Columns[Convert.ToInt32(enumDGServerDBsIndex.DBSize)].Name = GHelper.GetResourceString("DB_SIZE");
        this.dgvServerDBs.Columns[Convert.ToInt32(enumDGServerDBsIndex.DatabaseSizeHidden)].Name = GHelper.GetResourceString("DB_SIZE_HIDDEN");

        this.dgvServerDBs.Columns[Convert.ToInt32(enumDGServerDBsIndex.Checked)].SortMode = DataGridViewColumnSortMode.NotSortable;
        this.dgvServerDBs.Columns[Convert.ToInt32(enumDGServerDBsIndex.DatabaseName)].SortMode = DataGridViewColumnSortMode.Automatic;
        // Clicking the visible size header never sorts that column automatically; size sorting
        // goes through dgvServerDBs_ColumnHeaderMouseClick and SortDataGrid on the hidden column.
        this.dgvServerDBs.Columns[Convert.ToInt32(enumDGServerDBsIndex.DBSize)].SortMode = DataGridViewColumnSortMode.Programmatic;
        this.dgvServerDBs.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
    }

    /// <summary>
    /// Rebuilds the database grid from dtDatabases, reading column 0 as the name and column 1 as
    /// the size. Any exception is logged and not rethrown, and the sort in the finally block runs
    /// whether or not the bind succeeded.
    /// </summary>
    private void vBindDG(DataTable dtDatabases)
    {
        try
        {
            // Unbinding before clearing removes the previous rows and columns, including the check
            // column inserted by the last call.
            this.dgvServerDBs.DataSource = null;
            this.dgvServerDBs.Rows.Clear();
            this.dgvServerDBs.Columns.Clear();

            //Create DataSource for grid dynamically
            DataTable dt = new DataTable("DBs");
            DataColumn[] columns = new DataColumn[] { new DataColumn("DatabaseName", typeof(string)),
                                                      new DataColumn("DatabaseSize",typeof(string)),
                                                      new DataColumn("DatabaseSizeHidden", typeof(decimal))};
            dt.Columns.AddRange(columns);

            for (var i = 0; i < dtDatabases.Rows.Count; i++)
            {
                DataRow row = dt.NewRow();
                row["DatabaseName"] = dtDatabases.Rows[i][0];
                // The size goes into two columns: a string column that is later overwritten with
                // formatted text for display, and a decimal column kept hidden as the raw value
                // for totals and size sorting. A null or DBNull size becomes 0 in both.
                row["DatabaseSize"] = dtDatabases.Rows[i][1] == DBNull.Value || dtDatabases.Rows[i][1] == null ? 0 : dtDatabases.Rows[i][1];
                row["DatabaseSizeHidden"] = dtDatabases.Rows[i][1] == DBNull.Value || dtDatabases.Rows[i][1] == null ? 0 : dtDatabases.Rows[i][1];
                dt.Rows.Add(row);
            }

            this.dgvServerDBs.DataSource = dt;

            var ChkCol = new DataGridViewCheckBoxColumn();
            ChkCol.DataPropertyName = GHelper.GetResourceString("SELECT");
            ChkCol.DefaultCellStyle.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DataGridBackColor);
            ChkCol.DefaultCellStyle.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.BoxUnselected);

            // Inserting the check column at position 0 shifts the three bound columns one place to
            // the right.
            this.dgvServerDBs.Columns.Insert(0, ChkCol);

            this.checkboxHeader.Name = GHelper.GetResourceString("CHECKBOX_HEADER");
            this.checkboxHeader.Size = new Size(18, 18);
            this.checkboxHeader.Left = 18;
            this.checkboxHeader.Top = 13;
            this.checkboxHeader.CheckedChanged += (s, e) => checkboxHeader_CheckedChanged(s, e);
            this.checkboxHeader.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DataGridBackColor);
            this.checkboxHeader.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.BoxUnselected);

            this.dgvServerDBs.Controls.Add(this.checkboxHeader);

            // A fresh load clears the header under the guard flag, which leaves the row cells
            // untouched. When the grid is reached through the Back button, the header's state is
            // kept.
            if (!bFromBackBtn)
            {
                this.checkedProgrammatically = true;
                this.checkboxHeader.Checked = false;
                this.checkedProgrammatically = false;
            }

            InitDGVServerDBs();

            this.dgvServerDBs.Columns[Convert.ToInt32(enumDGServerDBsIndex.DatabaseName)].HeaderText = GHelper.GetResourceString("DATABASE_NAME");
            this.dgvServerDBs.Columns[Convert.ToInt32(enumDGServerDBsIndex.DBSize)].HeaderText = GHelper.GetResourceString("DATABASE_SIZE");
            this.dgvServerDBs.Columns[Convert.ToInt32(enumDGServerDBsIndex.DatabaseSizeHidden)].Visible = false;

            // Replaces each visible size with DBConverter text, while the hidden column keeps the
            // number.
            foreach (DataGridViewRow row in this.dgvServerDBs.Rows)
            {
                decimal DBSize = Convert.ToDecimal(row.Cells[Convert.ToInt32(enumDGServerDBsIndex.DBSize)].Value);
                row.Cells[Convert.ToInt32(enumDGServerDBsIndex.DBSize)].Value = this.DBConverter(DBSize).ToString();
            }

        }
        catch (Exception ex)
        {
            Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogException(ex.Message, ex);
        }
        finally //Puts Order of rows to Last Used Order or to Default if Back button was clicked.
        {
            // Example: when bFromBackBtn is false, the name sort is forced ascending and
            // _lastOrder ends as NameAsc. When it is true, the flip and the toggle cancel out for
            // a previous NameAsc or NameDesc, and a previous size order ends as an ascending name
            // sort.
            SetLastOrder();
            SortDataGrid(sortOrder.NameAsc, !bFromBackBtn);
        }
    }

    /// <summary>
    /// Casts the byte count to UInt64 before formatting, so any fraction is dropped and a negative
    /// value throws OverflowException.
    /// </summary>
    public string DBConverter(decimal DBsize)
    {
        return GHelper.SizeFormat((UInt64)DBsize);

    }

    private void dgvServerDBs_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
    {

    }

    /// <summary>
    /// Holder for the backup status shown in the UI. The constructor starts it idle and protected,
    /// with zero counters, an empty file name and all three dates set to the current time.
    /// </summary>
    public class BackupStatusUI
    {
        public DalvoniaErrorCodes OnlineError;
        public ProtectionLevel protectionLevel;
        public ulong PendingFilesCount;
        public ulong SkippedFilesCount;
        public ulong TotalBackedUpFiles;
        public ulong TotalBackedUpDatabases;
        public ulong UsedSpace;
        public ulong TotalSpace;
        public string FileName;
        public int ProgressCount;
        public uint FileProgressPercentage;
        public BackupProgressState ProgressState;
        public ulong UploadSpeed;
        public DateTime LastBackupDate;
        public DateTime LastDBBackupDate;
        public DateTime NextBackupDate;
        public bool IsXdeltaProgress;
        public bool IsVSSProgress;
        public bool ISSQLBackupProgress;

        public BackupStatusUI()
        {
            OnlineError = DalvoniaErrorCodes.Success;
            protectionLevel = ProtectionLevel.Protected;
            PendingFilesCount = 0;
            SkippedFilesCount = 0;
            TotalBackedUpFiles = 0;
            UsedSpace = 0;
            TotalSpace = 0;
            FileName = string.Empty;
            FileProgressPercentage = 0;
            ProgressCount = 0;
            ProgressState = BackupProgressState.Idle;
            UploadSpeed = 0;
            LastBackupDate = DateTime.Now;
            LastDBBackupDate = DateTime.Now;
            NextBackupDate = DateTime.Now;
            IsXdeltaProgress = false;
            IsVSSProgress = false;
            ISSQLBackupProgress = false;
        }
    }

    /// <summary>
    /// Holder for settings values stored as flags, hour and minute parts, and strings. Only
    /// DelayMinutes starts at a non-default value, 5.
    /// </summary>
    private class SettingValues
    {
        public bool bEnableThrottle;
        public bool bEnableTimedThrottling;
        public bool bEnableBackupInterval;
        public bool bEnableScheduleEnd;
        public bool bEnableGameMode;
        public bool bEnableBatteryMode;
        public bool bMon;
        public bool bTue;
        public bool bWed;
        public bool bThu;
        public bool bFri;
        public bool bSat;
        public bool bSun;
        public bool bLAN;
        public bool bWifi;
        public bool b3G;
        public bool bShowHiddenFiles;
        public bool bRunDalvoniaOnStartup;
        public bool bShowmarkers;
        public bool bShowCM;
        public bool bEnableRaw;
        public bool bEnableSSL;
        public bool bEnableMultiThreads;
        public bool bEnableStreaming;
        public bool bEnableMeteredConnections;
        public bool bHybridNeedsRestart;
        public bool bDeleteHybridDB;
        public bool bDontFollowJunctions;
        public bool bExcludeEmptyFolders;
        public int nSpeedBytes;
        public int nThrottleStartHour;
        public int nTHrottleStartMin;
        public int AMPMStart;
        public int nThrottleEndHour;
        public int nThrottleEndMin;
        public int AMPMEnd;
        public int nBackupInterval;
        public int nAMPMSchedStart;
        public int nStartTimeHours;
        public int nStartTimeMins;
        public int nAMPMSchedEnd;
        public int nEndTimeHours;
        public int nEndTimeMins;
        public int nFullScanInterval;
        public int HybridSizeLimit;
        public int ThumbSizeMB;
        public string vssExtensions;
        public string noDalvoniaZonePath;
        public string blExtensions;
        public string hybridBackupLocation;
        public bool bPostBackupPowerActions;
        public int nBackupPowerActionsType;
        public bool bForceClose;
        public int DelayMinutes = 5;
    }

    /// <summary>
    /// Holder for one backup machine's archive, space usage, plan and capacity details.
    /// </summary>
    public class BackupMahine
    {
        public string ArchiveURL;
        public string MachineGUID;
        public ulong UsedSpaceColde;
        public ulong UsedSpaceInstant;
        public DateTime LastActivity;
        public string ComputerName;
        public OnlineSettings.PlanType PlanType;
        public int UsedComputers;
        public int ComputersCapacity;
        public ulong ColdCap;
    }

    /// <summary>
    /// Pairs an interval value with the name displayed for it.
    /// </summary>
    private class BackupIntervalItem
    {
        private int _Value;
        private string _Name;

        public BackupIntervalItem(int value, string name)
        {
            _Value = value;
            _Name = name;
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public int Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
    }

    /// <summary>
    /// Insert-after handles for SetWindowPos, with the same values as the HWND_ fields above.
    /// </summary>
    public static class HWND
    {
        public static IntPtr NoTopMost = new IntPtr(-2);
        public static IntPtr TopMost = new IntPtr(-1);
        public static IntPtr Top = new IntPtr(0);
        public static IntPtr Bottom = new IntPtr(1);
    }

    /// <summary>
    /// SetWindowPos flag bits, combined with bitwise OR. DRAWFRAME and FRAMECHANGED share 0x0020,
    /// and NOOWNERZORDER and NOREPOSITION share 0x0200, so each pair is the same flag.
    /// </summary>
    public static class SWP
    {
        public static readonly int NOSIZE = 0x0001;
        public static readonly int NOMOVE = 0x0002;
        public static readonly int NOZORDER = 0x0004;
        public static readonly int NOREDRAW = 0x0008;
        public static readonly int NOACTIVATE = 0x0010;
        public static readonly int DRAWFRAME = 0x0020;
        public static readonly int FRAMECHANGED = 0x0020;
        public static readonly int SHOWWINDOW = 0x0040;
        public static readonly int HIDEWINDOW = 0x0080;
        public static readonly int NOCOPYBITS = 0x0100;
        public static readonly int NOOWNERZORDER = 0x0200;
        public static readonly int NOREPOSITION = 0x0200;
        public static readonly int NOSENDCHANGING = 0x0400;
        public static readonly int DEFERERASE = 0x2000;
        public static readonly int ASYNCWINDOWPOS = 0x4000;
    }

    private delegate void ActivateWithEmailAndPassDelegate();
    private delegate void CloseUIDelegate(bool trueClose);

    private enum CurrentDisabledToottip
    {
        None = 0,
        DataSelection = 1,
        Settings = 2,
        OCR = 3,
        SQL = 4,
        CalculatingDataSelection = 5,
    }

    public delegate void DoneActivationDelegate(DalvoniaErrorCodes errorCode);
    /// <summary>
    /// ElapsedDelegate, OnCloseTimerElapsedDel and ScanTimerElapsedDelegate all match the
    /// System.Timers Elapsed handler signature.
    /// </summary>
    private delegate void ElapsedDelegate(object sender, ElapsedEventArgs e);
    private delegate void FormLoadDelegate(object sender, EventArgs e);
    private delegate void GotoPageDelegate(Pages nextPage);

    /// <summary>
    /// HARDWAREINPUT, KEYBDINPUT and MOUSEINPUT mirror the Win32 input structures used with
    /// SendInput, with their fields in the same order.
    /// </summary>
    internal struct HARDWAREINPUT
    {
        public uint Msg;
        public ushort ParamL;
        public ushort ParamH;
    }

    internal struct INPUT
    {
        /// <summary>
        /// Type says which member of the Data union is valid: 0 for mouse, 1 for keyboard and 2 for
        /// hardware input.
        /// </summary>
        public uint Type;
        public MOUSEKEYBDHARDWAREINPUT Data;
    }

    internal struct KEYBDINPUT
    {
        public ushort Vk;
        public ushort Scan;
        public uint Flags;
        public uint Time;
        public IntPtr ExtraInfo;
    }

    internal struct MOUSEINPUT
    {
        public int X;
        public int Y;
        public uint MouseData;
        public uint Flags;
        public uint Time;
        public IntPtr ExtraInfo;
    }

    /// <summary>
    /// Explicit layout places all three members at offset 0, so they overlap like a C union and the
    /// struct takes the size of its largest member, MOUSEINPUT.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct MOUSEKEYBDHARDWAREINPUT
    {
        [FieldOffset(0)]
        public HARDWAREINPUT Hardware;
        [FieldOffset(0)]
        public KEYBDINPUT Keyboard;
        [FieldOffset(0)]
        public MOUSEINPUT Mouse;
    }

    private delegate void NotifySelectionInvalidDelegate(string path);
    private delegate void OnCloseTimerElapsedDel(object sender, ElapsedEventArgs e);

    /// <summary>
    /// Numbers the form's pages. The two aliases share their values with PanelOCR and
    /// PanelDataSelection, so they compare equal to those members and cannot appear beside them as
    /// separate case labels in a switch.
    /// </summary>
    private enum Pages
    {
        PanelNone = 0,
        PanelSignIn = 1,
        PanelCreateAccount = 2,
        PanelSelectActivationOption = 3,
        PanelGetherBackupInfo = 4,
        PanelVerify = 5,
        PanelSync = 6,
        PanelDataSelection = 7,
        PanelDataSelectionMyPC = 8,
        PanelOCR = 9,
        PanelSecurity = 10,
        PanelCongrats = 11,
        PanelDashboard = 12,
        PanelSettings = 13,
        PanelTokenActivation = 14,
        PanelSQL = 15,
        PanelSQLDatabases = 16,
        PanelSQLSchedule = 17,
        PanelWelcomeAOS = 18,
        // The pages before the security page that its Back names (the data selection's Next leads on to one of them)
        PanelProtectionSettings = PanelOCR,
        PanelPasscodePrefrences = PanelDataSelection,
    }

    /// <summary>
    /// Matches the Windows PROCESS_DPI_AWARENESS levels, numbered 0 to 2.
    /// </summary>
    private enum ProcessDPIAwareness
    {
        ProcessDPIUnaware = 0,
        ProcessSystemDPIAware = 1,
        ProcessPerMonitorDPIAware = 2,
    }

    private delegate void ResetArchiveProgressDelegate();
    private delegate void ScanTimerElapsedDelegate(object sender, ElapsedEventArgs e);
    private delegate void SetContinueBackupIdleDelegate();
    private delegate void SetContinueBackupWorkingDelegate();
    private delegate void SetInfoUIDelegate();
    private delegate void SetPolicyUIDelegate(bool bSwitch, bool bForce, bool isSearchOnly);

    /// <summary>
    /// None = 0 is the enum's default value and stands for no settings section.
    /// </summary>
    public enum SettingBtns
    {
        None = 0,
        SettingsSchedule = 1,
        SettingsPerformance = 2,
        SettingsConnection = 3,
        SettingsHybrid = 4,
        SettingsAdvanced = 5,
        SettingsMobile = 6,
        Preferences = 7,
    }

    private delegate void ShowActivationErrorDelegate(DalvoniaErrorCodes code);
    private delegate void ShowDelegate();
    private delegate void SwitchToAuthenticationIdleStateDelegate();
    private delegate void SwitchToAuthenticationWorkingStateDelegate();
    private delegate void SwitchToSettingsIdleStateDelegate();
    private delegate void SwitchToSettingsWorkingStateDelegate();
    private delegate void SwitchToSignUpWorkingStateDelegate();
    private delegate void SwitchToSignupIdleStateDelegate();
    private delegate void UpdateBackupTimesDelegate(DateTime NextDate, DateTime LastDate, DateTime LastDBBackupDate);
    private delegate void UpdateCESDelegate();
    private delegate void UpdateDashboardUsedSpaceDelegate();
    private delegate void UpdateDataSelectionNextbtnDelegate();
    private delegate void UpdateDataSelectionSizeLabel(Dictionary<string, string> sStatusMessage);
    private delegate void UpdateOCRInfoDelegate();
}
}
