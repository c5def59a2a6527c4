using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Dalvonia.Theme;

namespace Dalvonia.Forms
{
    /// <summary>
    /// The backup filters of Filters.xml in a list: Add and Edit open AddEditFilters (which
    /// writes the file and calls LoadFilters back), Remove drops the chosen filters. The columns
    /// are the ones AddEditFilters reads from a chosen row: Path, Mask, MaskType, Size, ID, Date,
    /// isRegEx.
    /// </summary>
    public class Filters : Form
    {
        private Settings _settingsObj = Settings.GetInstance();

        internal DataGridView gvFilters;
        internal Button btnAdd;
        internal Button btnEdit;
        internal Button btnRemove;

        public Filters()
        {
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(600, 360);
            Text = GHelper.GetResourceString("APP_TITLE", true);

            gvFilters = new DataGridView
            {
                Location = new Point(10, 10),
                Size = new Size(580, 290),
                AllowUserToAddRows = false,
                ReadOnly = true,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                RowHeadersVisible = false
            };
            foreach (string sColumn in new[] { "Path", "Mask", "MaskType", "Size", "ID", "Date", "isRegEx" })
                gvFilters.Columns.Add(sColumn, sColumn);
            for (int i = 2; i < gvFilters.Columns.Count; i++)
                gvFilters.Columns[i].Visible = false;
            gvFilters.Columns[0].Width = 380;
            gvFilters.Columns[1].Width = 190;

            btnAdd = new Button { Text = "+", Location = new Point(10, 315), Size = new Size(90, 32) };
            btnEdit = new Button { Text = "...", Location = new Point(110, 315), Size = new Size(90, 32) };
            btnRemove = new Button { Text = GHelper.GetResourceString("REMOVE", true), Location = new Point(210, 315), Size = new Size(90, 32) };
            btnAdd.Click += new EventHandler(btnAdd_Click);
            btnEdit.Click += new EventHandler(btnEdit_Click);
            btnRemove.Click += new EventHandler(btnRemove_Click);
            Controls.AddRange(new Control[] { gvFilters, btnAdd, btnEdit, btnRemove });

            BackColor = ThemeLoader.GetColor(ColorIds.ApplicationMainBackground);
            ForeColor = ThemeLoader.GetColor(ColorIds.ControlText);
            LoadFilters();
        }

        /// <summary>Fills the list from Filters.xml; the "$ALL$" scope shows as FILTER_ALL.</summary>
        public void LoadFilters()
        {
            gvFilters.Rows.Clear();
            XmlDocument doc = LoadDocument();
            foreach (XmlNode node in doc.SelectNodes("Filters/Filter"))
            {
                string path = Attr(node, "Path");
                if (path == "$ALL$" || path.Length == 0)
                    path = GHelper.GetResourceString("FILTER_ALL", true);
                gvFilters.Rows.Add(path, Attr(node, "Mask"), Attr(node, "MaskType"), Attr(node, "Size"), Attr(node, "ID"), Attr(node, "Date"), Attr(node, "isRegEx"));
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            new AddEditFilters(ShownPaths()) { Owner = this }.ShowDialog(this);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (gvFilters.SelectedRows.Count == 0)
                return;
            new AddEditFilters(ShownPaths(), true, gvFilters.SelectedRows) { Owner = this }.ShowDialog(this);
        }

        /// <summary>Drops the chosen filters (by their ID) from Filters.xml.</summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (gvFilters.SelectedRows.Count == 0)
                return;
            XmlDocument doc = LoadDocument();
            foreach (DataGridViewRow row in gvFilters.SelectedRows)
            {
                XmlNode node = doc.SelectSingleNode("Filters/Filter[@ID=" + Settings.XPathLiteral(Convert.ToString(row.Cells[4].Value)) + "]");
                if (node != null)
                    node.ParentNode.RemoveChild(node);
            }
            Settings.SaveXml(doc, _settingsObj._DalvoniaPaths.FiltersPath);
            LoadFilters();
        }

        private List<string> ShownPaths()
        {
            List<string> paths = new List<string>();
            foreach (DataGridViewRow row in gvFilters.Rows)
                paths.Add(Convert.ToString(row.Cells[0].Value));
            return paths;
        }

        private XmlDocument LoadDocument()
        {
            XmlDocument doc = new XmlDocument();
            if (ZetaLongPaths.ZlpIOHelper.FileExists(_settingsObj._DalvoniaPaths.FiltersPath))
                doc.Load(_settingsObj._DalvoniaPaths.FiltersPath);
            if (doc.DocumentElement == null)
                doc.AppendChild(doc.CreateElement("Filters"));
            return doc;
        }

        private static string Attr(XmlNode node, string name)
        {
            return node.Attributes[name] == null ? string.Empty : node.Attributes[name].Value;
        }
    }
}
