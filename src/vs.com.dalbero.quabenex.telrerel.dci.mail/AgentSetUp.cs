using System.Windows.Forms;
using Lib_Shared_DCI;

namespace vs.com.dalbero.quabenex.telrerel.dci.mail
{
    public class AgentSetUp : Form
    {
        public CodeTextBox txtEmpNo = new CodeTextBox();
        public AgentMain agentmain;
    }
}
