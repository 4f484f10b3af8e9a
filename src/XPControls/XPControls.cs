/*
 * Two custom controls. A flat button paints its own vertical gradient, border, left-hand icon and
 * centered text. A panel can register itself with a designer container.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace vs.com.dalbero.quabenex.telrerel.dci.XPControls
{
    /// <summary>
    /// XP 風格按鈕: 漸層底色, 藍色邊框, 圖示在左, 文字置中
    /// </summary>
    public class XPButton : Button
    {
        public XPButton()
        {
            this.FlatStyle = FlatStyle.Flat;
        }

        /// <summary>
        /// base.OnPaint is not called, so neither the stock button face nor Paint event handlers
        /// run.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle rc = this.ClientRectangle;
            using (LinearGradientBrush bg = new LinearGradientBrush(rc, Color.White, Color.FromArgb(214, 208, 197), LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(bg, rc);
            }
            ControlPaint.DrawBorder(e.Graphics, rc, Color.FromArgb(0, 60, 116), ButtonBorderStyle.Solid);
            if (this.Image != null)
            {
                // The icon sits 4 px from the left and is centered vertically: a 16 px image on a
                // 23 px button is drawn at y = (23 - 16) / 2 = 3.
                e.Graphics.DrawImage(this.Image, 4, (rc.Height - this.Image.Height) / 2);
            }
            using (StringFormat sf = new StringFormat())
            using (SolidBrush fg = new SolidBrush(this.Enabled ? this.ForeColor : SystemColors.GrayText))
            {
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                // Text is centered over the whole client area, not the space right of the icon,
                // and disabled buttons use the system gray text color.
                e.Graphics.DrawString(this.Text, this.Font, fg, rc, sf);
            }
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

        /// <summary>
        /// Adding the panel to the container ties its disposal to the container's.
        /// </summary>
        public XPPanel(IContainer container)
        {
            container.Add(this);
        }
    }
}
