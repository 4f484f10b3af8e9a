/*
 * Wraps a ReadMail viewer in a tab page titled "讀郵件". InitializeComponent creates the viewer
 * docked to fill the page. The constructor then hands it the shared tab control and registers the
 * page with the Form1 three parents above that control.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace vs.com.dalbero.quabenex.telrerel.dci.mail
{
    public class ReadPage : TabPage
    {
        private System.ComponentModel.Container components = null;
        public TabPage tpIncurred;
        public TabControl m_tabControl;
        /// <summary>
        /// Public, so other code can reach the hosted viewer directly.
        /// </summary>
        public ReadMail RM;

        public ReadPage(TabControl tabControl)
        {
            this.m_tabControl = tabControl;
            InitializeComponent();

            this.Text = "讀郵件";
            RM.m_tabControl = this.m_tabControl;
            ((Form1)m_tabControl.Parent.Parent.Parent).trackTabPage(this);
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
            this.RM = new ReadMail();
            this.SuspendLayout();
            // ReadMail control.
            this.RM.Dock = DockStyle.Fill;
            this.RM.Location = new Point(0, 0);
            this.RM.Size = new Size(688, 445);
            this.RM.TabIndex = 0;
            this.Controls.Add(this.RM);
            // this
            this.Size = new Size(688, 445);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
