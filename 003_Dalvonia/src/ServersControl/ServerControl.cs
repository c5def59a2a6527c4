using System.Drawing;
using System.Windows.Forms;

namespace ServersControl
{
    /// <summary>
    /// Shows the SQL server the user signed in to: the server's icon and its name in a row. The
    /// database icon is the one the server's databases are shown with.
    /// </summary>
    public class ServerControl : UserControl
    {
        private readonly PictureBox m_picServer;
        private readonly Label m_lblServer;
        private Image m_DatabaseIcon;

        public ServerControl()
        {
            m_picServer = new PictureBox();
            m_picServer.Dock = DockStyle.Left;
            m_picServer.Width = 40;
            m_picServer.SizeMode = PictureBoxSizeMode.CenterImage;

            m_lblServer = new Label();
            m_lblServer.Dock = DockStyle.Fill;
            m_lblServer.TextAlign = ContentAlignment.MiddleLeft;
            m_lblServer.AutoEllipsis = true;

            Controls.Add(m_lblServer);
            Controls.Add(m_picServer);
        }

        /// <summary>
        /// The server's name, shown beside its icon.
        /// </summary>
        public string ServerName
        {
            get { return m_lblServer.Text; }
            set { m_lblServer.Text = value; }
        }

        public Image ServerIcon
        {
            get { return m_picServer.Image; }
            set { m_picServer.Image = value; }
        }

        public Image DatabaseIcon
        {
            get { return m_DatabaseIcon; }
            set { m_DatabaseIcon = value; }
        }
    }
}
