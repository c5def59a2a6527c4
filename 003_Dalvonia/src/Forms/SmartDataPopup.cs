using System;
using System.Drawing;
using System.Windows.Forms;
using Dalvonia.Theme;
using DalvoniaDataManager;
using DalvoniaSharedLib;

namespace Dalvonia.Forms
{
    /// <summary>
    /// Edits which files one smart category takes: its extensions ("*.doc;*.docx"). Save keeps
    /// them as the category's mask (SmartDataOverrides), an empty box gives the category back its
    /// built-in extensions; IsSaved tells the dashboard to size the selection again.
    /// </summary>
    public class SmartDataPopup : Form
    {
        private readonly DalvoniaData m_eData;
        private bool m_bSaved;

        internal Label lblTitle;
        internal TextBox txtExtensions;
        internal Button btnSave;
        internal Button btnCancel;

        public SmartDataPopup(DataSelectionType eType)
        {
            m_eData = ToDalvoniaData(eType);
            string fontFamily = GHelper.GetFont();
            Font font = new Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
            ShowInTaskbar = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(460, 130);
            Text = GHelper.GetResourceString("SMARTSELECTION", true);

            lblTitle = new Label { Text = GHelper.GetResourceString(m_eData.ToString().ToUpperInvariant(), true), Font = font, Location = new Point(20, 18), AutoSize = true };
            txtExtensions = new TextBox { Font = font, Location = new Point(20, 45), Width = 420 };
            btnSave = new Button { Text = GHelper.GetResourceString("SAVE", true), Location = new Point(360, 85), Size = new Size(80, 30) };
            btnCancel = new Button { Text = GHelper.GetResourceString("CANCEL", true), Location = new Point(20, 85), Size = new Size(80, 30) };
            btnSave.Click += new EventHandler(btnSave_Click);
            btnCancel.Click += new EventHandler(btnCancel_Click);
            Controls.AddRange(new Control[] { lblTitle, txtExtensions, btnSave, btnCancel });
            AcceptButton = btnSave;
            CancelButton = btnCancel;

            // The box starts with the category's own mask, or its built-in one.
            string sMask = SmartDataOverrides.GetMask(m_eData);
            if (sMask == null)
            {
                foreach (ZDataObj oData in new DalvoniaDataManager.DalvoniaDataManager().GetDataObject(m_eData))
                {
                    sMask = oData.Mask.stMask;
                    break;
                }
            }
            txtExtensions.Text = sMask ?? string.Empty;

            BackColor = ThemeLoader.GetColor(ColorIds.ApplicationMainBackground);
            ForeColor = ThemeLoader.GetColor(ColorIds.ControlText);
        }

        /// <summary>The user saved a change of the category.</summary>
        public bool IsSaved()
        {
            return m_bSaved;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SmartDataOverrides.SetMask(m_eData, txtExtensions.Text.Trim());
            m_bSaved = true;
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private static DalvoniaData ToDalvoniaData(DataSelectionType eType)
        {
            switch (eType)
            {
                case DataSelectionType.Office:
                case DataSelectionType.OFFICE:
                    return DalvoniaData.Office;
                case DataSelectionType.Pictures:
                case DataSelectionType.PHOTOS:
                    return DalvoniaData.Pictures;
                case DataSelectionType.Videos:
                case DataSelectionType.VIDEOS:
                    return DalvoniaData.Video;
                case DataSelectionType.Finance:
                case DataSelectionType.FINANCIALS:
                    return DalvoniaData.FinanceData;
                case DataSelectionType.Books:
                case DataSelectionType.BOOKS:
                    return DalvoniaData.Books;
                default:
                    return DalvoniaData.Music;
            }
        }
    }
}
