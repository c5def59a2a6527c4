// Stands in for the restore program (AppConfig:QuavaNixAppName, QuavaNix.exe beside Dalvonia.exe) that
// the client starts for a restore (DalvoniaGUI.StartRestore, e.g. with -Show): another program, not part
// of this tree. It is a window that shows the arguments it was started with.
using System;
using System.Windows.Forms;

namespace QuavaNix
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Form oWindow = new Form { Text = "Restore program stand-in", Width = 480, Height = 160 };
            oWindow.Controls.Add(new Label { Dock = DockStyle.Fill, Text = "Started with: " + string.Join(" ", args) });
            Application.Run(oWindow);
        }
    }
}
