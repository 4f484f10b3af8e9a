using System.Windows.Forms;

namespace vs.com.dalbero.quabenex.telrerel.dci.mail
{
    public class Personedit : Form
    {
        public PersonPanel PP;

        public Personedit(ListView list, string mode)
        {
        }
    }
}
