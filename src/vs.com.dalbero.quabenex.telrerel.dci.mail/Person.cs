/*
 * A tab page filled by a PersonPanel that registers itself with the Form1 owning its tab control.
 * The title is the given text, or "New" when it is null, which is what the one-argument
 * constructor passes. PP only exists after InitializeComponent, so that call must stay before any
 * use of PP.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace vs.com.dalbero.quabenex.telrerel.dci.mail
{
    public class Person : TabPage
    {
        private System.ComponentModel.Container components = null;
        public string sTabText;
        public TabPage tpIncurred;
        public TabControl m_tabControl;
        PersonPanel PP;
        
        public Person(TabControl tabControl)
            :this(tabControl, null)
        {
        }

        /// <summary>
        /// The tab control must sit three Parent levels below a Form1. Otherwise the cast throws
        /// InvalidCastException, and a null control or missing parent throws
        /// NullReferenceException.
        /// </summary>
        public Person(TabControl tabControl, string sTabText)
        {
            this.m_tabControl = tabControl;
            this.sTabText = sTabText;
            InitializeComponent();

            this.Text = (sTabText == null) ? "New" : sTabText;
            PP.Parent = this;
            PP.m_tabControl = this.m_tabControl;
            ((Form1)m_tabControl.Parent.Parent.Parent).trackTabPage(this);
        }

         protected override void Dispose( bool disposing )
         {
             if( disposing )
             {
                 if (components != null) 
				{
				    components.Dispose();
				}
             }
             base.Dispose( disposing );
         }
         #region Component Designer generated code
         /// <summary>
         /// Required method for Designer support - do not modify 
         /// the contents of this method with the code editor.
         /// </summary>
         private void InitializeComponent()
         {
             this.PP = new PersonPanel();
             this.SuspendLayout();
             // PersonPanel control.
             this.PP.Dock = DockStyle.Fill;
             this.PP.Location = new Point(0, 0);
             this.PP.Size = new Size(688, 445);
             this.PP.TabIndex = 0;
             this.Controls.Add(this.PP);
             // this
             this.Size = new Size(688, 445);
             this.ResumeLayout(false);
         }
         #endregion
    }
}
