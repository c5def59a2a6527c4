using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Dalvonia.Tests
{
    /// <summary>
    /// Command-line arguments of Dalvonia.exe as a user gives them: the program run under mono with
    /// its own data folder on the display the tests run on (Xvfb). A second copy on the same data
    /// folder hands its command line to the running one (DalvoniaGUI.init, MessageHelper, the
    /// native stand-in's FindWindow and SendMessage, SysTrayApp.WndProc).
    /// </summary>
    public class CommandLineTests
    {
        [Fact]
        public void Second_copy_hands_Show_to_the_running_copy_and_exits()
        {
            string sData = NewDataFolder();
            string sLog = Path.Combine(sData, "Logs", "MainLog.txt");
            using (Process oFirst = Start(sData, ""))
            {
                try
                {
                    string sText = WaitFor(sLog, oFirst, "SysTray created with window handle", "New UI instance created");
                    Assert.False(oFirst.HasExited, "the first copy ended: " + sText);

                    using (Process oSecond = Start(sData, "-Show"))
                    {
                        bool bExited = oSecond.WaitForExit(20000);
                        if (!bExited)
                            oSecond.Kill();
                        Assert.True(bExited, "the second copy kept running");
                    }

                    sText = WaitFor(sLog, oFirst, "Message Recieved from power event", "Opening dashboard with mode= DetermineMode");
                    Assert.Contains("Message Recieved from power event  ************************************************** -Show", sText);
                    // -Show opens the dashboard in the running copy, which keeps running.
                    Assert.Contains("Opening dashboard with mode= DetermineMode", sText);
                    Assert.False(oFirst.HasExited);
                    // The second copy did not start a tray of its own.
                    string sTray = "SysTray created with window handle";
                    Assert.Equal(sText.IndexOf(sTray, StringComparison.Ordinal), sText.LastIndexOf(sTray, StringComparison.Ordinal));
                }
                finally
                {
                    Stop(oFirst);
                }
            }
            Delete(sData);
        }

        [Fact]
        public void First_copy_started_with_Stop_exits_at_once()
        {
            string sData = NewDataFolder();
            string sGuiLog = Path.Combine(Path.GetDirectoryName(typeof(DalvoniaGUI).Assembly.Location), "Logs", "GUI.txt");
            long nStart = File.Exists(sGuiLog) ? new FileInfo(sGuiLog).Length : 0;
            using (Process oFirst = Start(sData, "-Stop"))
            {
                bool bExited = oFirst.WaitForExit(25000);
                Stop(oFirst);
                Assert.True(bExited, "the copy started with -Stop kept running");
            }
            string sText = ReadShared(sGuiLog);
            sText = sText.Length > nStart ? sText.Substring((int)nStart) : sText;
            // It was the first copy (nothing to hand over to) and ended before its tray was made.
            Assert.Contains("Create first Instance", sText);
            Assert.DoesNotContain("SysTray created with window handle", ReadShared(Path.Combine(sData, "Logs", "MainLog.txt")));
            Delete(sData);
        }

        private static string NewDataFolder()
        {
            string sData = Path.Combine(Path.GetTempPath(), "dalvonia-cmd-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sData);
            return sData;
        }

        private static Process Start(string sData, string sArgs)
        {
            ProcessStartInfo oStart = new ProcessStartInfo("mono", "\"" + typeof(DalvoniaGUI).Assembly.Location + "\" " + sArgs)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            oStart.EnvironmentVariables["DALVONIA_DATA_FOLDER_PATH"] = sData;
            oStart.EnvironmentVariables["MONO_IOMAP"] = "all";
            Process oProgram = Process.Start(oStart);
            oProgram.OutputDataReceived += delegate { };
            oProgram.ErrorDataReceived += delegate { };
            oProgram.BeginOutputReadLine();
            oProgram.BeginErrorReadLine();
            return oProgram;
        }

        /// <summary>The log once it holds every text, or as it is after 25 seconds or when the program ended.</summary>
        private static string WaitFor(string sLog, Process oProgram, params string[] asTexts)
        {
            Stopwatch oClock = Stopwatch.StartNew();
            string sText = string.Empty;
            while (oClock.Elapsed < TimeSpan.FromSeconds(25) && !oProgram.HasExited)
            {
                sText = ReadShared(sLog);
                if (Array.TrueForAll(asTexts, s => sText.Contains(s)))
                    break;
                Thread.Sleep(200);
            }
            return sText;
        }

        private static void Stop(Process oProgram)
        {
            if (!oProgram.HasExited)
                oProgram.Kill();
            oProgram.WaitForExit(5000);
        }

        private static void Delete(string sData)
        {
            try
            {
                Directory.Delete(sData, true);
            }
            catch (IOException)
            {
            }
        }

        private static string ReadShared(string sPath)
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
