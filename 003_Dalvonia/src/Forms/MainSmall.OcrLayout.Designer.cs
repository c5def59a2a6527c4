using System;
using System.Windows.Forms;

namespace Dalvonia.Forms
{
    public partial class MainSmall : Form
    {
        #region OCR page buttons
        private System.Windows.Forms.Button btnAddFileOCR;
        private System.Windows.Forms.Button btnAddFolderOCR;
        #endregion

        /// <summary>
        /// Lays out the OCR page (shell tree, the list of paths with their language, add and remove,
        /// the used-space bars, Back and Next) and the create-account page (name, email, password
        /// twice, licence checkbox and link, the create button with its loader, restore and later).
        /// </summary>
        private void InitializeComponentPart7()
        {
            this.btnAddFileOCR = new System.Windows.Forms.Button();
            this.btnAddFolderOCR = new System.Windows.Forms.Button();
            this.pnlOCRAccentBar.SuspendLayout();
            this.pnlOCRSeparator.SuspendLayout();
            this.pnlUsedSizebyOthersOCR.SuspendLayout();
            this.pnlUsedByYouOCR.SuspendLayout();
            this.pnlSelectionSizeOCR.SuspendLayout();
            this.pnlUsedSizebyOthersColdOCR.SuspendLayout();
            this.pnlUsedByYouColdOCR.SuspendLayout();
            this.pnlSelectionSizeColdOCR.SuspendLayout();
            // 
            // pnlOCR
            // 
            this.pnlOCR.BackColor = System.Drawing.Color.White;
            this.pnlOCR.MaximumSize = new System.Drawing.Size(850, 650);
            this.pnlOCR.MinimumSize = new System.Drawing.Size(850, 650);
            this.pnlOCR.Controls.Add(this.pnlOCRFooter);
            this.pnlOCR.Controls.Add(this.pnlDStorageContainerMainOCR);
            this.pnlOCR.Controls.Add(this.pnlOCRSeparator);
            this.pnlOCR.Controls.Add(this.pnlOCRControls);
            this.pnlOCR.Controls.Add(this.lnkOCRBalance);
            this.pnlOCR.Controls.Add(this.lblOCRInfo);
            this.pnlOCR.Controls.Add(this.lblOCRTitle);
            this.pnlOCR.Controls.Add(this.pnlOCRAccentBar);
            this.pnlOCR.Controls.Add(this.pnlOCRHeader);
            this.pnlOCR.Location = new System.Drawing.Point(0, 0);
            this.pnlOCR.Name = "pnlOCR";
            this.pnlOCR.Size = new System.Drawing.Size(850, 650);
            this.pnlOCR.TabIndex = 400;
            this.pnlOCR.Visible = false;
            // 
            // pnlOCRHeader
            // 
            this.pnlOCRHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.pnlOCRHeader.Controls.Add(this.lnkFiltersOCR);
            this.pnlOCRHeader.Controls.Add(this.lnkAutoExclueOCR);
            this.pnlOCRHeader.Controls.Add(this.lblOCRHeader);
            this.pnlOCRHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlOCRHeader.Name = "pnlOCRHeader";
            this.pnlOCRHeader.Size = new System.Drawing.Size(850, 86);
            this.pnlOCRHeader.TabIndex = 401;
            // 
            // lblOCRHeader
            // 
            this.lblOCRHeader.AutoSize = true;
            this.lblOCRHeader.Font = new System.Drawing.Font("Arial", 16F);
            this.lblOCRHeader.ForeColor = System.Drawing.Color.White;
            this.lblOCRHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblOCRHeader.Location = new System.Drawing.Point(23, 29);
            this.lblOCRHeader.Name = "lblOCRHeader";
            this.lblOCRHeader.TabIndex = 402;
            this.lblOCRHeader.Text = "OCR";
            // 
            // lnkAutoExclueOCR
            // 
            this.lnkAutoExclueOCR.AutoSize = true;
            this.lnkAutoExclueOCR.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lnkAutoExclueOCR.Font = new System.Drawing.Font("Arial", 10F);
            this.lnkAutoExclueOCR.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkAutoExclueOCR.LinkColor = System.Drawing.Color.White;
            this.lnkAutoExclueOCR.Location = new System.Drawing.Point(560, 34);
            this.lnkAutoExclueOCR.Name = "lnkAutoExclueOCR";
            this.lnkAutoExclueOCR.TabIndex = 403;
            this.lnkAutoExclueOCR.Text = "Auto exclude";
            // 
            // lnkFiltersOCR
            // 
            this.lnkFiltersOCR.AutoSize = true;
            this.lnkFiltersOCR.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lnkFiltersOCR.Font = new System.Drawing.Font("Arial", 10F);
            this.lnkFiltersOCR.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkFiltersOCR.LinkColor = System.Drawing.Color.White;
            this.lnkFiltersOCR.Location = new System.Drawing.Point(700, 34);
            this.lnkFiltersOCR.Name = "lnkFiltersOCR";
            this.lnkFiltersOCR.TabIndex = 404;
            this.lnkFiltersOCR.Text = "Filters";
            // 
            // pnlOCRAccentBar
            // 
            this.pnlOCRAccentBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.pnlOCRAccentBar.Location = new System.Drawing.Point(0, 86);
            this.pnlOCRAccentBar.Name = "pnlOCRAccentBar";
            this.pnlOCRAccentBar.Size = new System.Drawing.Size(850, 4);
            this.pnlOCRAccentBar.TabIndex = 405;
            // 
            // lblOCRTitle
            // 
            this.lblOCRTitle.AutoSize = true;
            this.lblOCRTitle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.lblOCRTitle.Location = new System.Drawing.Point(30, 100);
            this.lblOCRTitle.Name = "lblOCRTitle";
            this.lblOCRTitle.TabIndex = 406;
            this.lblOCRTitle.Text = "Choose the files and folders to make searchable";
            // 
            // lblOCRInfo
            // 
            this.lblOCRInfo.AutoSize = true;
            this.lblOCRInfo.Font = new System.Drawing.Font("Arial", 9F);
            this.lblOCRInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblOCRInfo.Location = new System.Drawing.Point(30, 126);
            this.lblOCRInfo.Name = "lblOCRInfo";
            this.lblOCRInfo.TabIndex = 407;
            this.lblOCRInfo.Text = "";
            // 
            // lnkOCRBalance
            // 
            this.lnkOCRBalance.AutoSize = true;
            this.lnkOCRBalance.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lnkOCRBalance.Font = new System.Drawing.Font("Arial", 10F);
            this.lnkOCRBalance.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkOCRBalance.Location = new System.Drawing.Point(600, 126);
            this.lnkOCRBalance.Name = "lnkOCRBalance";
            this.lnkOCRBalance.TabIndex = 408;
            this.lnkOCRBalance.Text = "OCR balance";
            this.lnkOCRBalance.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkOCRBalance_LinkClicked);
            // 
            // pnlOCRControls
            // 
            this.pnlOCRControls.Controls.Add(this.dgOCR);
            this.pnlOCRControls.Controls.Add(this.btnAddFolderOCR);
            this.pnlOCRControls.Controls.Add(this.btnAddFileOCR);
            this.pnlOCRControls.Controls.Add(this.lblOCRNoItems);
            this.pnlOCRControls.Controls.Add(this.btnRemoveOCR);
            this.pnlOCRControls.Controls.Add(this.btnAddTreeItemOCR);
            this.pnlOCRControls.Controls.Add(this.ocrBrowserTree);
            this.pnlOCRControls.Location = new System.Drawing.Point(30, 150);
            this.pnlOCRControls.Name = "pnlOCRControls";
            this.pnlOCRControls.Size = new System.Drawing.Size(790, 320);
            this.pnlOCRControls.TabIndex = 409;
            // 
            // ocrBrowserTree
            // 
            this.ocrBrowserTree.AllowDrop = true;
            this.ocrBrowserTree.Location = new System.Drawing.Point(0, 0);
            this.ocrBrowserTree.Name = "ocrBrowserTree";
            this.ocrBrowserTree.Size = new System.Drawing.Size(320, 320);
            this.ocrBrowserTree.TabIndex = 410;
            this.ocrBrowserTree.DragDrop += new System.Windows.Forms.DragEventHandler(this.ocrBrowserTree_DragDrop);
            // 
            // btnAddTreeItemOCR
            // 
            this.btnAddTreeItemOCR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(176)))), ((int)(((byte)(108)))));
            this.btnAddTreeItemOCR.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAddTreeItemOCR.FlatAppearance.BorderSize = 0;
            this.btnAddTreeItemOCR.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddTreeItemOCR.Font = new System.Drawing.Font("Arial", 12F);
            this.btnAddTreeItemOCR.ForeColor = System.Drawing.Color.White;
            this.btnAddTreeItemOCR.Location = new System.Drawing.Point(330, 120);
            this.btnAddTreeItemOCR.Name = "btnAddTreeItemOCR";
            this.btnAddTreeItemOCR.Size = new System.Drawing.Size(40, 32);
            this.btnAddTreeItemOCR.TabIndex = 411;
            this.btnAddTreeItemOCR.Text = ">";
            this.btnAddTreeItemOCR.UseVisualStyleBackColor = false;
            this.btnAddTreeItemOCR.Click += new System.EventHandler(this.btnAddTreeItemOCR_Click);
            // 
            // btnRemoveOCR
            // 
            this.btnRemoveOCR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(176)))), ((int)(((byte)(108)))));
            this.btnRemoveOCR.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRemoveOCR.FlatAppearance.BorderSize = 0;
            this.btnRemoveOCR.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRemoveOCR.Font = new System.Drawing.Font("Arial", 12F);
            this.btnRemoveOCR.ForeColor = System.Drawing.Color.White;
            this.btnRemoveOCR.Location = new System.Drawing.Point(330, 164);
            this.btnRemoveOCR.Name = "btnRemoveOCR";
            this.btnRemoveOCR.Size = new System.Drawing.Size(40, 32);
            this.btnRemoveOCR.TabIndex = 412;
            this.btnRemoveOCR.Text = "<";
            this.btnRemoveOCR.UseVisualStyleBackColor = false;
            this.btnRemoveOCR.Click += new System.EventHandler(this.btnRemoveOCR_Click);
            // 
            // lblOCRNoItems
            // 
            this.lblOCRNoItems.AutoSize = true;
            this.lblOCRNoItems.Font = new System.Drawing.Font("Arial", 10F);
            this.lblOCRNoItems.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblOCRNoItems.Location = new System.Drawing.Point(420, 150);
            this.lblOCRNoItems.Name = "lblOCRNoItems";
            this.lblOCRNoItems.TabIndex = 413;
            this.lblOCRNoItems.Text = "Drag files and folders here";
            // 
            // btnAddFileOCR
            // 
            this.btnAddFileOCR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(176)))), ((int)(((byte)(108)))));
            this.btnAddFileOCR.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAddFileOCR.FlatAppearance.BorderSize = 0;
            this.btnAddFileOCR.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddFileOCR.Font = new System.Drawing.Font("Arial", 12F);
            this.btnAddFileOCR.ForeColor = System.Drawing.Color.White;
            this.btnAddFileOCR.Location = new System.Drawing.Point(380, 288);
            this.btnAddFileOCR.Name = "btnAddFileOCR";
            this.btnAddFileOCR.Size = new System.Drawing.Size(120, 30);
            this.btnAddFileOCR.TabIndex = 414;
            this.btnAddFileOCR.Text = "Add file";
            this.btnAddFileOCR.UseVisualStyleBackColor = false;
            this.btnAddFileOCR.Click += new System.EventHandler(this.btnAddFileOCR_Click);
            // 
            // btnAddFolderOCR
            // 
            this.btnAddFolderOCR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(176)))), ((int)(((byte)(108)))));
            this.btnAddFolderOCR.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAddFolderOCR.FlatAppearance.BorderSize = 0;
            this.btnAddFolderOCR.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddFolderOCR.Font = new System.Drawing.Font("Arial", 12F);
            this.btnAddFolderOCR.ForeColor = System.Drawing.Color.White;
            this.btnAddFolderOCR.Location = new System.Drawing.Point(510, 288);
            this.btnAddFolderOCR.Name = "btnAddFolderOCR";
            this.btnAddFolderOCR.Size = new System.Drawing.Size(120, 30);
            this.btnAddFolderOCR.TabIndex = 415;
            this.btnAddFolderOCR.Text = "Add folder";
            this.btnAddFolderOCR.UseVisualStyleBackColor = false;
            this.btnAddFolderOCR.Click += new System.EventHandler(this.btnAddFolderOCR_Click);
            // 
            // dgOCR
            // 
            this.dgOCR.AllowDrop = true;
            this.dgOCR.AllowUserToAddRows = false;
            this.dgOCR.AllowUserToResizeRows = false;
            this.dgOCR.BackgroundColor = System.Drawing.Color.White;
            this.dgOCR.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgOCR.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgOCR.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.OCRColPath, this.Language });
            this.dgOCR.RowHeadersVisible = false;
            this.dgOCR.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgOCR.Location = new System.Drawing.Point(380, 0);
            this.dgOCR.Name = "dgOCR";
            this.dgOCR.Size = new System.Drawing.Size(410, 280);
            this.dgOCR.TabIndex = 416;
            this.dgOCR.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgOCR_CellContentClick);
            this.dgOCR.DragDrop += new System.Windows.Forms.DragEventHandler(this.dgOCR_DragDrop);
            this.dgOCR.DragEnter += new System.Windows.Forms.DragEventHandler(this.dgOCR_DragEnter);
            // 
            // pnlOCRSeparator
            // 
            this.pnlOCRSeparator.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.pnlOCRSeparator.Location = new System.Drawing.Point(30, 478);
            this.pnlOCRSeparator.Name = "pnlOCRSeparator";
            this.pnlOCRSeparator.Size = new System.Drawing.Size(790, 1);
            this.pnlOCRSeparator.TabIndex = 417;
            // 
            // pnlDStorageContainerMainOCR
            // 
            this.pnlDStorageContainerMainOCR.AutoSize = true;
            this.pnlDStorageContainerMainOCR.Controls.Add(this.lnkLearnMoreConflictedOCR);
            this.pnlDStorageContainerMainOCR.Controls.Add(this.lblConflectedItemsOCR);
            this.pnlDStorageContainerMainOCR.Controls.Add(this.lblSizeTotalColdOCR);
            this.pnlDStorageContainerMainOCR.Controls.Add(this.pnlSpaceColdOCR);
            this.pnlDStorageContainerMainOCR.Controls.Add(this.ImgSpaceIconColdOCR);
            this.pnlDStorageContainerMainOCR.Controls.Add(this.btnBuyMoreSpaceOCR);
            this.pnlDStorageContainerMainOCR.Controls.Add(this.lblSizeTotalOCR);
            this.pnlDStorageContainerMainOCR.Controls.Add(this.pnlSpaceOCR);
            this.pnlDStorageContainerMainOCR.Controls.Add(this.ImgSpaceIconOCR);
            this.pnlDStorageContainerMainOCR.Location = new System.Drawing.Point(24, 492);
            this.pnlDStorageContainerMainOCR.Name = "pnlDStorageContainerMainOCR";
            this.pnlDStorageContainerMainOCR.Size = new System.Drawing.Size(800, 73);
            this.pnlDStorageContainerMainOCR.TabIndex = 418;
            // 
            // ImgSpaceIconOCR
            // 
            this.ImgSpaceIconOCR.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ImgSpaceIconOCR.Location = new System.Drawing.Point(0, 0);
            this.ImgSpaceIconOCR.Name = "ImgSpaceIconOCR";
            this.ImgSpaceIconOCR.Size = new System.Drawing.Size(28, 25);
            this.ImgSpaceIconOCR.TabIndex = 419;
            this.ImgSpaceIconOCR.TabStop = false;
            // 
            // pnlSpaceOCR
            // 
            this.pnlSpaceOCR.AutoSize = true;
            this.pnlSpaceOCR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.pnlSpaceOCR.MaximumSize = new System.Drawing.Size(0, 27);
            this.pnlSpaceOCR.Controls.Add(this.pnlSelectionSizeOCR);
            this.pnlSpaceOCR.Controls.Add(this.pnlUsedByYouOCR);
            this.pnlSpaceOCR.Controls.Add(this.pnlUsedSizebyOthersOCR);
            this.pnlSpaceOCR.Location = new System.Drawing.Point(36, 0);
            this.pnlSpaceOCR.Name = "pnlSpaceOCR";
            this.pnlSpaceOCR.Size = new System.Drawing.Size(283, 27);
            this.pnlSpaceOCR.TabIndex = 420;
            // 
            // pnlUsedSizebyOthersOCR
            // 
            this.pnlUsedSizebyOthersOCR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(153)))), ((int)(((byte)(43)))));
            this.pnlUsedSizebyOthersOCR.Location = new System.Drawing.Point(0, 0);
            this.pnlUsedSizebyOthersOCR.Name = "pnlUsedSizebyOthersOCR";
            this.pnlUsedSizebyOthersOCR.Size = new System.Drawing.Size(104, 27);
            this.pnlUsedSizebyOthersOCR.TabIndex = 421;
            // 
            // pnlUsedByYouOCR
            // 
            this.pnlUsedByYouOCR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.pnlUsedByYouOCR.Location = new System.Drawing.Point(104, 0);
            this.pnlUsedByYouOCR.Name = "pnlUsedByYouOCR";
            this.pnlUsedByYouOCR.Size = new System.Drawing.Size(88, 27);
            this.pnlUsedByYouOCR.TabIndex = 422;
            // 
            // pnlSelectionSizeOCR
            // 
            this.pnlSelectionSizeOCR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(145)))), ((int)(((byte)(215)))));
            this.pnlSelectionSizeOCR.Location = new System.Drawing.Point(192, 0);
            this.pnlSelectionSizeOCR.Name = "pnlSelectionSizeOCR";
            this.pnlSelectionSizeOCR.Size = new System.Drawing.Size(88, 27);
            this.pnlSelectionSizeOCR.TabIndex = 423;
            // 
            // lblSizeTotalOCR
            // 
            this.lblSizeTotalOCR.AutoSize = true;
            this.lblSizeTotalOCR.Font = new System.Drawing.Font("Arial", 8F);
            this.lblSizeTotalOCR.Location = new System.Drawing.Point(36, 31);
            this.lblSizeTotalOCR.Name = "lblSizeTotalOCR";
            this.lblSizeTotalOCR.TabIndex = 424;
            this.lblSizeTotalOCR.Text = "";
            // 
            // btnBuyMoreSpaceOCR
            // 
            this.btnBuyMoreSpaceOCR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBuyMoreSpaceOCR.AutoSize = true;
            this.btnBuyMoreSpaceOCR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(58)))), ((int)(((byte)(60)))));
            this.btnBuyMoreSpaceOCR.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBuyMoreSpaceOCR.FlatAppearance.BorderSize = 0;
            this.btnBuyMoreSpaceOCR.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBuyMoreSpaceOCR.Font = new System.Drawing.Font("Arial", 12F);
            this.btnBuyMoreSpaceOCR.ForeColor = System.Drawing.Color.White;
            this.btnBuyMoreSpaceOCR.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnBuyMoreSpaceOCR.Location = new System.Drawing.Point(540, 0);
            this.btnBuyMoreSpaceOCR.Name = "btnBuyMoreSpaceOCR";
            this.btnBuyMoreSpaceOCR.Size = new System.Drawing.Size(200, 33);
            this.btnBuyMoreSpaceOCR.TabIndex = 425;
            this.btnBuyMoreSpaceOCR.Text = "Buy More Space";
            this.btnBuyMoreSpaceOCR.UseVisualStyleBackColor = false;
            this.btnBuyMoreSpaceOCR.Click += new System.EventHandler(this.btnBuyMoreSpaceOCR_Click);
            // 
            // ImgSpaceIconColdOCR
            // 
            this.ImgSpaceIconColdOCR.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ImgSpaceIconColdOCR.Location = new System.Drawing.Point(0, 40);
            this.ImgSpaceIconColdOCR.Name = "ImgSpaceIconColdOCR";
            this.ImgSpaceIconColdOCR.Size = new System.Drawing.Size(28, 27);
            this.ImgSpaceIconColdOCR.TabIndex = 426;
            this.ImgSpaceIconColdOCR.TabStop = false;
            // 
            // pnlSpaceColdOCR
            // 
            this.pnlSpaceColdOCR.AutoSize = true;
            this.pnlSpaceColdOCR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.pnlSpaceColdOCR.MaximumSize = new System.Drawing.Size(0, 27);
            this.pnlSpaceColdOCR.Controls.Add(this.pnlSelectionSizeColdOCR);
            this.pnlSpaceColdOCR.Controls.Add(this.pnlUsedByYouColdOCR);
            this.pnlSpaceColdOCR.Controls.Add(this.pnlUsedSizebyOthersColdOCR);
            this.pnlSpaceColdOCR.Location = new System.Drawing.Point(36, 40);
            this.pnlSpaceColdOCR.Name = "pnlSpaceColdOCR";
            this.pnlSpaceColdOCR.Size = new System.Drawing.Size(283, 27);
            this.pnlSpaceColdOCR.TabIndex = 427;
            // 
            // pnlUsedSizebyOthersColdOCR
            // 
            this.pnlUsedSizebyOthersColdOCR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(153)))), ((int)(((byte)(43)))));
            this.pnlUsedSizebyOthersColdOCR.Location = new System.Drawing.Point(0, 0);
            this.pnlUsedSizebyOthersColdOCR.Name = "pnlUsedSizebyOthersColdOCR";
            this.pnlUsedSizebyOthersColdOCR.Size = new System.Drawing.Size(104, 27);
            this.pnlUsedSizebyOthersColdOCR.TabIndex = 428;
            // 
            // pnlUsedByYouColdOCR
            // 
            this.pnlUsedByYouColdOCR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.pnlUsedByYouColdOCR.Location = new System.Drawing.Point(104, 0);
            this.pnlUsedByYouColdOCR.Name = "pnlUsedByYouColdOCR";
            this.pnlUsedByYouColdOCR.Size = new System.Drawing.Size(88, 27);
            this.pnlUsedByYouColdOCR.TabIndex = 429;
            // 
            // pnlSelectionSizeColdOCR
            // 
            this.pnlSelectionSizeColdOCR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(145)))), ((int)(((byte)(215)))));
            this.pnlSelectionSizeColdOCR.Location = new System.Drawing.Point(192, 0);
            this.pnlSelectionSizeColdOCR.Name = "pnlSelectionSizeColdOCR";
            this.pnlSelectionSizeColdOCR.Size = new System.Drawing.Size(88, 27);
            this.pnlSelectionSizeColdOCR.TabIndex = 430;
            // 
            // lblSizeTotalColdOCR
            // 
            this.lblSizeTotalColdOCR.AutoSize = true;
            this.lblSizeTotalColdOCR.Font = new System.Drawing.Font("Arial", 8F);
            this.lblSizeTotalColdOCR.Location = new System.Drawing.Point(156, 33);
            this.lblSizeTotalColdOCR.Name = "lblSizeTotalColdOCR";
            this.lblSizeTotalColdOCR.TabIndex = 431;
            this.lblSizeTotalColdOCR.Text = "";
            // 
            // lblConflectedItemsOCR
            // 
            this.lblConflectedItemsOCR.AutoSize = true;
            this.lblConflectedItemsOCR.Font = new System.Drawing.Font("Arial", 9F);
            this.lblConflectedItemsOCR.BackColor = System.Drawing.Color.Transparent;
            this.lblConflectedItemsOCR.MaximumSize = new System.Drawing.Size(728, 60);
            this.lblConflectedItemsOCR.Location = new System.Drawing.Point(541, 30);
            this.lblConflectedItemsOCR.Name = "lblConflectedItemsOCR";
            this.lblConflectedItemsOCR.TabIndex = 432;
            this.lblConflectedItemsOCR.Text = "";
            this.lblConflectedItemsOCR.Visible = false;
            // 
            // lnkLearnMoreConflictedOCR
            // 
            this.lnkLearnMoreConflictedOCR.AutoSize = true;
            this.lnkLearnMoreConflictedOCR.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lnkLearnMoreConflictedOCR.Font = new System.Drawing.Font("Arial", 10F);
            this.lnkLearnMoreConflictedOCR.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkLearnMoreConflictedOCR.Location = new System.Drawing.Point(647, 28);
            this.lnkLearnMoreConflictedOCR.Name = "lnkLearnMoreConflictedOCR";
            this.lnkLearnMoreConflictedOCR.TabIndex = 433;
            this.lnkLearnMoreConflictedOCR.Text = "learn More";
            this.lnkLearnMoreConflictedOCR.Visible = false;
            this.lnkLearnMoreConflictedOCR.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLearnMoreConflictedOCR_LinkClicked);
            // 
            // pnlOCRFooter
            // 
            this.pnlOCRFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.pnlOCRFooter.Controls.Add(this.btnOCRNext);
            this.pnlOCRFooter.Controls.Add(this.btnOCRBack);
            this.pnlOCRFooter.Location = new System.Drawing.Point(0, 600);
            this.pnlOCRFooter.Name = "pnlOCRFooter";
            this.pnlOCRFooter.Size = new System.Drawing.Size(850, 50);
            this.pnlOCRFooter.TabIndex = 434;
            // 
            // btnOCRBack
            // 
            this.btnOCRBack.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.btnOCRBack.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOCRBack.FlatAppearance.BorderSize = 0;
            this.btnOCRBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOCRBack.Font = new System.Drawing.Font("Arial", 12F);
            this.btnOCRBack.ForeColor = System.Drawing.Color.White;
            this.btnOCRBack.Location = new System.Drawing.Point(20, 8);
            this.btnOCRBack.Name = "btnOCRBack";
            this.btnOCRBack.Size = new System.Drawing.Size(120, 34);
            this.btnOCRBack.TabIndex = 435;
            this.btnOCRBack.Text = "Back";
            this.btnOCRBack.UseVisualStyleBackColor = false;
            this.btnOCRBack.Click += new System.EventHandler(this.btnOCRBack_Click);
            // 
            // btnOCRNext
            // 
            this.btnOCRNext.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(176)))), ((int)(((byte)(108)))));
            this.btnOCRNext.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOCRNext.FlatAppearance.BorderSize = 0;
            this.btnOCRNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOCRNext.Font = new System.Drawing.Font("Arial", 12F);
            this.btnOCRNext.ForeColor = System.Drawing.Color.White;
            this.btnOCRNext.Location = new System.Drawing.Point(710, 8);
            this.btnOCRNext.Name = "btnOCRNext";
            this.btnOCRNext.Size = new System.Drawing.Size(120, 34);
            this.btnOCRNext.TabIndex = 436;
            this.btnOCRNext.Text = "Next";
            this.btnOCRNext.UseVisualStyleBackColor = false;
            this.btnOCRNext.Click += new System.EventHandler(this.btnOCRNext_Click);
            // 
            // pnlCreateAccount
            // 
            this.pnlCreateAccount.BackColor = System.Drawing.Color.White;
            this.pnlCreateAccount.MaximumSize = new System.Drawing.Size(850, 650);
            this.pnlCreateAccount.MinimumSize = new System.Drawing.Size(850, 650);
            this.pnlCreateAccount.Controls.Add(this.pnlSignupFooter);
            this.pnlCreateAccount.Controls.Add(this.btnCreateAccount);
            this.pnlCreateAccount.Controls.Add(this.lnkLicense);
            this.pnlCreateAccount.Controls.Add(this.ckbAcceptLicense);
            this.pnlCreateAccount.Controls.Add(this.txtSignupConfirmPassword);
            this.pnlCreateAccount.Controls.Add(this.lblSignupConfirmPassword);
            this.pnlCreateAccount.Controls.Add(this.txtSignupPassword);
            this.pnlCreateAccount.Controls.Add(this.lblSignUpPassword);
            this.pnlCreateAccount.Controls.Add(this.txtSignupEmail);
            this.pnlCreateAccount.Controls.Add(this.lblSignupEmail);
            this.pnlCreateAccount.Controls.Add(this.txtSignupFullName);
            this.pnlCreateAccount.Controls.Add(this.lblSignupFullName);
            this.pnlCreateAccount.Controls.Add(this.ImgSignupTitle);
            this.pnlCreateAccount.Controls.Add(this.pnlSignupHeader);
            this.pnlCreateAccount.Location = new System.Drawing.Point(0, 0);
            this.pnlCreateAccount.Name = "pnlCreateAccount";
            this.pnlCreateAccount.Size = new System.Drawing.Size(850, 650);
            this.pnlCreateAccount.TabIndex = 437;
            this.pnlCreateAccount.Visible = false;
            // 
            // pnlSignupHeader
            // 
            this.pnlSignupHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.pnlSignupHeader.Controls.Add(this.btnGotoSignInPage);
            this.pnlSignupHeader.Controls.Add(this.lblSignupTitle);
            this.pnlSignupHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlSignupHeader.Name = "pnlSignupHeader";
            this.pnlSignupHeader.Size = new System.Drawing.Size(850, 86);
            this.pnlSignupHeader.TabIndex = 438;
            // 
            // lblSignupTitle
            // 
            this.lblSignupTitle.AutoSize = true;
            this.lblSignupTitle.Font = new System.Drawing.Font("Arial", 16F);
            this.lblSignupTitle.ForeColor = System.Drawing.Color.White;
            this.lblSignupTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSignupTitle.Location = new System.Drawing.Point(23, 29);
            this.lblSignupTitle.Name = "lblSignupTitle";
            this.lblSignupTitle.TabIndex = 439;
            this.lblSignupTitle.Text = "Create an account";
            // 
            // btnGotoSignInPage
            // 
            this.btnGotoSignInPage.AutoSize = true;
            this.btnGotoSignInPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(176)))), ((int)(((byte)(108)))));
            this.btnGotoSignInPage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnGotoSignInPage.FlatAppearance.BorderSize = 0;
            this.btnGotoSignInPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGotoSignInPage.Font = new System.Drawing.Font("Arial", 12F);
            this.btnGotoSignInPage.ForeColor = System.Drawing.Color.White;
            this.btnGotoSignInPage.Location = new System.Drawing.Point(484, 28);
            this.btnGotoSignInPage.Name = "btnGotoSignInPage";
            this.btnGotoSignInPage.Size = new System.Drawing.Size(334, 44);
            this.btnGotoSignInPage.TabIndex = 440;
            this.btnGotoSignInPage.Text = "Already have an account? Sign in";
            this.btnGotoSignInPage.UseVisualStyleBackColor = false;
            this.btnGotoSignInPage.Click += new System.EventHandler(this.btnGotoSignInPage_Click);
            // 
            // ImgSignupTitle
            // 
            this.ImgSignupTitle.BackColor = System.Drawing.Color.Transparent;
            this.ImgSignupTitle.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.ImgSignupTitle.Location = new System.Drawing.Point(375, 100);
            this.ImgSignupTitle.Name = "ImgSignupTitle";
            this.ImgSignupTitle.Size = new System.Drawing.Size(100, 80);
            this.ImgSignupTitle.TabIndex = 441;
            this.ImgSignupTitle.TabStop = false;
            // 
            // lblSignupFullName
            // 
            this.lblSignupFullName.AutoSize = true;
            this.lblSignupFullName.Font = new System.Drawing.Font("Arial", 10F);
            this.lblSignupFullName.Location = new System.Drawing.Point(250, 190);
            this.lblSignupFullName.Name = "lblSignupFullName";
            this.lblSignupFullName.TabIndex = 442;
            this.lblSignupFullName.Text = "Full name";
            // 
            // txtSignupFullName
            // 
            this.txtSignupFullName.Font = new System.Drawing.Font("Arial", 12F);
            this.txtSignupFullName.Location = new System.Drawing.Point(250, 210);
            this.txtSignupFullName.Name = "txtSignupFullName";
            this.txtSignupFullName.Size = new System.Drawing.Size(350, 26);
            this.txtSignupFullName.TabIndex = 443;
            this.txtSignupFullName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SignUpKeyDown);
            // 
            // lblSignupEmail
            // 
            this.lblSignupEmail.AutoSize = true;
            this.lblSignupEmail.Font = new System.Drawing.Font("Arial", 10F);
            this.lblSignupEmail.Location = new System.Drawing.Point(250, 245);
            this.lblSignupEmail.Name = "lblSignupEmail";
            this.lblSignupEmail.TabIndex = 444;
            this.lblSignupEmail.Text = "Email";
            // 
            // txtSignupEmail
            // 
            this.txtSignupEmail.Font = new System.Drawing.Font("Arial", 12F);
            this.txtSignupEmail.Location = new System.Drawing.Point(250, 265);
            this.txtSignupEmail.Name = "txtSignupEmail";
            this.txtSignupEmail.Size = new System.Drawing.Size(350, 26);
            this.txtSignupEmail.TabIndex = 445;
            this.txtSignupEmail.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SignUpKeyDown);
            // 
            // lblSignUpPassword
            // 
            this.lblSignUpPassword.AutoSize = true;
            this.lblSignUpPassword.Font = new System.Drawing.Font("Arial", 10F);
            this.lblSignUpPassword.Location = new System.Drawing.Point(250, 300);
            this.lblSignUpPassword.Name = "lblSignUpPassword";
            this.lblSignUpPassword.TabIndex = 446;
            this.lblSignUpPassword.Text = "Password";
            // 
            // txtSignupPassword
            // 
            this.txtSignupPassword.Font = new System.Drawing.Font("Arial", 12F);
            this.txtSignupPassword.UseSystemPasswordChar = true;
            this.txtSignupPassword.Location = new System.Drawing.Point(250, 320);
            this.txtSignupPassword.Name = "txtSignupPassword";
            this.txtSignupPassword.Size = new System.Drawing.Size(350, 26);
            this.txtSignupPassword.TabIndex = 447;
            this.txtSignupPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SignUpKeyDown);
            // 
            // lblSignupConfirmPassword
            // 
            this.lblSignupConfirmPassword.AutoSize = true;
            this.lblSignupConfirmPassword.Font = new System.Drawing.Font("Arial", 10F);
            this.lblSignupConfirmPassword.Location = new System.Drawing.Point(250, 355);
            this.lblSignupConfirmPassword.Name = "lblSignupConfirmPassword";
            this.lblSignupConfirmPassword.TabIndex = 448;
            this.lblSignupConfirmPassword.Text = "Confirm password";
            // 
            // txtSignupConfirmPassword
            // 
            this.txtSignupConfirmPassword.Font = new System.Drawing.Font("Arial", 12F);
            this.txtSignupConfirmPassword.UseSystemPasswordChar = true;
            this.txtSignupConfirmPassword.Location = new System.Drawing.Point(250, 375);
            this.txtSignupConfirmPassword.Name = "txtSignupConfirmPassword";
            this.txtSignupConfirmPassword.Size = new System.Drawing.Size(350, 26);
            this.txtSignupConfirmPassword.TabIndex = 449;
            this.txtSignupConfirmPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SignUpKeyDown);
            // 
            // ckbAcceptLicense
            // 
            this.ckbAcceptLicense.AutoSize = true;
            this.ckbAcceptLicense.Font = new System.Drawing.Font("Arial", 10F);
            this.ckbAcceptLicense.Location = new System.Drawing.Point(250, 415);
            this.ckbAcceptLicense.Name = "ckbAcceptLicense";
            this.ckbAcceptLicense.TabIndex = 450;
            this.ckbAcceptLicense.Text = "I accept the";
            this.ckbAcceptLicense.CheckedChanged += new System.EventHandler(this.ckbAcceptLicense_CheckedChanged);
            // 
            // lnkLicense
            // 
            this.lnkLicense.AutoSize = true;
            this.lnkLicense.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lnkLicense.Font = new System.Drawing.Font("Arial", 10F);
            this.lnkLicense.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkLicense.Location = new System.Drawing.Point(350, 416);
            this.lnkLicense.Name = "lnkLicense";
            this.lnkLicense.TabIndex = 451;
            this.lnkLicense.Text = "licence agreement";
            this.lnkLicense.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLicense_LinkClicked);
            // 
            // btnCreateAccount
            // 
            this.btnCreateAccount.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(176)))), ((int)(((byte)(108)))));
            this.btnCreateAccount.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCreateAccount.Controls.Add(this.ImgSignupLoader);
            this.btnCreateAccount.Controls.Add(this.lblBtnSignup);
            this.btnCreateAccount.Location = new System.Drawing.Point(250, 450);
            this.btnCreateAccount.Name = "btnCreateAccount";
            this.btnCreateAccount.Size = new System.Drawing.Size(350, 44);
            this.btnCreateAccount.TabIndex = 452;
            this.btnCreateAccount.Click += new System.EventHandler(this.btnCreateAccount_Click);
            this.btnCreateAccount.MouseEnter += new System.EventHandler(this.btnCreateAccount_MouseEnter);
            this.btnCreateAccount.MouseLeave += new System.EventHandler(this.btnCreateAccount_MouseLeave);
            // 
            // lblBtnSignup
            // 
            this.lblBtnSignup.Font = new System.Drawing.Font("Arial", 14F);
            this.lblBtnSignup.ForeColor = System.Drawing.Color.White;
            this.lblBtnSignup.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblBtnSignup.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblBtnSignup.Location = new System.Drawing.Point(0, 0);
            this.lblBtnSignup.Name = "lblBtnSignup";
            this.lblBtnSignup.Size = new System.Drawing.Size(350, 44);
            this.lblBtnSignup.TabIndex = 453;
            this.lblBtnSignup.Text = "Create account";
            this.lblBtnSignup.Click += new System.EventHandler(this.btnCreateAccount_Click);
            this.lblBtnSignup.MouseEnter += new System.EventHandler(this.btnCreateAccount_MouseEnter);
            this.lblBtnSignup.MouseLeave += new System.EventHandler(this.btnCreateAccount_MouseLeave);
            // 
            // ImgSignupLoader
            // 
            this.ImgSignupLoader.BackColor = System.Drawing.Color.Transparent;
            this.ImgSignupLoader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.ImgSignupLoader.Location = new System.Drawing.Point(310, 10);
            this.ImgSignupLoader.Name = "ImgSignupLoader";
            this.ImgSignupLoader.Size = new System.Drawing.Size(24, 24);
            this.ImgSignupLoader.TabIndex = 454;
            this.ImgSignupLoader.TabStop = false;
            this.ImgSignupLoader.Visible = false;
            // 
            // pnlSignupFooter
            // 
            this.pnlSignupFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.pnlSignupFooter.Controls.Add(this.btnSignupClose);
            this.pnlSignupFooter.Controls.Add(this.btnSignupRestore);
            this.pnlSignupFooter.Location = new System.Drawing.Point(0, 600);
            this.pnlSignupFooter.Name = "pnlSignupFooter";
            this.pnlSignupFooter.Size = new System.Drawing.Size(850, 50);
            this.pnlSignupFooter.TabIndex = 455;
            // 
            // btnSignupRestore
            // 
            this.btnSignupRestore.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.btnSignupRestore.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSignupRestore.FlatAppearance.BorderSize = 0;
            this.btnSignupRestore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSignupRestore.Font = new System.Drawing.Font("Arial", 12F);
            this.btnSignupRestore.ForeColor = System.Drawing.Color.White;
            this.btnSignupRestore.Location = new System.Drawing.Point(20, 8);
            this.btnSignupRestore.Name = "btnSignupRestore";
            this.btnSignupRestore.Size = new System.Drawing.Size(120, 34);
            this.btnSignupRestore.TabIndex = 456;
            this.btnSignupRestore.Text = "Restore";
            this.btnSignupRestore.UseVisualStyleBackColor = false;
            this.btnSignupRestore.Click += new System.EventHandler(this.btnSignInRestore_Click);
            // 
            // btnSignupClose
            // 
            this.btnSignupClose.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.btnSignupClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSignupClose.FlatAppearance.BorderSize = 0;
            this.btnSignupClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSignupClose.Font = new System.Drawing.Font("Arial", 12F);
            this.btnSignupClose.ForeColor = System.Drawing.Color.White;
            this.btnSignupClose.Location = new System.Drawing.Point(710, 8);
            this.btnSignupClose.Name = "btnSignupClose";
            this.btnSignupClose.Size = new System.Drawing.Size(120, 34);
            this.btnSignupClose.TabIndex = 457;
            this.btnSignupClose.Text = "Later";
            this.btnSignupClose.UseVisualStyleBackColor = false;
            this.btnSignupClose.Click += new System.EventHandler(this.btnCencel_Click);
            // 
            // OCRColPath
            // 
            this.OCRColPath.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.OCRColPath.HeaderText = "Path";
            this.OCRColPath.Name = "OCRColPath";
            this.OCRColPath.ReadOnly = true;
            // 
            // Language
            // 
            this.Language.HeaderText = "Language";
            this.Language.Name = "Language";
            this.Language.Width = 150;
            this.Controls.Add(this.pnlOCR);
            this.Controls.Add(this.pnlAOSWelcomeScreen);
            this.pnlSelectionSizeColdOCR.ResumeLayout(false);
            this.pnlSelectionSizeColdOCR.PerformLayout();
            this.pnlUsedByYouColdOCR.ResumeLayout(false);
            this.pnlUsedByYouColdOCR.PerformLayout();
            this.pnlUsedSizebyOthersColdOCR.ResumeLayout(false);
            this.pnlUsedSizebyOthersColdOCR.PerformLayout();
            this.pnlSelectionSizeOCR.ResumeLayout(false);
            this.pnlSelectionSizeOCR.PerformLayout();
            this.pnlUsedByYouOCR.ResumeLayout(false);
            this.pnlUsedByYouOCR.PerformLayout();
            this.pnlUsedSizebyOthersOCR.ResumeLayout(false);
            this.pnlUsedSizebyOthersOCR.PerformLayout();
            this.pnlOCRSeparator.ResumeLayout(false);
            this.pnlOCRSeparator.PerformLayout();
            this.pnlOCRAccentBar.ResumeLayout(false);
            this.pnlOCRAccentBar.PerformLayout();
        }
    }
}
