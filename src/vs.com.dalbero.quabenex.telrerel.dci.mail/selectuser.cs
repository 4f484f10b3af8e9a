using System;
using System.Windows.Forms;

namespace vs.com.dalbero.quabenex.telrerel.dci.mail
{
    public class selectuser : Form
    {
        public ListBox m_sel_list = new ListBox();

        public void btnRefresh_Click(object sender, EventArgs e)
        {
        }
    }
}
