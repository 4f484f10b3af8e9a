using System.Windows.Forms;

namespace Lib_Shared_DCI
{
    /// <summary>
    /// 代碼文本框: Text 顯示名稱, Code 保存對應的代碼
    /// </summary>
    public class CodeTextBox : TextBox
    {
        public string Code = string.Empty;
    }
}
