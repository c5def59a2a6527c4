using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Dalvonia.Tests
{
    /// <summary>
    /// The program as a user starts it: Dalvonia.exe (DalvoniaGUI.Main) run under mono with its
    /// own data folder, on the display the tests run on (Xvfb), with the account server stand-in
    /// the test command starts.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void First_start_shows_the_tray_and_opens_the_dashboard()
        {
            string sData = Path.Combine(Path.GetTempPath(), "dalvonia-start-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sData);
            string sLog = Path.Combine(sData, "Logs", "MainLog.txt");
            ProcessStartInfo oStart = new ProcessStartInfo("mono", "\"" + typeof(DalvoniaGUI).Assembly.Location + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            oStart.EnvironmentVariables["DALVONIA_DATA_FOLDER_PATH"] = sData;
            oStart.EnvironmentVariables["MONO_IOMAP"] = "all";
            string sText = string.Empty;
            using (Process oProgram = Process.Start(oStart))
            {
                oProgram.OutputDataReceived += delegate { };
                oProgram.ErrorDataReceived += delegate { };
                oProgram.BeginOutputReadLine();
                oProgram.BeginErrorReadLine();
                try
                {
                    Stopwatch oClock = Stopwatch.StartNew();
                    while (oClock.Elapsed < TimeSpan.FromSeconds(40) && !oProgram.HasExited)
                    {
                        sText = ReadShared(sLog);
                        if (sText.Contains("SysTray created with window handle") && sText.Contains("New UI instance created"))
                            break;
                        Thread.Sleep(250);
                    }
                    Assert.False(oProgram.HasExited, "the program ended: " + sText);
                }
                finally
                {
                    if (!oProgram.HasExited)
                        oProgram.Kill();
                    oProgram.WaitForExit(5000);
                }
            }
            // A first start (no activation yet) opens the dashboard on its welcome page, which leads to the sign-in.
            Assert.Contains("Opening dashboard with mode= ModeWelcome", sText);
            Assert.Contains("New UI instance created", sText);
            Assert.Contains("SysTray created with window handle", sText);
            try
            {
                Directory.Delete(sData, true);
            }
            catch (IOException)
            {
            }
        }

        internal static string ReadShared(string sPath)
        {
            try
            {
                using (FileStream oStream = new FileStream(sPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                using (StreamReader oReader = new StreamReader(oStream))
                    return oReader.ReadToEnd();
            }
            catch (IOException)
            {
                return string.Empty;
            }
        }
    }
}
