// Stands in for the wxWidgets .NET binding (namespace WX): dialogs, frames, the menu bar and the
// message and folder dialogs, each over a WinForms Form or common dialog.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WX
{
    /// <summary>A WX dialog over a Form. ShowModal runs it modally and returns what EndModal was given.</summary>
    public class Dialog : Window
    {
        private bool m_bModal;
        private bool m_bEnding;
        private ShowModalResults m_result = ShowModalResults.Cancel;
        internal Window m_owner;

        public Dialog()
        {
            Form form = new Form
            {
                FormBorderStyle = FormBorderStyle.FixedDialog,
                MaximizeBox = false,
                MinimizeBox = false,
                ShowInTaskbar = false,
                StartPosition = System.Windows.Forms.FormStartPosition.CenterParent,
            };
            Attach(form, null);
            m_bShown = false;
            form.FormClosing += OnFormClosing;
        }

        public Dialog(Window parent, string title, Point pos, Size size)
            : this(parent, title, pos, size, WindowStyles.DefaultDialog)
        {
        }

        public Dialog(Window parent, string title, Point pos, Size size, WindowStyles style)
            : this()
        {
            Create(parent, title, pos, size, style);
        }

        internal Form Form
        {
            get { return (Form)m_ctrl; }
        }

        internal void Create(Window parent, string title, Point pos, Size size, WindowStyles style)
        {
            m_owner = parent;
            Form.Text = title ?? "";
            Position = pos;
            if (size != WxDefaultSize)
                Size = size;
            Form.TopMost = (style & WindowStyles.wxSTAY_ON_TOP) != 0;
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_bEnding)
                return;
            // The title bar or Alt+F4: the close event may veto; a dialog is hidden, not destroyed.
            if (!QueryClose())
            {
                e.Cancel = true;
                return;
            }
            if (m_bModal)
            {
                m_result = ShowModalResults.Cancel;
                return;
            }
            e.Cancel = true;
            Hide();
        }

        internal override void DefaultClose()
        {
            if (m_bModal)
                EndModal(ShowModalResults.Cancel);
            else
                Hide();
        }

        internal Form OwnerForm
        {
            get
            {
                Form owner = m_owner == null ? null : m_owner.TopForm;
                return owner != null && owner.Visible && owner != Form ? owner : null;
            }
        }

        public override bool Show(bool show)
        {
            if (show && Form.Owner == null && OwnerForm != null)
                Form.Owner = OwnerForm;
            return base.Show(show);
        }

        /// <summary>Blocks in a modal loop until EndModal or a close, and returns the result.</summary>
        public ShowModalResults ShowModal()
        {
            InitDialogOnce();
            if (Form.Visible)
                Form.Hide();
            m_result = ShowModalResults.Cancel;
            m_bModal = true;
            m_bShown = true;
            try
            {
                Form.ShowDialog(OwnerForm);
            }
            finally
            {
                m_bModal = false;
                m_bEnding = false;
                m_bShown = false;
            }
            return m_result;
        }

        public void EndModal(ShowModalResults result)
        {
            OnUi(delegate
            {
                m_result = result;
                if (m_bModal)
                {
                    m_bEnding = true;
                    Form.Close();
                }
                else
                {
                    Hide();
                }
            });
        }

        public string Title
        {
            set { Form.Text = value ?? ""; }
        }

        public void SetIcon(Icon icon)
        {
            if (icon != null && !icon.IsNull())
                Form.Icon = icon.NativeIcon;
        }

        /// <summary>The button that Enter presses.</summary>
        public Button DefaultItem
        {
            set { Form.AcceptButton = value == null ? null : (IButtonControl)value.m_ctrl; }
        }
    }

    /// <summary>A WX frame over a Form; closing it destroys it.</summary>
    public class Frame : Window
    {
        public Frame()
        {
            Form form = new Form();
            Attach(form, null);
            m_bShown = false;
            form.FormClosing += delegate (object s, FormClosingEventArgs e)
            {
                if (!m_bEnding && !QueryClose())
                    e.Cancel = true;
            };
        }

        private bool m_bEnding;

        internal Form Form
        {
            get { return (Form)m_ctrl; }
        }

        internal override void DefaultClose()
        {
            m_bEnding = true;
            Form.Close();
        }

        public MenuBar MenuBar
        {
            set
            {
                if (Form.MainMenuStrip != null)
                    Form.Controls.Remove(Form.MainMenuStrip);
                Form.MainMenuStrip = value == null ? null : value.Strip;
                if (value != null)
                    Form.Controls.Add(value.Strip);
            }
        }
    }

    public class MenuBar : WxObject
    {
        internal readonly MenuStrip Strip = new MenuStrip();

        public MenuBar() { }
    }

    /// <summary>Message boxes; the style picks the buttons and the icon.</summary>
    public class MessageDialog
    {
        public static ShowModalResults MessageBox(string msg)
        {
            return MessageBox(msg, "Message", WindowStyles.OK);
        }

        public static ShowModalResults MessageBox(string msg, string caption)
        {
            return MessageBox(msg, caption, WindowStyles.OK);
        }

        public static ShowModalResults MessageBox(string msg, string caption, WindowStyles style)
        {
            MessageBoxButtons buttons = (style & WindowStyles.YesNo) == WindowStyles.YesNo ? MessageBoxButtons.YesNo : MessageBoxButtons.OK;
            MessageBoxIcon icon = (style & WindowStyles.ICON_EXCLAMATION) != 0 ? MessageBoxIcon.Warning
                : (style & WindowStyles.ICON_INFORMATION) != 0 ? MessageBoxIcon.Information : MessageBoxIcon.None;
            MessageBoxDefaultButton def = (style & WindowStyles.NoDefault) != 0 ? MessageBoxDefaultButton.Button2 : MessageBoxDefaultButton.Button1;
            MessageBoxOptions options = 0;
            DialogResult r = System.Windows.Forms.MessageBox.Show(msg, caption, buttons, icon, def, options);
            switch (r)
            {
                case DialogResult.Yes: return ShowModalResults.Yes;
                case DialogResult.No: return ShowModalResults.No;
                case DialogResult.OK: return ShowModalResults.OK;
                default: return ShowModalResults.Cancel;
            }
        }

        public static ShowModalResults ShowModal(string msg, string caption, WindowStyles style)
        {
            return MessageBox(msg, caption, style);
        }
    }

    /// <summary>The folder picker.</summary>
    public class DirDialog : Dialog
    {
        private readonly FolderBrowserDialog m_dlg = new FolderBrowserDialog();

        public DirDialog(Window parent, string title, string defaultPath)
        {
            m_owner = parent;
            m_dlg.Description = title ?? "";
            m_dlg.SelectedPath = defaultPath ?? "";
        }

        public new ShowModalResults ShowModal()
        {
            return m_dlg.ShowDialog(OwnerForm) == DialogResult.OK ? ShowModalResults.OK : ShowModalResults.Cancel;
        }

        public string Path
        {
            get { return m_dlg.SelectedPath; }
        }
    }
}
