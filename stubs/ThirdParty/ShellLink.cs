// Stand-in for the shell link (shortcut) wrapper (namespace Shortcut: IShellLink and the
// ShellLink object, saved through IPersistFile). The shortcut is written as a desktop entry
// (the launcher's name, command line, working folder and icon) at the path given to Save.
// Only the members the client calls, plus those IPersistFile requires.
using System;
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using System.Text;

namespace Shortcut
{
    public interface IShellLink
    {
        void SetDescription(string pszName);
        void SetWorkingDirectory(string pszDir);
        void SetPath(string pszFile);
        void SetIconLocation(string pszIconPath, int iIcon);
        void SetArguments(string pszArgs);
    }

    public class ShellLink : IShellLink, IPersistFile
    {
        private string m_sDescription = string.Empty;
        private string m_sWorkingDirectory = string.Empty;
        private string m_sPath = string.Empty;
        private string m_sIcon = string.Empty;
        private string m_sArguments = string.Empty;
        private string m_sFile;
        private bool m_bDirty;

        public void SetDescription(string pszName) { m_sDescription = pszName ?? string.Empty; m_bDirty = true; }

        public void SetWorkingDirectory(string pszDir) { m_sWorkingDirectory = pszDir ?? string.Empty; m_bDirty = true; }

        public void SetPath(string pszFile) { m_sPath = pszFile ?? string.Empty; m_bDirty = true; }

        public void SetIconLocation(string pszIconPath, int iIcon) { m_sIcon = pszIconPath ?? string.Empty; m_bDirty = true; }

        public void SetArguments(string pszArgs) { m_sArguments = pszArgs ?? string.Empty; m_bDirty = true; }

        public void GetClassID(out Guid pClassID)
        {
            pClassID = new Guid("00021401-0000-0000-C000-000000000046");
        }

        public int IsDirty()
        {
            return m_bDirty ? 0 : 1;
        }

        public void Load(string pszFileName, int dwMode)
        {
            foreach (string sLine in File.ReadAllLines(pszFileName))
            {
                int nEq = sLine.IndexOf('=');
                if (nEq < 0)
                    continue;
                string sValue = sLine.Substring(nEq + 1);
                switch (sLine.Substring(0, nEq))
                {
                    case "Name": m_sDescription = sValue; break;
                    case "Path": m_sWorkingDirectory = sValue; break;
                    case "Icon": m_sIcon = sValue; break;
                    case "Exec":
                        int nSplit = sValue.StartsWith("\"") ? sValue.IndexOf('"', 1) + 1 : sValue.IndexOf(' ');
                        m_sPath = (nSplit > 0 ? sValue.Substring(0, nSplit) : sValue).Trim('"');
                        m_sArguments = nSplit > 0 && nSplit < sValue.Length ? sValue.Substring(nSplit).Trim() : string.Empty;
                        break;
                }
            }
            m_sFile = pszFileName;
            m_bDirty = false;
        }

        public void Save(string pszFileName, bool fRemember)
        {
            string sTarget = pszFileName ?? m_sFile;
            StringBuilder oText = new StringBuilder();
            oText.AppendLine("[Desktop Entry]");
            oText.AppendLine("Type=Application");
            oText.AppendLine("Name=" + m_sDescription);
            oText.AppendLine("Exec=\"" + m_sPath + "\"" + (m_sArguments.Length > 0 ? " " + m_sArguments : string.Empty));
            oText.AppendLine("Path=" + m_sWorkingDirectory);
            oText.AppendLine("Icon=" + m_sIcon);
            File.WriteAllText(sTarget, oText.ToString());
            if (fRemember)
                m_sFile = sTarget;
            m_bDirty = false;
        }

        public void SaveCompleted(string pszFileName)
        {
        }

        public void GetCurFile(out string ppszFileName)
        {
            ppszFileName = m_sFile;
        }
    }
}
