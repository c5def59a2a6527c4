using System;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using DalvoniaSharedLib;

namespace Dalvonia
{
    /// <summary>
    /// Helpers the windows share: texts and pictures from the resource assembly
    /// (<see cref="DalvoniaResource"/>, <see cref="DalvoniaImageResource"/>), message boxes, and the
    /// formatting of sizes, speeds and times.
    /// </summary>
    public static class GHelper
    {
        /// <summary>Only made by the e-mail checks of the sign-in windows.</summary>
        public class EmailValidator
        {
        }

        #region Resources
        static ResourceManager StringResources()
        {
            ResourceManager oManager = null;
            DalvoniaResource.GetResInstance(ref oManager);
            return oManager;
        }

        /// <summary>
        /// The text of a resource id, or the id itself when the resource assembly lacks it. With
        /// bBranded set, the generic product and company names in it become the branded ones.
        /// </summary>
        public static string GetResourceString(string sId, bool bBranded = false)
        {
            ResourceManager oManager = StringResources();
            string sText = oManager == null ? null : oManager.GetString(sId);
            if (sText == null)
                return sId;
            Settings oSettings = Settings.GetInstance();
            if (bBranded && oSettings._brandingVars.IsBranded)
            {
                sText = sText.Replace(oSettings.PRODUCT_NAME_GENERIC, oSettings._brandingVars.ProductName)
                             .Replace(oSettings.COMPANY_NAME_GENERIC, oSettings._brandingVars.CompanyName);
            }
            return sText;
        }

        /// <summary>
        /// The resource as it is stored, with stored picture bytes made into an <see cref="Icon"/>
        /// (ICO data) or an <see cref="Image"/>. Pictures are looked up in the image assembly
        /// first, then in the string assembly. Null when neither has it.
        /// </summary>
        public static object GetResourceObject(string sId, bool bBranded = false)
        {
            object oValue = null;
            ResourceManager oImages = null;
            if (DalvoniaImageResource.GetResInstance(ref oImages))
                oValue = oImages.GetObject(sId);
            if (oValue == null)
            {
                ResourceManager oManager = StringResources();
                if (oManager != null)
                    oValue = oManager.GetObject(sId);
            }
            if (oValue is string && bBranded)
                return GetResourceString(sId, true);
            byte[] aData = oValue as byte[];
            if (aData == null)
                return oValue;
            MemoryStream oStream = new MemoryStream(aData);
            if (aData.Length > 4 && aData[0] == 0 && aData[1] == 0 && aData[2] == 1 && aData[3] == 0)
                return new Icon(oStream);
            return Image.FromStream(oStream);
        }

        /// <summary>
        /// A picture resource: an <see cref="Image"/>, or an <see cref="Icon"/> for icon ids. The
        /// window that shows it may be given; it does not change the picture.
        /// </summary>
        public static dynamic GetResourceImage(string sId, object oOwner = null)
        {
            return GetResourceObject(sId);
        }

        /// <summary>Name of the font the windows use (feature AppConfig:FontName).</summary>
        public static string GetFont()
        {
            string sFont = Settings.GetInstance().GetValue("AppConfig:FontName");
            return string.IsNullOrEmpty(sFont) ? "Arial" : sFont;
        }
        #endregion

        #region Message box
        public static DialogResult GMessageBox(string sText, string sCaption, MessageBoxButtons eButtons, MessageBoxIcon eIcon = MessageBoxIcon.None, MessageBoxDefaultButton eDefault = MessageBoxDefaultButton.Button1)
        {
            return MessageBox.Show(sText, sCaption, eButtons, eIcon, eDefault);
        }

        /// <summary>The message box of the wx windows: buttons and icon from eStyle.</summary>
        public static WX.ShowModalResults GMessageBox(string sText, string sCaption, WX.WindowStyles eStyle)
        {
            return WX.MessageDialog.MessageBox(sText, sCaption, eStyle);
        }
        #endregion

        #region Formatting
        static readonly string[] s_aSizeUnits = { "B", "KB", "MB", "GB", "TB", "PB" };

        /// <summary>A byte count for people: 1536 gives "1.5 KB", 0 gives "0 B".</summary>
        public static string SizeFormat(double dBytes)
        {
            int nUnit = 0;
            while (dBytes >= 1024 && nUnit < s_aSizeUnits.Length - 1)
            {
                dBytes /= 1024;
                nUnit++;
            }
            return (nUnit == 0 ? dBytes.ToString("0") : dBytes.ToString("0.##")) + " " + s_aSizeUnits[nUnit];
        }

        /// <summary>Bytes per second for people, e.g. "1.5 MB/s".</summary>
        public static string SpeedFormat(double dBytesPerSecond)
        {
            return SizeFormat(dBytesPerSecond) + "/s";
        }

        /// <summary>The largest file the plan takes, as a size.</summary>
        public static string GetMaxFileSizeLimitText(ulong uMaxBytes)
        {
            return SizeFormat(uMaxBytes);
        }

        /// <summary>Minutes for people: 720 gives "12 hours", 90 gives "90 minutes".</summary>
        public static string TimeFormat(int nMinutes)
        {
            if (nMinutes >= 60 && nMinutes % 60 == 0)
            {
                int nHours = nMinutes / 60;
                return nHours + " " + GetResourceString(nHours == 1 ? "IDS_HOUR" : "IDS_HOURS", true);
            }
            return nMinutes + " " + GetResourceString(nMinutes == 1 ? "IDS_MINUTE" : "IDS_MINUTES", true);
        }

        public static ulong BytesToMegas(ulong uBytes)
        {
            return uBytes / (1024UL * 1024UL);
        }

        public static ulong MegasToBytes(int nMegas)
        {
            return (ulong)nMegas * 1024UL * 1024UL;
        }

        /// <summary>
        /// The path cut to at most nMax characters by "..." in its middle, keeping its start and
        /// end; empty when nMax leaves no room for that.
        /// </summary>
        public static string LimitPath(string sPath, int nMax)
        {
            if (string.IsNullOrEmpty(sPath) || sPath.Length <= nMax)
                return sPath;
            if (nMax < 5)
                return string.Empty;
            int nTail = (nMax - 3) / 2;
            int nHead = nMax - 3 - nTail;
            return sPath.Substring(0, nHead) + "..." + sPath.Substring(sPath.Length - nTail);
        }
        #endregion

        #region Files and text
        public static string AddBS(string sPath)
        {
            return PathHelper.AddBS(sPath);
        }

        /// <summary>
        /// The path spelt with the letter case the file system holds; null when it does not
        /// exist.
        /// </summary>
        public static string GetFileSystemCasing(string sPath)
        {
            if (string.IsNullOrEmpty(sPath))
                return null;
            string sFull = Path.GetFullPath(PathHelper.RemoveBS(sPath));
            if (!File.Exists(sFull) && !Directory.Exists(sFull))
                return null;
            DirectoryInfo oParent = Directory.GetParent(sFull);
            if (oParent == null)
                return sFull.Length >= 2 && sFull[1] == ':' ? char.ToUpperInvariant(sFull[0]) + sFull.Substring(1) : sFull;
            string sParent = GetFileSystemCasing(oParent.FullName);
            string sName = Path.GetFileName(sFull);
            foreach (FileSystemInfo oEntry in new DirectoryInfo(sParent).GetFileSystemInfos())
            {
                if (string.Equals(oEntry.Name, sName, StringComparison.OrdinalIgnoreCase))
                    return Path.Combine(sParent, oEntry.Name);
            }
            return Path.Combine(sParent, sName);
        }

        /// <summary>Bytes of the files in the folder, with its sub-folders when bRecursive; 0 when it does not exist.</summary>
        public static long GetDirectorySize(string sPath, bool bRecursive)
        {
            if (string.IsNullOrEmpty(sPath) || !Directory.Exists(sPath))
                return 0;
            long lSize = 0;
            foreach (string sFile in Directory.GetFiles(sPath, "*", bRecursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
                lSize += new FileInfo(sFile).Length;
            return lSize;
        }

        public static string ToBase64(string sText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(sText ?? string.Empty));
        }

        public static string FromBase64(string sBase64)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(sBase64));
        }

        /// <summary>SHA-256 of the UTF-8 text, as lower-case hex.</summary>
        public static string GetSHA(string sText)
        {
            using (SHA256 oSha = SHA256.Create())
            {
                StringBuilder oHex = new StringBuilder();
                foreach (byte b in oSha.ComputeHash(Encoding.UTF8.GetBytes(sText ?? string.Empty)))
                    oHex.Append(b.ToString("x2"));
                return oHex.ToString();
            }
        }

        /// <summary>True when the program runs with administrator rights (root elsewhere than Windows).</summary>
        public static bool IsUACElevated()
        {
            if (Path.DirectorySeparatorChar != '\\')
                return Environment.UserName == "root";
            using (WindowsIdentity oIdentity = WindowsIdentity.GetCurrent())
                return new WindowsPrincipal(oIdentity).IsInRole(WindowsBuiltInRole.Administrator);
        }
        #endregion
    }
}
