/*
 * Appends timestamped lines to a multiline text box and can be called from any thread, because
 * PutMessage re-invokes itself on the UI thread when needed.
 */
using System;
using System.Windows.Forms;

namespace Dalvonia.Forms.Test
{
    public class RotateTest : Form
    {
        public delegate void PutMessageDelegate(string msg);
        private System.ComponentModel.IContainer components = null;
        private TextBox txtBoxLog;

        public RotateTest()
        {
            InitializeComponent();
        }

        public void PutMessage(string message)
        {
            if (this.InvokeRequired)
            {
                PutMessageDelegate method = new PutMessageDelegate(PutMessage);
                object[] objArray = new object[] { message };
                // Invoke is synchronous, so a background caller waits until the UI thread has
                // appended the text.
                base.Invoke(method, objArray);
            }
            else
            {
                // Each message adds a line break, the short time, a tab and the text; because the
                // box starts empty, its first line stays blank.
                this.txtBoxLog.Text = this.txtBoxLog.Text + "\r\n" + DateTime.Now.ToString("t") + "\t" + message;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txtBoxLog = new TextBox();
            base.SuspendLayout();
            this.txtBoxLog.Location = new System.Drawing.Point(12, 12);
            this.txtBoxLog.Multiline = true;
            this.txtBoxLog.Name = "txtBoxLog";
            this.txtBoxLog.ScrollBars = ScrollBars.Vertical;
            this.txtBoxLog.Size = new System.Drawing.Size(0x1dc, 0xb7);
            this.txtBoxLog.TabIndex = 0;
            base.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            base.ClientSize = new System.Drawing.Size(500, 0xcf);
            base.Controls.Add(this.txtBoxLog);
            base.Name = "RotateTest";
            this.Text = "RotateTest";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
