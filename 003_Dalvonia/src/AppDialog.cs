/*
 * Creates a dialog that owns a tray icon: the constructor builds the icon, initializes it with the
 * program's arguments, then assigns an ICO resource. Closing ends the modal loop.
 */
namespace Dalvonia
{
    class AppDialog : Forms.WinFormToWXAdapterDialog
    {
        private DalvoniaTaskBarIcon m_taskbarIcon;

        public AppDialog()
        {
            DalvoniaSharedLib.DalvoniaErrorCodes errorCode = DalvoniaSharedLib.DalvoniaErrorCodes.NoError;
            m_taskbarIcon = new DalvoniaTaskBarIcon(null, ref errorCode);
            m_taskbarIcon.init(Program.s_args);

            /**
            * using ICO for taskbar/systray icon.
            */
            WX.Icon icBee = WX.Xml.XmlResource.Get().LoadIcon("cloud.ico");
            m_taskbarIcon.SetIcon(icBee, "");
        }

        public void OnClose(object sender, WX.Event e)
        {
            // Ends the modal run with the enum's default value as its result.
            EndModal(default(WX.ShowModalResults));
        }
    }
}
