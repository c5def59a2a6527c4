// Stand-in for Microsoft.WindowsAPICodePack.Dialogs (the Windows API Code Pack's common file
// dialog): CommonOpenFileDialog picks a file or, with IsFolderPicker, a folder, shown with the
// WinForms OpenFileDialog and FolderBrowserDialog. Only the members the client calls are here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        Ok = 1,
        Cancel = 2
    }

    /// <summary>
    /// A file type filter: a display name and a list of extensions such as "jpg,png" or
    /// "*.jpg;*.png".
    /// </summary>
    public class CommonFileDialogFilter
    {
        private readonly string m_sDisplayName;
        private readonly string[] m_aExtensions;

        public CommonFileDialogFilter(string displayName, string extensionList)
        {
            m_sDisplayName = displayName;
            m_aExtensions = (extensionList ?? "")
                .Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(e => e.TrimStart('*', '.'))
                .Where(e => e.Length > 0)
                .ToArray();
        }

        /// <summary>
        /// The filter in the form of OpenFileDialog.Filter: "Images (*.jpg, *.png)|*.jpg;*.png".
        /// </summary>
        internal string ToWinFormsFilter()
        {
            var patterns = m_aExtensions.Length == 0 ? new[] { "*.*" } : m_aExtensions.Select(e => "*." + e).ToArray();
            return string.Format("{0} ({1})|{2}", m_sDisplayName, string.Join(", ", patterns), string.Join(";", patterns));
        }
    }

    public class CommonOpenFileDialog
    {
        private readonly List<CommonFileDialogFilter> m_lFilters = new List<CommonFileDialogFilter>();

        public bool IsFolderPicker { get; set; }

        public string Title { get; set; }

        public string InitialDirectory { get; set; }

        public List<CommonFileDialogFilter> Filters
        {
            get { return m_lFilters; }
        }

        /// <summary>
        /// The picked file or folder; set when ShowDialog returns Ok.
        /// </summary>
        public string FileName { get; private set; }

        public CommonFileDialogResult ShowDialog()
        {
            if (IsFolderPicker)
            {
                using (var dlg = new FolderBrowserDialog())
                {
                    dlg.Description = Title ?? "";
                    dlg.ShowNewFolderButton = true;
                    if (!string.IsNullOrEmpty(InitialDirectory))
                    {
                        dlg.SelectedPath = InitialDirectory;
                    }
                    if (dlg.ShowDialog() != DialogResult.OK)
                    {
                        return CommonFileDialogResult.Cancel;
                    }
                    FileName = dlg.SelectedPath;
                    return CommonFileDialogResult.Ok;
                }
            }
            using (var dlg = new OpenFileDialog())
            {
                if (Title != null)
                {
                    dlg.Title = Title;
                }
                if (!string.IsNullOrEmpty(InitialDirectory))
                {
                    dlg.InitialDirectory = InitialDirectory;
                }
                if (m_lFilters.Count > 0)
                {
                    dlg.Filter = string.Join("|", m_lFilters.Select(f => f.ToWinFormsFilter()));
                }
                dlg.CheckFileExists = true;
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return CommonFileDialogResult.Cancel;
                }
                FileName = dlg.FileName;
                return CommonFileDialogResult.Ok;
            }
        }
    }
}
