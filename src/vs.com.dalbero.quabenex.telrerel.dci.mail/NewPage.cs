/*
 * Wraps a NewMail editor in a tab page. InitializeComponent creates the editor with the tab title
 * and docks it to fill the page. The constructor then gives the editor the shared tab control and
 * registers the page with the Form1 three parents above that control. The public properties reach
 * straight through to the editor's fields.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace vs.com.dalbero.quabenex.telrerel.dci.mail
{
    public class NewPage : TabPage
    {
        private System.ComponentModel.Container components = null;
        public string sTabText;
        public TabPage tpIncurred;
        public TabControl m_tabControl;
        NewMail NM;

        public NewPage(TabControl tabControl, string sTabText)
        {
            this.m_tabControl = tabControl;
            this.sTabText = sTabText;
            // InitializeComponent creates NM, so it has to run before NM is touched below.
            InitializeComponent();

            // A null title shows "新郵件" on the tab, but NM still received the null when
            // InitializeComponent created it.
            this.Text = (sTabText == null) ? "新郵件" : sTabText;
            NM.m_tabControl = this.m_tabControl;
            ((Form1)m_tabControl.Parent.Parent.Parent).trackTabPage(this);
        }

        public string sDepentMailID
        {
            get { return NM.sDepentMailID; }
            set { NM.sDepentMailID = value; }
        }

        public TextBox m_target { get { return NM.m_target; } }

        public TextBox m_subject { get { return NM.m_subject; } }

        public RichTextBox rich_memo { get { return NM.rich_memo; } }

        public ListView m_file_list { get { return NM.m_file_list; } }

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
            this.NM = new NewMail(this.sTabText);
            this.SuspendLayout();
            // NewMail control.
            this.NM.Dock = DockStyle.Fill;
            this.NM.Location = new Point(0, 0);
            this.NM.Size = new Size(688, 445);
            this.NM.TabIndex = 0;
            this.Controls.Add(this.NM);
            // this
            this.Size = new Size(688, 445);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
