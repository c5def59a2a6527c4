using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DalvoniaSharedLib
{
    /// <summary>
    /// Tells the user that items chosen for backup are already kept in cold storage, lists them,
    /// and asks whether to go back and change the selection (Yes) or save it as it is (No).
    /// </summary>
    public class ColdStorageConflicts : Form
    {
        private readonly Label lblMessage;
        private readonly ListBox lstConflicts;
        private readonly Button btnYes;
        private readonly Button btnNo;

        /// <param name="conflicts">The conflicting files and folders.</param>
        /// <param name="nConflictItemsCount">How many selected items are in cold storage in all.</param>
        public ColdStorageConflicts(List<string> conflicts, int nConflictItemsCount)
        {
            int nCount = nConflictItemsCount > 0 ? nConflictItemsCount : conflicts.Count;

            Text = "Cold storage";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(480, 300);

            lblMessage = new Label();
            lblMessage.Location = new Point(12, 12);
            lblMessage.Size = new Size(456, 48);
            lblMessage.Text = string.Format("{0} of the selected items are already in cold storage. Do you want to change the selection?", nCount);

            lstConflicts = new ListBox();
            lstConflicts.Location = new Point(12, 64);
            lstConflicts.Size = new Size(456, 184);
            lstConflicts.HorizontalScrollbar = true;
            lstConflicts.Items.AddRange(conflicts.ToArray());

            btnYes = new Button();
            btnYes.Text = "Yes";
            btnYes.DialogResult = DialogResult.Yes;
            btnYes.Location = new Point(300, 260);
            btnYes.Size = new Size(80, 28);

            btnNo = new Button();
            btnNo.Text = "No";
            btnNo.DialogResult = DialogResult.No;
            btnNo.Location = new Point(388, 260);
            btnNo.Size = new Size(80, 28);

            Controls.Add(lblMessage);
            Controls.Add(lstConflicts);
            Controls.Add(btnYes);
            Controls.Add(btnNo);
            AcceptButton = btnYes;
            CancelButton = btnNo;
        }
    }
}
