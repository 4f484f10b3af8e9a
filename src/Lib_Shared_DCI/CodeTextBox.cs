using System.Windows.Forms;

namespace Lib_Shared_DCI
{
    public class CodeTextBox : TextBox
    {
        public string Code = string.Empty;
    }
}
