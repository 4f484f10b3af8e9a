using System.ComponentModel;
using System.Windows.Forms;

namespace vs.com.dalbero.quabenex.telrerel.dci.XPControls
{
    /// <summary>
    /// XP 風格按鈕
    /// </summary>
    public class XPButton : Button
    {
        public XPButton()
        {
            this.FlatStyle = FlatStyle.Flat;
            this.UseVisualStyleBackColor = true;
        }
    }

    /// <summary>
    /// XP 風格面板
    /// </summary>
    public class XPPanel : Panel
    {
        public XPPanel()
        {
        }

        public XPPanel(IContainer container)
        {
            container.Add(this);
        }
    }
}
