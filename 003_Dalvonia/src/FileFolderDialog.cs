/*
 * Lets the user pick either a file or a folder through an OpenFileDialog. ShowDialog turns off
 * name validation and the file-exists check, seeds the start folder, and fills the name box with a
 * placeholder so that accepting inside a folder returns. SelectedPath then reduces that
 * placeholder to its folder, while SelectedPaths joins several chosen existing files. The
 * placeholder text written in ShowDialog and tested in SelectedPath must stay identical.
 */
using System;
using System.Text;
using System.Windows.Forms;
using ZetaLongPaths;

namespace Dalvonia
{
    public class FileFolderDialog : CommonDialog
    {
        private OpenFileDialog dialog = new OpenFileDialog();
        public OpenFileDialog Dialog
        {
            get { return dialog; }
            set { dialog = value; }
        }

        public DialogResult ShowDialog()
        {
            return ShowDialog(null);
        }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            dialog.ValidateNames = false;
            dialog.CheckFileExists = false;
            dialog.CheckPathExists = true;


            try
            {
                // A directory path is used as the start folder as-is, and a file path gives its
                // parent. Any exception from these checks is swallowed, leaving InitialDirectory
                // unchanged.
                if (dialog.FileName != null && dialog.FileName != "")
                {
                    if (ZlpIOHelper.DirectoryExists(dialog.FileName))
                        dialog.InitialDirectory = dialog.FileName;
                    else
                        dialog.InitialDirectory = ZlpPathHelper.GetDirectoryPathNameFromFilePath(dialog.FileName);
                }
            }
            catch (Exception) { }

            dialog.FileName = "Folder Selection";
            if (owner == null)
                return dialog.ShowDialog();
            else
                return dialog.ShowDialog(owner);
        }

        public string SelectedPath
        {
            get
            {
                try
                {
                    // Example: the user opens C:\Data and accepts, giving "C:\Data\Folder
                    // Selection", which is no directory, so "C:\Data" is returned. A chosen
                    // existing file, or a typed existing directory, is returned unchanged.
                    if (dialog.FileName != null)
                        if (dialog.FileName.EndsWith("Folder Selection") || !ZlpIOHelper.FileExists(dialog.FileName))
                            if (!ZlpIOHelper.DirectoryExists(dialog.FileName))
                                return ZlpPathHelper.GetDirectoryPathNameFromFilePath(dialog.FileName);                               

                    return dialog.FileName;
                }
                catch (Exception)
                {
                    return dialog.FileName;
                }
            }
            set
            {
                // Null or empty values are ignored, keeping the previous name.
                if (value != null && value != "")
                    dialog.FileName = value;
            }
        }

        /// <summary>
        /// Manages selected files, Sets or Gets file paths but gets just selectebd files not folders
        /// </summary>
        public string SelectedPaths
        {
            get
            {
                // Returns only when more than one name is selected, otherwise null. Entries that
                // are not existing files are dropped, and each kept path gets a trailing ";". For
                // example, files a and b give "a;b;".
                if (dialog.FileNames != null && dialog.FileNames.Length > 1)
                {
                    StringBuilder allPaths = new StringBuilder();
                    foreach (string path in dialog.FileNames)
                    {
                        try
                        {
                            if (ZlpIOHelper.FileExists(path))
                                allPaths.Append(path + ";");
                        }
                        catch (Exception)
                        { }
                    }
                    return allPaths.ToString();
                }
                return null;
            }
        }

        public override void Reset()
        {
            dialog.Reset();
        }
        
        /// <summary>
        /// Reached only through CommonDialog's own ShowDialog. It shows nothing and reports
        /// success, so that call returns OK.
        /// </summary>
        protected override bool RunDialog(IntPtr hwndOwner)
        {
            return true;
        }
    }
}
