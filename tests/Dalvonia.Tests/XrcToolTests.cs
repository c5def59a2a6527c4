using System;
using System.IO;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dalvonia.Tests
{
    /// <summary>
    /// Runs the two XRC tools through their own Main, in a temporary working folder,
    /// as a user runs them from a shell.
    /// </summary>
    public class XrcToolTests : IDisposable
    {
        const string Ns = "http://www.wxwidgets.org/wxxrc";

        const string TwoDialogs =
            "<?xml version=\"1.0\"?><resource xmlns=\"" + Ns + "\">" +
            "<object class=\"wxDialog\" name=\"DlgOne\"><object class=\"wxBoxSizer\">" +
            "<object class=\"sizeritem\"><flag>wxGROW|wxALL</flag>" +
            "<object class=\"wxButton\" name=\"btnOk\"><size>80,20</size></object></object>" +
            "<object class=\"sizeritem\"><object class=\"wxStaticText\" name=\"wxID_STATIC\"/></object>" +
            "<object class=\"spacer\"/></object></object>" +
            "<object class=\"wxDialog\" name=\"DlgTwo\"><object class=\"wxTextCtrl\" name=\"txtName\"/>" +
            "<object class=\"wxCheckBox\"/></object>" +
            "</resource>";

        readonly string _dir;
        readonly string _oldDir;

        public XrcToolTests()
        {
            _oldDir = Environment.CurrentDirectory;
            _dir = Path.Combine(Path.GetTempPath(), "xrc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_dir);
            Environment.CurrentDirectory = _dir;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = _oldDir;
            Directory.Delete(_dir, true);
        }

        static string Write(string name, string xml)
        {
            File.WriteAllText(name, xml);
            return Path.GetFullPath(name);
        }

        static string Run(string tool, params string[] args)
        {
            Assembly asm = Assembly.Load(tool);
            Type parser = asm.GetType(tool + ".XmlParser");
            MethodInfo main = parser.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            TextWriter oldOut = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                main.Invoke(null, new object[] { args });
            }
            finally
            {
                Console.SetOut(oldOut);
            }
            return output.ToString();
        }

        static string Output(string form)
        {
            return File.ReadAllText(Path.Combine("output", form + ".txt"));
        }

        [Theory]
        [InlineData("XRCHelper")]
        [InlineData("zzXmlParser")]
        public void WritesOneFilePerWindowWithFieldsAndInitializeComponent(string tool)
        {
            Run(tool, Write("in.xrc", TwoDialogs));

            Assert.Equal(new[] { "DlgOne.txt", "DlgTwo.txt" }, Array.ConvertAll(Directory.GetFiles("output"), Path.GetFileName));
            string one = Output("DlgOne");
            Assert.Contains("private WX.Button\t\t\tbtnOk;", one);
            Assert.Contains("private void InitializeComponent()", one);
            Assert.Contains("\tbtnOk = (WX.Button)XmlResource.XrcCtrl(DlgOne, \"btnOk\", typeof(WX.Button));", one);
            Assert.Contains("txtName = (WX.TextCtrl)XmlResource.XrcCtrl(DlgTwo, \"txtName\", typeof(WX.TextCtrl));", Output("DlgTwo"));
        }

        [Theory]
        [InlineData("XRCHelper")]
        [InlineData("zzXmlParser")]
        public void ReadsThePathTypedAtThePromptAndClearsEarlierOutput(string tool)
        {
            string input = Write("in.xrc", TwoDialogs);
            Directory.CreateDirectory("output");
            File.WriteAllText(Path.Combine("output", "Stale.txt"), "old");
            TextReader oldIn = Console.In;
            Console.SetIn(new StringReader(input + Environment.NewLine));
            try
            {
                Assert.Contains("File Path:", Run(tool));
            }
            finally
            {
                Console.SetIn(oldIn);
            }

            Assert.False(File.Exists(Path.Combine("output", "Stale.txt")));
            Assert.Contains("btnOk;", Output("DlgOne"));
        }

        [Theory]
        [InlineData("XRCHelper")]
        [InlineData("zzXmlParser")]
        public void CommentsUnnamedAndStaticControlsAndSkipsSizersAndEmptyWindows(string tool)
        {
            string xml = TwoDialogs.Replace("</resource>",
                "<object class=\"wxPanel\" name=\"OnlySizers\"><object class=\"wxBoxSizer\"><object class=\"spacer\"/></object></object></resource>");
            Run(tool, Write("in.xrc", xml));

            string one = Output("DlgOne");
            Assert.Contains("//private WX.StaticText\t\t\twxID_STATIC;", one);
            Assert.Contains("//\twxID_STATIC = (WX.StaticText)", one);
            Assert.DoesNotContain("Sizer", one);
            Assert.DoesNotContain("spacer", one);
            Assert.Contains("//private WX.CheckBox\t\t\t####### No Name Found #######;", Output("DlgTwo"));
            // XRCHelper writes the region header before it finds the window empty; zzXmlParser writes nothing.
            string onlySizers = Path.Combine("output", "OnlySizers.txt");
            Assert.Equal(tool == "XRCHelper", File.Exists(onlySizers));
            Assert.True(!File.Exists(onlySizers) || !File.ReadAllText(onlySizers).Contains("private"));
        }

        [Theory]
        [InlineData("XRCHelper")]
        [InlineData("zzXmlParser")]
        public void AWindowWithoutANameEndsTheRunAndKeepsEarlierFiles(string tool)
        {
            string xml = TwoDialogs.Replace("name=\"DlgTwo\"", "");
            string said = Run(tool, Write("in.xrc", xml));

            Assert.Contains("Unable to get name attribute", said);
            Assert.True(File.Exists(Path.Combine("output", "DlgOne.txt")));
            Assert.Single(Directory.GetFiles("output"));
        }

        [Fact]
        public void XrcHelperWritesTheEnhancedCopyAndReadsTheFormsFromIt()
        {
            string input = Write("in.xrc", TwoDialogs);
            Run("XRCHelper", input, "-o", "enhanced.xrc");

            string enhanced = File.ReadAllText("enhanced.xrc");
            Assert.Contains("<minsize>80,20</minsize>", enhanced);
            Assert.Contains("wxEXPAND|wxALL", enhanced);
            Assert.DoesNotContain("wxGROW", enhanced);
            Assert.Contains("wxGROW", File.ReadAllText(input));
            Assert.Contains("#region DlgOne Children" + Environment.NewLine + "private WX.Button", Output("DlgOne"));
            Assert.Contains("#endregion \\ DlgOne Children" + Environment.NewLine + "#region Initialize DlgOne Components", Output("DlgOne"));
        }

        [Fact]
        public void XrcHelperMakesNoEnhancedCopyWithoutAPathAndStopsOnASecondO()
        {
            string input = Write("in.xrc", TwoDialogs);
            Run("XRCHelper", input, "-o");
            Assert.Equal(new[] { "in.xrc" }, Array.ConvertAll(Directory.GetFiles("."), Path.GetFileName));
            Assert.True(File.Exists(Path.Combine("output", "DlgOne.txt")));

            Directory.Delete("output", true);
            string said = Run("XRCHelper", input, "-o", "a.xrc", "-o", "b.xrc");
            Assert.Contains("same key", said);
            Assert.False(File.Exists("a.xrc"));
            Assert.False(Directory.Exists("output"));
        }
    }
}
