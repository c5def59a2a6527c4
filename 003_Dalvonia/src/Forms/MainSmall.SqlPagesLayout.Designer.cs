using System.Windows.Forms;

namespace Dalvonia.Forms
{
    partial class MainSmall
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponentPart8()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainSmall));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.imgPendingWarning.Image = ((System.Drawing.Image)(resources.GetObject("imgPendingWarning.Image")));
            this.imgPendingWarning.Location = new System.Drawing.Point(7, 339);
            this.imgPendingWarning.Name = "imgPendingWarning";
            this.imgPendingWarning.Size = new System.Drawing.Size(16, 16);
            this.imgPendingWarning.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imgPendingWarning.TabIndex = 94;
            this.imgPendingWarning.TabStop = false;

            this.pnlSelectionSave.BackColor = System.Drawing.Color.FromArgb(0, 114, 198);
            this.pnlSelectionSave.Controls.Add(this.pnlSelectionSaveInner);
            this.pnlSelectionSave.Location = new System.Drawing.Point(902, 683);
            this.pnlSelectionSave.Name = "pnlSelectionSave";
            this.pnlSelectionSave.Size = new System.Drawing.Size(200, 120);
            this.pnlSelectionSave.TabIndex = 82;

            this.pnlSelectionSaveInner.BackColor = System.Drawing.Color.White;
            this.pnlSelectionSaveInner.Controls.Add(this.imgSelectionSaveLoader);
            this.pnlSelectionSaveInner.Controls.Add(this.lblSelectionSaving);
            this.pnlSelectionSaveInner.Location = new System.Drawing.Point(4, 4);
            this.pnlSelectionSaveInner.Name = "pnlSelectionSaveInner";
            this.pnlSelectionSaveInner.Size = new System.Drawing.Size(192, 112);
            this.pnlSelectionSaveInner.TabIndex = 0;

            this.imgSelectionSaveLoader.BackColor = System.Drawing.Color.Transparent;
            this.imgSelectionSaveLoader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.imgSelectionSaveLoader.Location = new System.Drawing.Point(64, 8);
            this.imgSelectionSaveLoader.Name = "imgSelectionSaveLoader";
            this.imgSelectionSaveLoader.Size = new System.Drawing.Size(64, 64);
            this.imgSelectionSaveLoader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imgSelectionSaveLoader.TabIndex = 1;
            this.imgSelectionSaveLoader.TabStop = false;

            this.lblSelectionSaving.BackColor = System.Drawing.Color.White;
            this.lblSelectionSaving.Font = new System.Drawing.Font("Arial", 10F);
            this.lblSelectionSaving.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lblSelectionSaving.Location = new System.Drawing.Point(1, 82);
            this.lblSelectionSaving.Name = "lblSelectionSaving";
            this.lblSelectionSaving.Size = new System.Drawing.Size(190, 30);
            this.lblSelectionSaving.TabIndex = 0;
            this.lblSelectionSaving.Text = "Loading...";
            this.lblSelectionSaving.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            this.pnlSQL.Controls.Add(this.btnSQLRemove);
            this.pnlSQL.Controls.Add(this.btnSQLEdit);
            this.pnlSQL.Controls.Add(this.btnSQLAddJob);
            this.pnlSQL.Controls.Add(this.pnlSQLFooter);
            this.pnlSQL.Controls.Add(this.ServersGrid);
            this.pnlSQL.Controls.Add(this.btnSQLLogs);
            this.pnlSQL.Controls.Add(this.pnlSQLHeader);
            this.pnlSQL.Location = new System.Drawing.Point(0, 0);
            this.pnlSQL.Name = "pnlSQL";
            this.pnlSQL.Size = new System.Drawing.Size(850, 650);
            this.pnlSQL.TabIndex = 82;

            // 
            // btnSQLRemove
            // 
            this.btnSQLRemove.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSQLRemove.FlatAppearance.BorderSize = 0;
            this.btnSQLRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSQLRemove.Location = new System.Drawing.Point(662, 196);
            this.btnSQLRemove.Name = "btnSQLRemove";
            this.btnSQLRemove.Size = new System.Drawing.Size(165, 34);
            this.btnSQLRemove.TabIndex = 37;
            this.btnSQLRemove.Text = "Remove";
            this.btnSQLRemove.UseVisualStyleBackColor = false;
            this.btnSQLRemove.Click += new System.EventHandler(this.btnSQLRemove_Click);
            // 
            // btnSQLEdit
            // 
            this.btnSQLEdit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSQLEdit.FlatAppearance.BorderSize = 0;
            this.btnSQLEdit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSQLEdit.Location = new System.Drawing.Point(663, 155);
            this.btnSQLEdit.Name = "btnSQLEdit";
            this.btnSQLEdit.Size = new System.Drawing.Size(165, 34);
            this.btnSQLEdit.TabIndex = 36;
            this.btnSQLEdit.Text = "Edit";
            this.btnSQLEdit.UseVisualStyleBackColor = false;
            this.btnSQLEdit.Click += new System.EventHandler(this.btnSQLEdit_Click);
            // 
            // btnSQLAddJob
            // 
            this.btnSQLAddJob.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSQLAddJob.FlatAppearance.BorderSize = 0;
            this.btnSQLAddJob.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSQLAddJob.Location = new System.Drawing.Point(662, 115);
            this.btnSQLAddJob.Name = "btnSQLAddJob";
            this.btnSQLAddJob.Size = new System.Drawing.Size(165, 34);
            this.btnSQLAddJob.TabIndex = 35;
            this.btnSQLAddJob.Text = "Add Job";
            this.btnSQLAddJob.UseVisualStyleBackColor = false;
            this.btnSQLAddJob.Click += new System.EventHandler(this.btnSQLAddJob_Click);
            // 
            // pnlSQLFooter
            // 
            this.pnlSQLFooter.BackColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.pnlSQLFooter.Controls.Add(this.btnSQLCancel);
            this.pnlSQLFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlSQLFooter.Location = new System.Drawing.Point(0, 597);
            this.pnlSQLFooter.Name = "pnlSQLFooter";
            this.pnlSQLFooter.Size = new System.Drawing.Size(850, 53);
            this.pnlSQLFooter.TabIndex = 34;
            // 
            // btnSQLCancel
            // 
            this.btnSQLCancel.BackColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnSQLCancel.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnSQLCancel.FlatAppearance.BorderSize = 0;
            this.btnSQLCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSQLCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSQLCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSQLCancel.ForeColor = System.Drawing.SystemColors.Control;
            this.btnSQLCancel.Location = new System.Drawing.Point(0, 0);
            this.btnSQLCancel.Name = "btnSQLCancel";
            this.btnSQLCancel.Size = new System.Drawing.Size(110, 53);
            this.btnSQLCancel.TabIndex = 0;
            this.btnSQLCancel.Text = "Cancel";
            this.btnSQLCancel.UseVisualStyleBackColor = false;
            this.btnSQLCancel.Click += new System.EventHandler(this.btnSQLCancel_Click);
            // 
            // ServersGrid
            // 
            this.ServersGrid.AllowUserToOrderColumns = true;
            this.ServersGrid.AllowUserToResizeColumns = false;
            this.ServersGrid.AllowUserToResizeRows = false;
            this.ServersGrid.BackgroundColor = System.Drawing.Color.White;
            this.ServersGrid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.MenuBar;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.MenuHighlight;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ServersGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.ServersGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.ServersGrid.Cursor = System.Windows.Forms.Cursors.Hand;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.MenuHighlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ServersGrid.DefaultCellStyle = dataGridViewCellStyle3;
            this.ServersGrid.EnableHeadersVisualStyles = false;
            this.ServersGrid.GridColor = System.Drawing.Color.White;
            this.ServersGrid.Location = new System.Drawing.Point(20, 115);
            this.ServersGrid.Name = "ServersGrid";
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ServersGrid.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.ServersGrid.Size = new System.Drawing.Size(630, 460);
            this.ServersGrid.TabIndex = 33;
            this.ServersGrid.CellClick += new DataGridViewCellEventHandler(this.ServersGrid_CellContentClick);
            // 
            // btnSQLLogs
            // 
            this.btnSQLLogs.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSQLLogs.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSQLLogs.Location = new System.Drawing.Point(668, 541);
            this.btnSQLLogs.Name = "btnSQLLogs";
            this.btnSQLLogs.Size = new System.Drawing.Size(165, 34);
            this.btnSQLLogs.TabIndex = 32;
            this.btnSQLLogs.Text = "Logs";
            this.btnSQLLogs.UseVisualStyleBackColor = false;
            this.btnSQLLogs.Visible = false;

            // 
            // pnlSQLHeader
            // 
            this.pnlSQLHeader.BackColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.pnlSQLHeader.Controls.Add(this.lblSQLTitle);
            this.pnlSQLHeader.Controls.Add(this.panel3);
            this.pnlSQLHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSQLHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlSQLHeader.Name = "pnlSQLHeader";
            this.pnlSQLHeader.Size = new System.Drawing.Size(850, 92);
            this.pnlSQLHeader.TabIndex = 26;
            // 
            // lblSQLTitle
            // 
            this.lblSQLTitle.AutoSize = true;
            this.lblSQLTitle.Font = new System.Drawing.Font("Arial", 16F);
            this.lblSQLTitle.ForeColor = System.Drawing.Color.White;
            this.lblSQLTitle.Location = new System.Drawing.Point(20, 29);
            this.lblSQLTitle.Name = "lblSQLTitle";
            this.lblSQLTitle.Size = new System.Drawing.Size(146, 25);
            this.lblSQLTitle.TabIndex = 24;
            this.lblSQLTitle.Text = "SQL Manager";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(128, 64, 64);
            this.panel3.Location = new System.Drawing.Point(0, 83);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(850, 9);
            this.panel3.TabIndex = 26;
            // 
            // pnlSQLDatabases
            // 
            this.pnlSQLDatabases.Controls.Add(this.pnlSQLDatabasesHeader);
            this.pnlSQLDatabases.Controls.Add(this.ServerNameIcon);
            this.pnlSQLDatabases.Controls.Add(this.lblCheckedDBsSizeHidden);
            this.pnlSQLDatabases.Controls.Add(this.lblCheckedDBsSize);
            this.pnlSQLDatabases.Controls.Add(this.lblCheckedDBs);
            this.pnlSQLDatabases.Controls.Add(this.lblServer);
            this.pnlSQLDatabases.Controls.Add(this.lblServerName);
            this.pnlSQLDatabases.Controls.Add(this.lblSelectedDBsSize);
            this.pnlSQLDatabases.Controls.Add(this.lblSelectedDBs);
            this.pnlSQLDatabases.Controls.Add(this.dgvServerDBs);
            this.pnlSQLDatabases.Controls.Add(this.serverControl);
            this.pnlSQLDatabases.Controls.Add(this.rdColdStorage);
            this.pnlSQLDatabases.Controls.Add(this.rdInstantStorage);
            this.pnlSQLDatabases.Controls.Add(this.pnlSQLDBFooter);
            this.pnlSQLDatabases.Controls.Add(this.lblSelectDB);
            this.pnlSQLDatabases.Location = new System.Drawing.Point(WmPaint, WmPaint);
            this.pnlSQLDatabases.Name = "pnlSQLDatabases";
            this.pnlSQLDatabases.Size = new System.Drawing.Size(850, 650);
            this.pnlSQLDatabases.TabIndex = 83;
            this.pnlSQLDatabases.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlSQLDatabases_Paint);
            // 
            // pnlSQLDatabasesHeader
            // 
            this.pnlSQLDatabasesHeader.BackColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.pnlSQLDatabasesHeader.Controls.Add(this.SQLManagerIcon);
            this.pnlSQLDatabasesHeader.Controls.Add(this.lblSQLDBTitle);
            this.pnlSQLDatabasesHeader.Controls.Add(this.panel5);
            this.pnlSQLDatabasesHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSQLDatabasesHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlSQLDatabasesHeader.Name = "pnlSQLDatabasesHeader";
            this.pnlSQLDatabasesHeader.Size = new System.Drawing.Size(850, 92);
            this.pnlSQLDatabasesHeader.TabIndex = 27;
            // 
            // SQLManagerIcon
            // 
            this.SQLManagerIcon.BackColor = System.Drawing.Color.Transparent;
            this.SQLManagerIcon.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SQLManagerIcon.BackgroundImage")));
            this.SQLManagerIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.SQLManagerIcon.InitialImage = ((System.Drawing.Image)(resources.GetObject("SQLManagerIcon.InitialImage")));
            this.SQLManagerIcon.Location = new System.Drawing.Point(22, 30);
            this.SQLManagerIcon.Name = "SQLManagerIcon";
            this.SQLManagerIcon.Size = new System.Drawing.Size(26, 26);
            this.SQLManagerIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.SQLManagerIcon.TabIndex = 102;
            this.SQLManagerIcon.TabStop = false;
            // 
            // lblSQLDBTitle
            // 
            this.lblSQLDBTitle.AutoSize = true;
            this.lblSQLDBTitle.Font = new System.Drawing.Font("Arial", 16F);
            this.lblSQLDBTitle.ForeColor = System.Drawing.Color.White;
            this.lblSQLDBTitle.Location = new System.Drawing.Point(52, 28);
            this.lblSQLDBTitle.Name = "lblSQLDBTitle";
            this.lblSQLDBTitle.Size = new System.Drawing.Size(146, 25);
            this.lblSQLDBTitle.TabIndex = 24;
            this.lblSQLDBTitle.Text = "SQL Manager";
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.FromArgb(128, 64, 64);
            this.panel5.Location = new System.Drawing.Point(0, 83);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(850, 9);
            this.panel5.TabIndex = 26;
            // 
            // ServerNameIcon
            // 
            this.ServerNameIcon.BackColor = System.Drawing.Color.Transparent;
            this.ServerNameIcon.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ServerNameIcon.BackgroundImage")));
            this.ServerNameIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ServerNameIcon.InitialImage = ((System.Drawing.Image)(resources.GetObject("ServerNameIcon.InitialImage")));
            this.ServerNameIcon.Location = new System.Drawing.Point(128, 108);
            this.ServerNameIcon.Name = "ServerNameIcon";
            this.ServerNameIcon.Size = new System.Drawing.Size(26, 26);
            this.ServerNameIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ServerNameIcon.TabIndex = 103;
            this.ServerNameIcon.TabStop = false;
            this.ServerNameIcon.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // lblCheckedDBsSizeHidden
            // 
            this.lblCheckedDBsSizeHidden.AutoSize = true;
            this.lblCheckedDBsSizeHidden.Location = new System.Drawing.Point(224, 565);
            this.lblCheckedDBsSizeHidden.Name = "lblCheckedDBsSizeHidden";
            this.lblCheckedDBsSizeHidden.Size = new System.Drawing.Size(16, 16);
            this.lblCheckedDBsSizeHidden.TabIndex = 40;
            this.lblCheckedDBsSizeHidden.Text = "0";
            this.lblCheckedDBsSizeHidden.Visible = false;
            // 
            // lblCheckedDBsSize
            // 
            this.lblCheckedDBsSize.AutoSize = true;
            this.lblCheckedDBsSize.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCheckedDBsSize.ForeColor = System.Drawing.Color.DodgerBlue;
            this.lblCheckedDBsSize.Location = new System.Drawing.Point(201, 565);
            this.lblCheckedDBsSize.Name = "lblCheckedDBsSize";
            this.lblCheckedDBsSize.Size = new System.Drawing.Size(16, 18);
            this.lblCheckedDBsSize.TabIndex = 39;
            this.lblCheckedDBsSize.Text = "0";
            // 
            // lblCheckedDBs
            // 
            this.lblCheckedDBs.AutoSize = true;
            this.lblCheckedDBs.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCheckedDBs.ForeColor = System.Drawing.Color.DodgerBlue;
            this.lblCheckedDBs.Location = new System.Drawing.Point(169, 541);
            this.lblCheckedDBs.Name = "lblCheckedDBs";
            this.lblCheckedDBs.Size = new System.Drawing.Size(16, 18);
            this.lblCheckedDBs.TabIndex = 38;
            this.lblCheckedDBs.Text = "0";
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.lblServer.ForeColor = System.Drawing.Color.DodgerBlue;
            this.lblServer.Location = new System.Drawing.Point(157, 116);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(103, 19);
            this.lblServer.TabIndex = 37;
            this.lblServer.Text = "ServerName";
            // 
            // lblServerName
            // 
            this.lblServerName.AutoSize = true;
            this.lblServerName.Font = new System.Drawing.Font("Arial", 12F);
            this.lblServerName.Location = new System.Drawing.Point(20, 115);
            this.lblServerName.Name = "lblServerName";
            this.lblServerName.Size = new System.Drawing.Size(104, 18);
            this.lblServerName.TabIndex = 36;
            this.lblServerName.Text = "Server Name:";
            // 
            // lblSelectedDBsSize
            // 
            this.lblSelectedDBsSize.AutoSize = true;
            this.lblSelectedDBsSize.Font = new System.Drawing.Font("Arial", 11F);
            this.lblSelectedDBsSize.Location = new System.Drawing.Point(20, 563);
            this.lblSelectedDBsSize.Name = "lblSelectedDBsSize";
            this.lblSelectedDBsSize.Size = new System.Drawing.Size(187, 17);
            this.lblSelectedDBsSize.TabIndex = 35;
            this.lblSelectedDBsSize.Text = "Selected Database(s) Size:";
            // 
            // lblSelectedDBs
            // 
            this.lblSelectedDBs.AutoSize = true;
            this.lblSelectedDBs.Font = new System.Drawing.Font("Arial", 11F);
            this.lblSelectedDBs.Location = new System.Drawing.Point(19, 538);
            this.lblSelectedDBs.Name = "lblSelectedDBs";
            this.lblSelectedDBs.Size = new System.Drawing.Size(154, 17);
            this.lblSelectedDBs.TabIndex = 34;
            this.lblSelectedDBs.Text = "Selected Database(s):";
            // 
            // dgvServerDBs
            // 
            this.dgvServerDBs.AllowUserToAddRows = false;
            this.dgvServerDBs.AllowUserToDeleteRows = false;
            this.dgvServerDBs.AllowUserToResizeColumns = false;
            this.dgvServerDBs.AllowUserToResizeRows = false;
            this.dgvServerDBs.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.MenuBar;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvServerDBs.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.dgvServerDBs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvServerDBs.EnableHeadersVisualStyles = false;
            this.dgvServerDBs.Location = new System.Drawing.Point(21, 187);
            this.dgvServerDBs.MultiSelect = false;
            this.dgvServerDBs.Name = "dgvServerDBs";
            this.dgvServerDBs.ReadOnly = true;
            this.dgvServerDBs.RowHeadersVisible = false;
            this.dgvServerDBs.Size = new System.Drawing.Size(810, 312);
            this.dgvServerDBs.TabIndex = 33;
            this.dgvServerDBs.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvServerDBs_CellContentClick);
            this.dgvServerDBs.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvServerDBs_CellPainting);
            this.dgvServerDBs.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvServerDBs_ColumnHeaderMouseClick);
            this.dgvServerDBs.Sorted += new System.EventHandler(this.dgvServerDBs_Sorted);
            // 
            // serverControl
            // 
            this.serverControl.AutoScroll = true;
            this.serverControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.serverControl.DatabaseIcon = null;
            this.serverControl.Location = new System.Drawing.Point(648, 547);
            this.serverControl.Margin = new System.Windows.Forms.Padding(4);
            this.serverControl.Name = "serverControl";
            this.serverControl.ServerIcon = ((System.Drawing.Image)(resources.GetObject("serverControl.ServerIcon")));
            this.serverControl.ServerName = "Server";
            this.serverControl.Size = new System.Drawing.Size(183, 44);
            this.serverControl.TabIndex = 32;
            this.serverControl.Visible = false;
            // 
            // rdColdStorage
            // 
            this.rdColdStorage.AutoSize = true;
            this.rdColdStorage.Location = new System.Drawing.Point(524, 571);
            this.rdColdStorage.Name = "rdColdStorage";
            this.rdColdStorage.Size = new System.Drawing.Size(109, 20);
            this.rdColdStorage.TabIndex = 31;
            this.rdColdStorage.Text = "Cold Storage";
            this.rdColdStorage.UseVisualStyleBackColor = true;
            this.rdColdStorage.Visible = false;
            // 
            // rdInstantStorage
            // 
            this.rdInstantStorage.AutoSize = true;
            this.rdInstantStorage.Location = new System.Drawing.Point(524, 548);
            this.rdInstantStorage.Name = "rdInstantStorage";
            this.rdInstantStorage.Size = new System.Drawing.Size(122, 20);
            this.rdInstantStorage.TabIndex = 30;
            this.rdInstantStorage.Text = "Instant Storage";
            this.rdInstantStorage.UseVisualStyleBackColor = true;
            this.rdInstantStorage.Visible = false;
            // 
            // pnlSQLDBFooter
            // 
            this.pnlSQLDBFooter.BackColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.pnlSQLDBFooter.Controls.Add(this.btnSQLDBBack);
            this.pnlSQLDBFooter.Controls.Add(this.btnSQLDBNext);
            this.pnlSQLDBFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlSQLDBFooter.Location = new System.Drawing.Point(0, 597);
            this.pnlSQLDBFooter.Name = "pnlSQLDBFooter";
            this.pnlSQLDBFooter.Size = new System.Drawing.Size(850, 53);
            this.pnlSQLDBFooter.TabIndex = 28;
            // 
            // btnSQLDBBack
            // 
            this.btnSQLDBBack.BackColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnSQLDBBack.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnSQLDBBack.FlatAppearance.BorderSize = 0;
            this.btnSQLDBBack.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSQLDBBack.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSQLDBBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSQLDBBack.ForeColor = System.Drawing.SystemColors.Control;
            this.btnSQLDBBack.Location = new System.Drawing.Point(0, 0);
            this.btnSQLDBBack.Name = "btnSQLDBBack";
            this.btnSQLDBBack.Size = new System.Drawing.Size(110, 53);
            this.btnSQLDBBack.TabIndex = 3;
            this.btnSQLDBBack.Text = "Back";
            this.btnSQLDBBack.UseVisualStyleBackColor = false;
            this.btnSQLDBBack.Click += new System.EventHandler(this.btnSQLDBBack_Click);
            // 
            // btnSQLDBNext
            // 
            this.btnSQLDBNext.BackColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnSQLDBNext.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSQLDBNext.FlatAppearance.BorderSize = 0;
            this.btnSQLDBNext.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSQLDBNext.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSQLDBNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSQLDBNext.ForeColor = System.Drawing.SystemColors.Control;
            this.btnSQLDBNext.Location = new System.Drawing.Point(740, 0);
            this.btnSQLDBNext.Name = "btnSQLDBNext";
            this.btnSQLDBNext.Size = new System.Drawing.Size(110, 53);
            this.btnSQLDBNext.TabIndex = 2;
            this.btnSQLDBNext.Text = "Next";
            this.btnSQLDBNext.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnSQLDBNext.UseVisualStyleBackColor = false;
            this.btnSQLDBNext.Click += new System.EventHandler(this.btnSQLDBNext_Click);
            // 
            // lblSelectDB
            // 
            this.lblSelectDB.AutoSize = true;
            this.lblSelectDB.Font = new System.Drawing.Font("Arial", 10F);
            this.lblSelectDB.Location = new System.Drawing.Point(4, 138);
            this.lblSelectDB.Name = "lblSelectDB";
            this.lblSelectDB.Padding = new System.Windows.Forms.Padding(WmPaint, WmPaint, 0, 0);
            this.lblSelectDB.Size = new System.Drawing.Size(327, 31);
            this.lblSelectDB.TabIndex = 0;
            this.lblSelectDB.Text = "Please select the databases you want to backup";
            // 
            // pnlSQLSchedule
            // 
            this.pnlSQLSchedule.Controls.Add(this.gbCompleteDB);
            this.pnlSQLSchedule.Controls.Add(this.pnlSQLScheduleFooter);
            this.pnlSQLSchedule.Controls.Add(this.gbTransDB);
            this.pnlSQLSchedule.Controls.Add(this.gbDiffDB);
            this.pnlSQLSchedule.Controls.Add(this.pnlSQLScheduleHeader);
            this.pnlSQLSchedule.Controls.Add(this.gbOtherSettings);
            this.pnlSQLSchedule.Location = new System.Drawing.Point(410, WmPaint);
            this.pnlSQLSchedule.Name = "pnlSQLSchedule";
            this.pnlSQLSchedule.Size = new System.Drawing.Size(850, 650);
            this.pnlSQLSchedule.TabIndex = 84;
            this.pnlSQLSchedule.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlSQLSchedule_Paint);
            // 
            // gbCompleteDB
            // 
            this.gbCompleteDB.BackColor = System.Drawing.Color.Transparent;
            this.gbCompleteDB.Controls.Add(this.cldrRunOnce);
            this.gbCompleteDB.Controls.Add(this.lblDBComplete);
            this.gbCompleteDB.Controls.Add(this.pnlCompleteMonthly);
            this.gbCompleteDB.Controls.Add(this.pnlCompleteEveryHours);
            this.gbCompleteDB.Controls.Add(this.pnlCompleteDaily);
            this.gbCompleteDB.Controls.Add(this.rbRunatWinLog);
            this.gbCompleteDB.Controls.Add(this.rbRunDaily);
            this.gbCompleteDB.Controls.Add(this.pnlCompleteOnce);
            this.gbCompleteDB.Controls.Add(this.rbRunWeekly);
            this.gbCompleteDB.Controls.Add(this.pnlCompleteWeekly);
            this.gbCompleteDB.Controls.Add(this.rbRunOnce);
            this.gbCompleteDB.Controls.Add(this.rbRunEveryHours);
            this.gbCompleteDB.Controls.Add(this.rbRunMonthly);
            this.gbCompleteDB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.gbCompleteDB.Font = new System.Drawing.Font("Arial", 10F);
            this.gbCompleteDB.Location = new System.Drawing.Point(10, 85);
            this.gbCompleteDB.Margin = new System.Windows.Forms.Padding(0);
            this.gbCompleteDB.Name = "gbCompleteDB";
            this.gbCompleteDB.Padding = new System.Windows.Forms.Padding(0);
            this.gbCompleteDB.Size = new System.Drawing.Size(408, 486);
            this.gbCompleteDB.TabIndex = 31;
            this.gbCompleteDB.TabStop = false;
            // 
            // cldrRunOnce
            // 
            this.cldrRunOnce.Location = new System.Drawing.Point(189, 21);
            this.cldrRunOnce.MaxSelectionCount = 1;
            this.cldrRunOnce.Name = "cldrRunOnce";
            this.cldrRunOnce.TabIndex = 36;
            this.cldrRunOnce.Visible = false;
            this.cldrRunOnce.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.cldrRunOnce_DateSelected);
            this.cldrRunOnce.MouseLeave += new System.EventHandler(this.cldrRunOnce_MouseLeave);
            // 
            // lblDBComplete
            // 
            this.lblDBComplete.AutoSize = true;
            this.lblDBComplete.BackColor = System.Drawing.Color.White;
            this.lblDBComplete.Location = new System.Drawing.Point(10, 0);
            this.lblDBComplete.Name = "lblDBComplete";
            this.lblDBComplete.Size = new System.Drawing.Size(133, 16);
            this.lblDBComplete.TabIndex = 44;
            this.lblDBComplete.Text = "Database Complete";
            // 
            // pnlCompleteMonthly
            // 
            this.pnlCompleteMonthly.Controls.Add(this.cmbDays);
            this.pnlCompleteMonthly.Controls.Add(this.cmbRunMonthOn);
            this.pnlCompleteMonthly.Controls.Add(this.lblOfTheMonth);
            this.pnlCompleteMonthly.Controls.Add(this.lblOnThe);
            this.pnlCompleteMonthly.Controls.Add(this.cmbMonthlyAMPM);
            this.pnlCompleteMonthly.Controls.Add(this.cmbMonthlyMins);
            this.pnlCompleteMonthly.Controls.Add(this.lblRunMonthlyCompSeperator);
            this.pnlCompleteMonthly.Controls.Add(this.cmbMonthlyHours);
            this.pnlCompleteMonthly.Controls.Add(this.lblRunMonthlyAtComp);
            this.pnlCompleteMonthly.Font = new System.Drawing.Font("Arial", 10F);
            this.pnlCompleteMonthly.Location = new System.Drawing.Point(25, 368);
            this.pnlCompleteMonthly.Name = "pnlCompleteMonthly";
            this.pnlCompleteMonthly.Size = new System.Drawing.Size(380, 68);
            this.pnlCompleteMonthly.TabIndex = 14;
            this.pnlCompleteMonthly.Visible = false;
            // 
            // cmbDays
            // 
            this.cmbDays.FormattingEnabled = true;
            this.cmbDays.Location = new System.Drawing.Point(211, 38);
            this.cmbDays.Name = "cmbDays";
            this.cmbDays.Size = new System.Drawing.Size(53, 24);
            this.cmbDays.TabIndex = WmPaint;
            // 
            // cmbRunMonthOn
            // 
            this.cmbRunMonthOn.FormattingEnabled = true;
            this.cmbRunMonthOn.Location = new System.Drawing.Point(135, 38);
            this.cmbRunMonthOn.Name = "cmbRunMonthOn";
            this.cmbRunMonthOn.Size = new System.Drawing.Size(70, 24);
            this.cmbRunMonthOn.TabIndex = 17;
            // 
            // lblOfTheMonth
            // 
            this.lblOfTheMonth.AutoSize = true;
            this.lblOfTheMonth.Location = new System.Drawing.Point(274, 41);
            this.lblOfTheMonth.Name = "lblOfTheMonth";
            this.lblOfTheMonth.Size = new System.Drawing.Size(91, 16);
            this.lblOfTheMonth.TabIndex = 16;
            this.lblOfTheMonth.Text = "of the month.";
            // 
            // lblOnThe
            // 
            this.lblOnThe.AutoSize = true;
            this.lblOnThe.Location = new System.Drawing.Point(79, 41);
            this.lblOnThe.Name = "lblOnThe";
            this.lblOnThe.Size = new System.Drawing.Size(48, 16);
            this.lblOnThe.TabIndex = WmPaint;
            this.lblOnThe.Text = "on the";
            // 
            // cmbMonthlyAMPM
            // 
            this.cmbMonthlyAMPM.FormattingEnabled = true;
            this.cmbMonthlyAMPM.Location = new System.Drawing.Point(235, 5);
            this.cmbMonthlyAMPM.Name = "cmbMonthlyAMPM";
            this.cmbMonthlyAMPM.Size = new System.Drawing.Size(46, 24);
            this.cmbMonthlyAMPM.TabIndex = 6;
            // 
            // cmbMonthlyMins
            // 
            this.cmbMonthlyMins.FormattingEnabled = true;
            this.cmbMonthlyMins.Location = new System.Drawing.Point(183, 5);
            this.cmbMonthlyMins.Name = "cmbMonthlyMins";
            this.cmbMonthlyMins.Size = new System.Drawing.Size(40, 24);
            this.cmbMonthlyMins.TabIndex = 5;
            // 
            // lblRunMonthlyCompSeperator
            // 
            this.lblRunMonthlyCompSeperator.AutoSize = true;
            this.lblRunMonthlyCompSeperator.Location = new System.Drawing.Point(173, 8);
            this.lblRunMonthlyCompSeperator.Name = "lblRunMonthlyCompSeperator";
            this.lblRunMonthlyCompSeperator.Size = new System.Drawing.Size(12, 16);
            this.lblRunMonthlyCompSeperator.TabIndex = 4;
            this.lblRunMonthlyCompSeperator.Text = ":";
            // 
            // cmbMonthlyHours
            // 
            this.cmbMonthlyHours.FormattingEnabled = true;
            this.cmbMonthlyHours.Location = new System.Drawing.Point(133, 5);
            this.cmbMonthlyHours.Name = "cmbMonthlyHours";
            this.cmbMonthlyHours.Size = new System.Drawing.Size(37, 24);
            this.cmbMonthlyHours.TabIndex = 2;
            // 
            // lblRunMonthlyAtComp
            // 
            this.lblRunMonthlyAtComp.AutoSize = true;
            this.lblRunMonthlyAtComp.Location = new System.Drawing.Point(14, 8);
            this.lblRunMonthlyAtComp.Name = "lblRunMonthlyAtComp";
            this.lblRunMonthlyAtComp.Size = new System.Drawing.Size(103, 16);
            this.lblRunMonthlyAtComp.TabIndex = 0;
            this.lblRunMonthlyAtComp.Text = "Run Monthly at";
            // 
            // pnlCompleteEveryHours
            // 
            this.pnlCompleteEveryHours.Controls.Add(this.cbTue);
            this.pnlCompleteEveryHours.Controls.Add(this.cbWed);
            this.pnlCompleteEveryHours.Controls.Add(this.cbSun);
            this.pnlCompleteEveryHours.Controls.Add(this.cbThur);
            this.pnlCompleteEveryHours.Controls.Add(this.cbSat);
            this.pnlCompleteEveryHours.Controls.Add(this.cbMon);
            this.pnlCompleteEveryHours.Controls.Add(this.cbFri);
            this.pnlCompleteEveryHours.Controls.Add(this.lblFollowingDaysEveryComp);
            this.pnlCompleteEveryHours.Controls.Add(this.lblRunEveryCompMins);
            this.pnlCompleteEveryHours.Controls.Add(this.cmbEveryMins);
            this.pnlCompleteEveryHours.Controls.Add(this.lblRunEveryCompSeperator);
            this.pnlCompleteEveryHours.Controls.Add(this.lblRunEveryCompHours);
            this.pnlCompleteEveryHours.Controls.Add(this.cmbEveryHours);
            this.pnlCompleteEveryHours.Controls.Add(this.lblRunEveryComp);
            this.pnlCompleteEveryHours.Font = new System.Drawing.Font("Arial", 10F);
            this.pnlCompleteEveryHours.Location = new System.Drawing.Point(25, 57);
            this.pnlCompleteEveryHours.Name = "pnlCompleteEveryHours";
            this.pnlCompleteEveryHours.Size = new System.Drawing.Size(380, 87);
            this.pnlCompleteEveryHours.TabIndex = 2;
            this.pnlCompleteEveryHours.Visible = false;
            // 
            // cbTue
            // 
            this.cbTue.AutoSize = true;
            this.cbTue.Checked = true;
            this.cbTue.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbTue.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cbTue.Font = new System.Drawing.Font("Arial", 10F);
            this.cbTue.Location = new System.Drawing.Point(68, 61);
            this.cbTue.Name = "cbTue";
            this.cbTue.Size = new System.Drawing.Size(51, 20);
            this.cbTue.TabIndex = 14;
            this.cbTue.Text = "Tue";
            this.cbTue.UseVisualStyleBackColor = true;
            // 
            // cbWed
            // 
            this.cbWed.AutoSize = true;
            this.cbWed.Checked = true;
            this.cbWed.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbWed.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cbWed.Font = new System.Drawing.Font("Arial", 10F);
            this.cbWed.Location = new System.Drawing.Point(120, 61);
            this.cbWed.Name = "cbWed";
            this.cbWed.Size = new System.Drawing.Size(56, 20);
            this.cbWed.TabIndex = 13;
            this.cbWed.Text = "Wed";
            this.cbWed.UseVisualStyleBackColor = true;
            // 
            // cbSun
            // 
            this.cbSun.AutoSize = true;
            this.cbSun.Checked = true;
            this.cbSun.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSun.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cbSun.Font = new System.Drawing.Font("Arial", 10F);
            this.cbSun.Location = new System.Drawing.Point(323, 61);
            this.cbSun.Name = "cbSun";
            this.cbSun.Size = new System.Drawing.Size(52, 20);
            this.cbSun.TabIndex = 10;
            this.cbSun.Text = "Sun";
            this.cbSun.UseVisualStyleBackColor = true;
            // 
            // cbThur
            // 
            this.cbThur.AutoSize = true;
            this.cbThur.Checked = true;
            this.cbThur.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbThur.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cbThur.Font = new System.Drawing.Font("Arial", 10F);
            this.cbThur.Location = new System.Drawing.Point(174, 61);
            this.cbThur.Name = "cbThur";
            this.cbThur.Size = new System.Drawing.Size(57, 20);
            this.cbThur.TabIndex = 9;
            this.cbThur.Text = "Thur";
            this.cbThur.UseVisualStyleBackColor = true;
            // 
            // cbSat
            // 
            this.cbSat.AutoSize = true;
            this.cbSat.Checked = true;
            this.cbSat.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSat.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cbSat.Font = new System.Drawing.Font("Arial", 10F);
            this.cbSat.Location = new System.Drawing.Point(274, 61);
            this.cbSat.Name = "cbSat";
            this.cbSat.Size = new System.Drawing.Size(48, 20);
            this.cbSat.TabIndex = 11;
            this.cbSat.Text = "Sat";
            this.cbSat.UseVisualStyleBackColor = true;
            // 
            // cbMon
            // 
            this.cbMon.AutoSize = true;
            this.cbMon.Checked = true;
            this.cbMon.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMon.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cbMon.Font = new System.Drawing.Font("Arial", 10F);
            this.cbMon.Location = new System.Drawing.Point(18, 61);
            this.cbMon.Name = "cbMon";
            this.cbMon.Size = new System.Drawing.Size(54, 20);
            this.cbMon.TabIndex = 8;
            this.cbMon.Text = "Mon";
            this.cbMon.UseVisualStyleBackColor = true;
            // 
            // cbFri
            // 
            this.cbFri.AutoSize = true;
            this.cbFri.Checked = true;
            this.cbFri.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFri.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cbFri.Font = new System.Drawing.Font("Arial", 10F);
            this.cbFri.Location = new System.Drawing.Point(229, 61);
            this.cbFri.Name = "cbFri";
            this.cbFri.Size = new System.Drawing.Size(44, 20);
            this.cbFri.TabIndex = 12;
            this.cbFri.Text = "Fri";
            this.cbFri.UseVisualStyleBackColor = true;
            // 
            // lblFollowingDaysEveryComp
            // 
            this.lblFollowingDaysEveryComp.AutoSize = true;
            this.lblFollowingDaysEveryComp.Location = new System.Drawing.Point(13, 37);
            this.lblFollowingDaysEveryComp.Name = "lblFollowingDaysEveryComp";
            this.lblFollowingDaysEveryComp.Size = new System.Drawing.Size(144, 16);
            this.lblFollowingDaysEveryComp.TabIndex = 7;
            this.lblFollowingDaysEveryComp.Text = "on the following days:";
            // 
            // lblRunEveryCompMins
            // 
            this.lblRunEveryCompMins.AutoSize = true;
            this.lblRunEveryCompMins.Location = new System.Drawing.Point(235, 9);
            this.lblRunEveryCompMins.Name = "lblRunEveryCompMins";
            this.lblRunEveryCompMins.Size = new System.Drawing.Size(37, 16);
            this.lblRunEveryCompMins.TabIndex = 6;
            this.lblRunEveryCompMins.Text = "Mins";
            // 
            // cmbEveryMins
            // 
            this.cmbEveryMins.FormattingEnabled = true;
            this.cmbEveryMins.Location = new System.Drawing.Point(188, 5);
            this.cmbEveryMins.Name = "cmbEveryMins";
            this.cmbEveryMins.Size = new System.Drawing.Size(40, 24);
            this.cmbEveryMins.TabIndex = 5;
            // 
            // lblRunEveryCompSeperator
            // 
            this.lblRunEveryCompSeperator.AutoSize = true;
            this.lblRunEveryCompSeperator.Location = new System.Drawing.Point(178, 8);
            this.lblRunEveryCompSeperator.Name = "lblRunEveryCompSeperator";
            this.lblRunEveryCompSeperator.Size = new System.Drawing.Size(12, 16);
            this.lblRunEveryCompSeperator.TabIndex = 4;
            this.lblRunEveryCompSeperator.Text = ":";
            // 
            // lblRunEveryCompHours
            // 
            this.lblRunEveryCompHours.AutoSize = true;
            this.lblRunEveryCompHours.Location = new System.Drawing.Point(134, 8);
            this.lblRunEveryCompHours.Name = "lblRunEveryCompHours";
            this.lblRunEveryCompHours.Size = new System.Drawing.Size(45, 16);
            this.lblRunEveryCompHours.TabIndex = 3;
            this.lblRunEveryCompHours.Text = "Hours";
            // 
            // cmbEveryHours
            // 
            this.cmbEveryHours.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEveryHours.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbEveryHours.FormattingEnabled = true;
            this.cmbEveryHours.Location = new System.Drawing.Point(95, 5);
            this.cmbEveryHours.Name = "cmbEveryHours";
            this.cmbEveryHours.Size = new System.Drawing.Size(37, 24);
            this.cmbEveryHours.TabIndex = 2;
            // 
            // lblRunEveryComp
            // 
            this.lblRunEveryComp.AutoSize = true;
            this.lblRunEveryComp.Location = new System.Drawing.Point(13, 8);
            this.lblRunEveryComp.Name = "lblRunEveryComp";
            this.lblRunEveryComp.Size = new System.Drawing.Size(74, 16);
            this.lblRunEveryComp.TabIndex = 0;
            this.lblRunEveryComp.Text = "Run Every";
            // 
            // pnlCompleteDaily
            // 
            this.pnlCompleteDaily.Controls.Add(this.cmbDailyAMPM);
            this.pnlCompleteDaily.Controls.Add(this.cmbDailyMins);
            this.pnlCompleteDaily.Controls.Add(this.lblRunDailyCompSeperator);
            this.pnlCompleteDaily.Controls.Add(this.cmbDailyHours);
            this.pnlCompleteDaily.Controls.Add(this.lblRunDailyAtComp);
            this.pnlCompleteDaily.Font = new System.Drawing.Font("Arial", 10F);
            this.pnlCompleteDaily.Location = new System.Drawing.Point(25, 175);
            this.pnlCompleteDaily.Name = "pnlCompleteDaily";
            this.pnlCompleteDaily.Size = new System.Drawing.Size(380, 38);
            this.pnlCompleteDaily.TabIndex = 4;
            // 
            // cmbDailyAMPM
            // 
            this.cmbDailyAMPM.FormattingEnabled = true;
            this.cmbDailyAMPM.Location = new System.Drawing.Point(221, 7);
            this.cmbDailyAMPM.Name = "cmbDailyAMPM";
            this.cmbDailyAMPM.Size = new System.Drawing.Size(45, 24);
            this.cmbDailyAMPM.TabIndex = 6;
            // 
            // cmbDailyMins
            // 
            this.cmbDailyMins.FormattingEnabled = true;
            this.cmbDailyMins.Location = new System.Drawing.Point(169, 7);
            this.cmbDailyMins.Name = "cmbDailyMins";
            this.cmbDailyMins.Size = new System.Drawing.Size(40, 24);
            this.cmbDailyMins.TabIndex = 5;
            // 
            // lblRunDailyCompSeperator
            // 
            this.lblRunDailyCompSeperator.AutoSize = true;
            this.lblRunDailyCompSeperator.Location = new System.Drawing.Point(159, 10);
            this.lblRunDailyCompSeperator.Name = "lblRunDailyCompSeperator";
            this.lblRunDailyCompSeperator.Size = new System.Drawing.Size(12, 16);
            this.lblRunDailyCompSeperator.TabIndex = 4;
            this.lblRunDailyCompSeperator.Text = ":";
            // 
            // cmbDailyHours
            // 
            this.cmbDailyHours.FormattingEnabled = true;
            this.cmbDailyHours.Location = new System.Drawing.Point(119, 7);
            this.cmbDailyHours.Name = "cmbDailyHours";
            this.cmbDailyHours.Size = new System.Drawing.Size(37, 24);
            this.cmbDailyHours.TabIndex = 2;
            // 
            // lblRunDailyAtComp
            // 
            this.lblRunDailyAtComp.AutoSize = true;
            this.lblRunDailyAtComp.Location = new System.Drawing.Point(13, 10);
            this.lblRunDailyAtComp.Name = "lblRunDailyAtComp";
            this.lblRunDailyAtComp.Size = new System.Drawing.Size(85, 16);
            this.lblRunDailyAtComp.TabIndex = 0;
            this.lblRunDailyAtComp.Text = "Run Daily at";
            // 
            // rbRunatWinLog
            // 
            this.rbRunatWinLog.AutoSize = true;
            this.rbRunatWinLog.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbRunatWinLog.Font = new System.Drawing.Font("Arial", 10F);
            this.rbRunatWinLog.Location = new System.Drawing.Point(22, 515);
            this.rbRunatWinLog.Name = "rbRunatWinLog";
            this.rbRunatWinLog.Size = new System.Drawing.Size(172, 20);
            this.rbRunatWinLog.TabIndex = 17;
            this.rbRunatWinLog.Text = "Run at Windows Logon";
            this.rbRunatWinLog.UseVisualStyleBackColor = true;
            this.rbRunatWinLog.Visible = false;
            this.rbRunatWinLog.CheckedChanged += new System.EventHandler(this.rbRunatWinLog_CheckedChanged);
            // 
            // rbRunDaily
            // 
            this.rbRunDaily.AutoSize = true;
            this.rbRunDaily.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbRunDaily.Font = new System.Drawing.Font("Arial", 10F);
            this.rbRunDaily.Location = new System.Drawing.Point(22, 148);
            this.rbRunDaily.Name = "rbRunDaily";
            this.rbRunDaily.Size = new System.Drawing.Size(87, 20);
            this.rbRunDaily.TabIndex = 3;
            this.rbRunDaily.Text = "Run Daily";
            this.rbRunDaily.UseVisualStyleBackColor = true;
            this.rbRunDaily.CheckedChanged += new System.EventHandler(this.rbRunDaily_CheckedChanged);
            // 
            // pnlCompleteOnce
            // 
            this.pnlCompleteOnce.Controls.Add(this.btnCal);
            this.pnlCompleteOnce.Controls.Add(this.tbRunOnceDate);
            this.pnlCompleteOnce.Controls.Add(this.lblRunOnceOn);
            this.pnlCompleteOnce.Font = new System.Drawing.Font("Arial", 10F);
            this.pnlCompleteOnce.Location = new System.Drawing.Point(25, 469);
            this.pnlCompleteOnce.Name = "pnlCompleteOnce";
            this.pnlCompleteOnce.Size = new System.Drawing.Size(380, 40);
            this.pnlCompleteOnce.TabIndex = 16;
            this.pnlCompleteOnce.Visible = false;
            // 
            // btnCal
            // 
            this.btnCal.Location = new System.Drawing.Point(234, 7);
            this.btnCal.Name = "btnCal";
            this.btnCal.Size = new System.Drawing.Size(32, 23);
            this.btnCal.TabIndex = 3;
            this.btnCal.Text = "...";
            this.btnCal.UseVisualStyleBackColor = true;
            this.btnCal.Click += new System.EventHandler(this.btnCal_Click);
            // 
            // tbRunOnceDate
            // 
            this.tbRunOnceDate.Location = new System.Drawing.Point(131, 7);
            this.tbRunOnceDate.Name = "tbRunOnceDate";
            this.tbRunOnceDate.Size = new System.Drawing.Size(97, 23);
            this.tbRunOnceDate.TabIndex = 2;
            // 
            // lblRunOnceOn
            // 
            this.lblRunOnceOn.AutoSize = true;
            this.lblRunOnceOn.Location = new System.Drawing.Point(13, 8);
            this.lblRunOnceOn.Name = "lblRunOnceOn";
            this.lblRunOnceOn.Size = new System.Drawing.Size(92, 16);
            this.lblRunOnceOn.TabIndex = 0;
            this.lblRunOnceOn.Text = "Run Once on";
            // 
            // rbRunWeekly
            // 
            this.rbRunWeekly.AutoSize = true;
            this.rbRunWeekly.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbRunWeekly.Font = new System.Drawing.Font("Arial", 10F);
            this.rbRunWeekly.Location = new System.Drawing.Point(22, 217);
            this.rbRunWeekly.Name = "rbRunWeekly";
            this.rbRunWeekly.Size = new System.Drawing.Size(102, 20);
            this.rbRunWeekly.TabIndex = 5;
            this.rbRunWeekly.Text = "Run Weekly";
            this.rbRunWeekly.UseVisualStyleBackColor = true;
            this.rbRunWeekly.CheckedChanged += new System.EventHandler(this.rbRunWeekly_CheckedChanged);
            // 
            // pnlCompleteWeekly
            // 
            this.pnlCompleteWeekly.Controls.Add(this.cbWTue);
            this.pnlCompleteWeekly.Controls.Add(this.cbWWed);
            this.pnlCompleteWeekly.Controls.Add(this.cbWSun);
            this.pnlCompleteWeekly.Controls.Add(this.cbWThur);
            this.pnlCompleteWeekly.Controls.Add(this.cbWSat);
            this.pnlCompleteWeekly.Controls.Add(this.lblRunWeeklyCompSeperator);
            this.pnlCompleteWeekly.Controls.Add(this.cmbWeeklyAMPM);
            this.pnlCompleteWeekly.Controls.Add(this.lblRunWeeklyAtComp);
            this.pnlCompleteWeekly.Controls.Add(this.cmbWeeklyMins);
            this.pnlCompleteWeekly.Controls.Add(this.cbWMon);
            this.pnlCompleteWeekly.Controls.Add(this.cbWFri);
            this.pnlCompleteWeekly.Controls.Add(this.cmbWeeklyHours);
            this.pnlCompleteWeekly.Controls.Add(this.lblFollowingDaysWeeklyComp);
            this.pnlCompleteWeekly.Font = new System.Drawing.Font("Arial", 10F);
            this.pnlCompleteWeekly.Location = new System.Drawing.Point(25, 244);
            this.pnlCompleteWeekly.Name = "pnlCompleteWeekly";
            this.pnlCompleteWeekly.Size = new System.Drawing.Size(380, 91);
            this.pnlCompleteWeekly.TabIndex = 6;
            this.pnlCompleteWeekly.Visible = false;
            // 
            // cbWTue
            // 
            this.cbWTue.AutoSize = true;
            this.cbWTue.Checked = true;
            this.cbWTue.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbWTue.Font = new System.Drawing.Font("Arial", 10F);
            this.cbWTue.Location = new System.Drawing.Point(67, 61);
            this.cbWTue.Name = "cbWTue";
            this.cbWTue.Size = new System.Drawing.Size(51, 20);
            this.cbWTue.TabIndex = 14;
            this.cbWTue.Text = "Tue";
            this.cbWTue.UseVisualStyleBackColor = true;
            // 
            // cbWWed
            // 
            this.cbWWed.AutoSize = true;
            this.cbWWed.Checked = true;
            this.cbWWed.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbWWed.Font = new System.Drawing.Font("Arial", 10F);
            this.cbWWed.Location = new System.Drawing.Point(119, 61);
            this.cbWWed.Name = "cbWWed";
            this.cbWWed.Size = new System.Drawing.Size(56, 20);
            this.cbWWed.TabIndex = 13;
            this.cbWWed.Text = "Wed";
            this.cbWWed.UseVisualStyleBackColor = true;
            // 
            // cbWSun
            // 
            this.cbWSun.AutoSize = true;
            this.cbWSun.Checked = true;
            this.cbWSun.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbWSun.Font = new System.Drawing.Font("Arial", 10F);
            this.cbWSun.Location = new System.Drawing.Point(322, 61);
            this.cbWSun.Name = "cbWSun";
            this.cbWSun.Size = new System.Drawing.Size(52, 20);
            this.cbWSun.TabIndex = 10;
            this.cbWSun.Text = "Sun";
            this.cbWSun.UseVisualStyleBackColor = true;
            // 
            // cbWThur
            // 
            this.cbWThur.AutoSize = true;
            this.cbWThur.Checked = true;
            this.cbWThur.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbWThur.Font = new System.Drawing.Font("Arial", 10F);
            this.cbWThur.Location = new System.Drawing.Point(173, 61);
            this.cbWThur.Name = "cbWThur";
            this.cbWThur.Size = new System.Drawing.Size(57, 20);
            this.cbWThur.TabIndex = 9;
            this.cbWThur.Text = "Thur";
            this.cbWThur.UseVisualStyleBackColor = true;
            // 
            // cbWSat
            // 
            this.cbWSat.AutoSize = true;
            this.cbWSat.Checked = true;
            this.cbWSat.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbWSat.Font = new System.Drawing.Font("Arial", 10F);
            this.cbWSat.Location = new System.Drawing.Point(273, 61);
            this.cbWSat.Name = "cbWSat";
            this.cbWSat.Size = new System.Drawing.Size(48, 20);
            this.cbWSat.TabIndex = 11;
            this.cbWSat.Text = "Sat";
            this.cbWSat.UseVisualStyleBackColor = true;
            // 
            // lblRunWeeklyCompSeperator
            // 
            this.lblRunWeeklyCompSeperator.AutoSize = true;
            this.lblRunWeeklyCompSeperator.Location = new System.Drawing.Point(171, 9);
            this.lblRunWeeklyCompSeperator.Name = "lblRunWeeklyCompSeperator";
            this.lblRunWeeklyCompSeperator.Size = new System.Drawing.Size(12, 16);
            this.lblRunWeeklyCompSeperator.TabIndex = 10;
            this.lblRunWeeklyCompSeperator.Text = ":";
            // 
            // cmbWeeklyAMPM
            // 
            this.cmbWeeklyAMPM.FormattingEnabled = true;
            this.cmbWeeklyAMPM.Location = new System.Drawing.Point(235, 6);
            this.cmbWeeklyAMPM.Name = "cmbWeeklyAMPM";
            this.cmbWeeklyAMPM.Size = new System.Drawing.Size(46, 24);
            this.cmbWeeklyAMPM.TabIndex = 12;
            // 
            // lblRunWeeklyAtComp
            // 
            this.lblRunWeeklyAtComp.AutoSize = true;
            this.lblRunWeeklyAtComp.Location = new System.Drawing.Point(13, 9);
            this.lblRunWeeklyAtComp.Name = "lblRunWeeklyAtComp";
            this.lblRunWeeklyAtComp.Size = new System.Drawing.Size(100, 16);
            this.lblRunWeeklyAtComp.TabIndex = 7;
            this.lblRunWeeklyAtComp.Text = "Run Weekly at";
            // 
            // cmbWeeklyMins
            // 
            this.cmbWeeklyMins.FormattingEnabled = true;
            this.cmbWeeklyMins.Location = new System.Drawing.Point(183, 7);
            this.cmbWeeklyMins.Name = "cmbWeeklyMins";
            this.cmbWeeklyMins.Size = new System.Drawing.Size(40, 24);
            this.cmbWeeklyMins.TabIndex = 11;
            // 
            // cbWMon
            // 
            this.cbWMon.AutoSize = true;
            this.cbWMon.Checked = true;
            this.cbWMon.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbWMon.Font = new System.Drawing.Font("Arial", 10F);
            this.cbWMon.Location = new System.Drawing.Point(17, 61);
            this.cbWMon.Name = "cbWMon";
            this.cbWMon.Size = new System.Drawing.Size(54, 20);
            this.cbWMon.TabIndex = 8;
            this.cbWMon.Text = "Mon";
            this.cbWMon.UseVisualStyleBackColor = true;
            // 
            // cbWFri
            // 
            this.cbWFri.AutoSize = true;
            this.cbWFri.Checked = true;
            this.cbWFri.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbWFri.Font = new System.Drawing.Font("Arial", 10F);
            this.cbWFri.Location = new System.Drawing.Point(228, 61);
            this.cbWFri.Name = "cbWFri";
            this.cbWFri.Size = new System.Drawing.Size(44, 20);
            this.cbWFri.TabIndex = 12;
            this.cbWFri.Text = "Fri";
            this.cbWFri.UseVisualStyleBackColor = true;
            // 
            // cmbWeeklyHours
            // 
            this.cmbWeeklyHours.FormattingEnabled = true;
            this.cmbWeeklyHours.Location = new System.Drawing.Point(132, 6);
            this.cmbWeeklyHours.Name = "cmbWeeklyHours";
            this.cmbWeeklyHours.Size = new System.Drawing.Size(37, 24);
            this.cmbWeeklyHours.TabIndex = 9;
            // 
            // lblFollowingDaysWeeklyComp
            // 
            this.lblFollowingDaysWeeklyComp.AutoSize = true;
            this.lblFollowingDaysWeeklyComp.Location = new System.Drawing.Point(13, 36);
            this.lblFollowingDaysWeeklyComp.Name = "lblFollowingDaysWeeklyComp";
            this.lblFollowingDaysWeeklyComp.Size = new System.Drawing.Size(144, 16);
            this.lblFollowingDaysWeeklyComp.TabIndex = 7;
            this.lblFollowingDaysWeeklyComp.Text = "on the following days:";
            // 
            // rbRunOnce
            // 
            this.rbRunOnce.AutoSize = true;
            this.rbRunOnce.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbRunOnce.Font = new System.Drawing.Font("Arial", 10F);
            this.rbRunOnce.Location = new System.Drawing.Point(22, 442);
            this.rbRunOnce.Name = "rbRunOnce";
            this.rbRunOnce.Size = new System.Drawing.Size(90, 20);
            this.rbRunOnce.TabIndex = WmPaint;
            this.rbRunOnce.Text = "Run Once";
            this.rbRunOnce.UseVisualStyleBackColor = true;
            this.rbRunOnce.CheckedChanged += new System.EventHandler(this.rbRunOnce_CheckedChanged);
            // 
            // rbRunEveryHours
            // 
            this.rbRunEveryHours.AutoSize = true;
            this.rbRunEveryHours.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbRunEveryHours.Font = new System.Drawing.Font("Arial", 10F);
            this.rbRunEveryHours.Location = new System.Drawing.Point(22, 30);
            this.rbRunEveryHours.Name = "rbRunEveryHours";
            this.rbRunEveryHours.Size = new System.Drawing.Size(163, 20);
            this.rbRunEveryHours.TabIndex = 1;
            this.rbRunEveryHours.Text = "Run Every Few Hours";
            this.rbRunEveryHours.UseVisualStyleBackColor = true;
            this.rbRunEveryHours.CheckedChanged += new System.EventHandler(this.rbRunEveryHours_CheckedChanged);
            // 
            // rbRunMonthly
            // 
            this.rbRunMonthly.AutoSize = true;
            this.rbRunMonthly.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbRunMonthly.Font = new System.Drawing.Font("Arial", 10F);
            this.rbRunMonthly.Location = new System.Drawing.Point(22, 341);
            this.rbRunMonthly.Name = "rbRunMonthly";
            this.rbRunMonthly.Size = new System.Drawing.Size(105, 20);
            this.rbRunMonthly.TabIndex = 13;
            this.rbRunMonthly.Text = "Run Monthly";
            this.rbRunMonthly.UseVisualStyleBackColor = true;
            this.rbRunMonthly.CheckedChanged += new System.EventHandler(this.rbRunMonthly_CheckedChanged);
            // 
            // pnlSQLScheduleFooter
            // 
            this.pnlSQLScheduleFooter.BackColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.pnlSQLScheduleFooter.Controls.Add(this.btnSQLScheduleFinish);
            this.pnlSQLScheduleFooter.Controls.Add(this.btnSQLScheduleBack);
            this.pnlSQLScheduleFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlSQLScheduleFooter.Location = new System.Drawing.Point(0, 597);
            this.pnlSQLScheduleFooter.Name = "pnlSQLScheduleFooter";
            this.pnlSQLScheduleFooter.Size = new System.Drawing.Size(850, 53);
            this.pnlSQLScheduleFooter.TabIndex = 29;
            // 
            // btnSQLScheduleFinish
            // 
            this.btnSQLScheduleFinish.BackColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnSQLScheduleFinish.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSQLScheduleFinish.FlatAppearance.BorderSize = 0;
            this.btnSQLScheduleFinish.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSQLScheduleFinish.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSQLScheduleFinish.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSQLScheduleFinish.ForeColor = System.Drawing.SystemColors.Control;
            this.btnSQLScheduleFinish.Location = new System.Drawing.Point(740, 0);
            this.btnSQLScheduleFinish.Name = "btnSQLScheduleFinish";
            this.btnSQLScheduleFinish.Size = new System.Drawing.Size(110, 53);
            this.btnSQLScheduleFinish.TabIndex = 5;
            this.btnSQLScheduleFinish.Text = "Finish";
            this.btnSQLScheduleFinish.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnSQLScheduleFinish.UseVisualStyleBackColor = false;
            this.btnSQLScheduleFinish.Click += new System.EventHandler(this.btnSQLScheduleFinish_Click);
            // 
            // btnSQLScheduleBack
            // 
            this.btnSQLScheduleBack.BackColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnSQLScheduleBack.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnSQLScheduleBack.FlatAppearance.BorderSize = 0;
            this.btnSQLScheduleBack.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSQLScheduleBack.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSQLScheduleBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSQLScheduleBack.ForeColor = System.Drawing.SystemColors.Control;
            this.btnSQLScheduleBack.Location = new System.Drawing.Point(0, 0);
            this.btnSQLScheduleBack.Name = "btnSQLScheduleBack";
            this.btnSQLScheduleBack.Size = new System.Drawing.Size(110, 53);
            this.btnSQLScheduleBack.TabIndex = 4;
            this.btnSQLScheduleBack.Text = "Back";
            this.btnSQLScheduleBack.UseVisualStyleBackColor = false;
            this.btnSQLScheduleBack.Click += new System.EventHandler(this.btnSQLScheduleBack_Click);
            // 
            // gbTransDB
            // 
            this.gbTransDB.Controls.Add(this.pnlTransEveryHours);
            this.gbTransDB.Controls.Add(this.pnlTransWeekly);
            this.gbTransDB.Controls.Add(this.cbTrans);
            this.gbTransDB.Controls.Add(this.rbRunWeeklyTrans);
            this.gbTransDB.Controls.Add(this.pnlTransDaily);
            this.gbTransDB.Controls.Add(this.rbRunDailyTrans);
            this.gbTransDB.Controls.Add(this.rbRunEveryHoursTrans);
            this.gbTransDB.Font = new System.Drawing.Font("Arial", 7F);
            this.gbTransDB.Location = new System.Drawing.Point(429, 87);
            this.gbTransDB.Name = "gbTransDB";
            this.gbTransDB.Size = new System.Drawing.Size(406, 317);
            this.gbTransDB.TabIndex = 34;
            this.gbTransDB.TabStop = false;
            // 
            // pnlTransEveryHours
            // 
            this.pnlTransEveryHours.Controls.Add(this.cbTueTran);
            this.pnlTransEveryHours.Controls.Add(this.cbWedTran);
            this.pnlTransEveryHours.Controls.Add(this.cbSunTran);
            this.pnlTransEveryHours.Controls.Add(this.cbThurTran);
            this.pnlTransEveryHours.Controls.Add(this.cbSatTran);
            this.pnlTransEveryHours.Controls.Add(this.cbMonTran);
            this.pnlTransEveryHours.Controls.Add(this.cbFriTran);
            this.pnlTransEveryHours.Controls.Add(this.lblFollowingDaysEveryTrans);
            this.pnlTransEveryHours.Controls.Add(this.lblRunEveryTransMins);
        }

        #endregion
    }
}
