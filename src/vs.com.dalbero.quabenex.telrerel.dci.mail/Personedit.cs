using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace vs.com.dalbero.quabenex.telrerel.dci.mail
{
    /// <summary>
    /// 個人頁面的新增與修改: 聯絡單 (Telephone.ini), 常用網站 (Web.ini), ToDoList (ToDoList.ini)
    /// </summary>
    public class Personedit : Form
    {
        private Label label1;
        private Label label2;
        private Label label3;
        private TextBox textBox1;
        private TextBox textBox2;
        private TextBox textBox3;
        private Button btsave;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Has to be set by the caller before saving, because btsave_Click calls its
        /// btnRefresh_Click after the file is written.
        /// </summary>
        public PersonPanel PP;
        private ListView list;
        private string mode = string.Empty;
        private string ININame = string.Empty;
        private string oldSection = string.Empty;

        public Personedit(ListView list, string mode)
        {
            InitializeComponent();
            this.list = list;
            this.mode = mode;

            if (mode.StartsWith("web"))
                ININame = "Web.ini";
            else if (mode.StartsWith("todo"))
                ININame = "ToDoList.ini";
            else
                ININame = "Telephone.ini";

            //欄位名稱取自列表的欄頭
            label1.Text = list.Columns[0].Text;
            label2.Text = list.Columns[1].Text;
            // With two columns the third field is hidden, and the save loop and the join both stop
            // at the column count, so textBox3 is ignored.
            if (list.Columns.Count == 3)
            {
                label3.Text = list.Columns[2].Text;
            }
            else
            {
                label3.Visible = false;
                textBox3.Visible = false;
            }

            if (mode.EndsWith("update"))
            {
                //修改: 先顯示勾選項的內容
                ListViewItem li = list.CheckedItems[0];
                // The values come from CheckedItems[0], so update mode needs at least one checked
                // item.
                textBox1.Text = li.SubItems[0].Text;
                textBox2.Text = li.SubItems[1].Text;
                // Rebuilds the stored header exactly, e.g. "[Ann★123]", so that saving can find
                // and replace it.
                oldSection = "[" + li.SubItems[0].Text + "★" + li.SubItems[1].Text;
                if (list.Columns.Count == 3)
                {
                    textBox3.Text = li.SubItems[2].Text;
                    oldSection += "★" + li.SubItems[2].Text;
                }
                oldSection += "]";
                this.Text = "修改";
            }
            else
            {
                this.Text = "新增";
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.textBox1 = new TextBox();
            this.textBox2 = new TextBox();
            this.textBox3 = new TextBox();
            this.btsave = new Button();
            this.SuspendLayout();
            // label1
            this.label1.Location = new Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Size = new Size(60, 21);
            this.label1.TabIndex = 0;
            this.label1.TextAlign = ContentAlignment.MiddleRight;
            // textBox1
            this.textBox1.Location = new Point(78, 18);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(250, 21);
            this.textBox1.TabIndex = 1;
            // label2
            this.label2.Location = new Point(12, 50);
            this.label2.Name = "label2";
            this.label2.Size = new Size(60, 21);
            this.label2.TabIndex = 2;
            this.label2.TextAlign = ContentAlignment.MiddleRight;
            // textBox2
            this.textBox2.Location = new Point(78, 50);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Size(250, 21);
            this.textBox2.TabIndex = 3;
            // label3
            this.label3.Location = new Point(12, 82);
            this.label3.Name = "label3";
            this.label3.Size = new Size(60, 21);
            this.label3.TabIndex = 4;
            this.label3.TextAlign = ContentAlignment.MiddleRight;
            // textBox3
            this.textBox3.Location = new Point(78, 82);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new Size(250, 21);
            this.textBox3.TabIndex = 5;
            // btsave
            this.btsave.Location = new Point(253, 116);
            this.btsave.Name = "btsave";
            this.btsave.Size = new Size(75, 25);
            this.btsave.TabIndex = 6;
            this.btsave.Text = "保存";
            this.btsave.UseVisualStyleBackColor = true;
            this.btsave.Click += new EventHandler(this.btsave_Click);
            // Personedit
            this.AcceptButton = this.btsave;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(344, 153);
            this.Controls.Add(this.btsave);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Personedit";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        //保存: 新增接在最後, 修改替換勾選項, 然後刷新個人頁面
        private void btsave_Click(object sender, EventArgs e)
        {
            Label[] labels = { label1, label2, label3 };
            string[] s = { textBox1.Text.Trim(), textBox2.Text.Trim(), textBox3.Text.Trim() };
            for (int i = 0; i < list.Columns.Count; i++)
            {
                if (s[i] == "")
                {
                    MessageBox.Show(labels[i].Text + "不能為空！");
                    return;
                }
            }
            // With two columns and fields "Ann", "123", "", this gives "[Ann★123]"; the third slot
            // is left out.
            string section = "[" + string.Join("★", s, 0, list.Columns.Count) + "]";

            try
            {
                StreamReader sr = new StreamReader(MailMemoryStone.ConfigPath + ININame, Encoding.Default);
                string text = sr.ReadToEnd().Trim();
                sr.Close();

                if (mode.EndsWith("new"))
                {
                    if (text == "")
                        text = section;
                    else
                        text = text + "\r\n" + section;
                }
                else
                {
                    // Replace changes every occurrence of the old header text anywhere in the
                    // file; if none is found, the file is written back unchanged.
                    text = text.Replace(oldSection, section);
                }

                StreamWriter sw = new StreamWriter(MailMemoryStone.ConfigPath + ININame, false, Encoding.Default);
                sw.Write(text);
                sw.Close();

                // On success the list reloads and the form closes; on any error the message is
                // shown and the form stays open.
                PP.btnRefresh_Click(sender, e);
                this.Close();
            }
            catch (Exception e2)
            {
                MessageBox.Show(e2.Message);
            }
        }
    }
}
