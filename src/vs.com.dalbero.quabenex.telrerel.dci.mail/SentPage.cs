/*
 * Wraps a SendMail list in a tab page titled "發件箱". InitializeComponent creates it docked to fill
 * the page. The constructor then hands it the shared tab control and registers the page with the
 * Form1 three parents above that control.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace vs.com.dalbero.quabenex.telrerel.dci.mail
{
    public class SentPage : TabPage
    {
        private System.ComponentModel.Container components = null;
        public TabControl m_tabControl;
        public SendMail SM;

        public SentPage(TabControl tabControl)
        {
            this.m_tabControl = tabControl;
            InitializeComponent();

            this.Text = "發件箱";
            SM.m_tabControl = this.m_tabControl;
            ((Form1)m_tabControl.Parent.Parent.Parent).trackTabPage(this);
        }

        /// <summary>
        /// Delegates to the hosted SendMail, so callers can reload the sent list through the page.
        /// </summary>
        public void fill_send_list()
        {
            SM.fill_send_list();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.SM = new SendMail();
            this.SuspendLayout();
            // SendMail control.
            this.SM.Dock = DockStyle.Fill;
            this.SM.Location = new Point(0, 0);
            this.SM.Size = new Size(688, 445);
            this.SM.TabIndex = 0;
            this.Controls.Add(this.SM);
            // this
            this.Size = new Size(688, 445);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
