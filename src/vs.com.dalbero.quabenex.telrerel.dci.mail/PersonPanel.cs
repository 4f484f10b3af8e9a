/*
 * PersonPanel is a user control with four personal data areas: contacts, frequent websites, a
 * to-do list and a notepad, each stored in a file under MailMemoryStone.ConfigPath. The loaders
 * read section names through INIReader.getSectionNames, split each on ★ and put the parts into a
 * list view's columns; the notepad reads its file as one block of text. New and edit buttons open
 * a Personedit window, passing a list view, a mode string and, through PP, this panel. Delete
 * buttons rewrite their file by cutting the bracketed headers of checked rows out of its text,
 * then reload that list. The picture boxes toggle one area to fill the control, using four bool
 * fields, and SizeChanged keeps the areas at half sizes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

namespace vs.com.dalbero.quabenex.telrerel.dci.mail
{
    public partial class PersonPanel : UserControl
    {
        public PersonPanel()
        {
            InitializeComponent();
        }
        //1.退出
        private void xpButton1_Click(object sender, EventArgs e)
        {
            ((Form1)m_tabControl.Parent.Parent.Parent).detrackTabPage((TabPage)this.Parent);
            // The page is passed to detrackTabPage on Form1 first, then this.Parent is removed
            // from m_tabControl, and last lklbperson is enabled again. The casts need m_tabControl
            // to be set, the control three parents above it to be a Form1, and this panel's parent
            // to be a TabPage.
            m_tabControl.Controls.Remove(this.Parent);
            ((Form1)m_tabControl.Parent.Parent.Parent).lklbperson.Enabled = true;
        } 
        //2.刷新
        public void btnRefresh_Click(object sender, EventArgs e)
        {
            // Each loader catches its own exceptions and shows the message, so a failure in one
            // area does not stop the later ones from loading.
            contectload();
            webload();
            todolistload();
            txtload();
        }

        /// <summary>
        /// Wired to Load in InitializeComponent and runs the same four loaders in the same order as
        /// Refresh.
        /// </summary>
        public void PersonPanel_Load(object sender, EventArgs e)
        {
            contectload();
            webload();
            todolistload();
            txtload();

        }
        //3.通讯录信息
        //通讯录数据加载
        private void contectload()
        { 
            try { 
            // 通讯录数据加载
            listViewcontect.Items.Clear();
            // The file name is appended directly to ConfigPath; no separator is added here.
            string ININame = MailMemoryStone.ConfigPath + "Telephone.ini";
                string[] SectionNames = INIReader.getSectionNames(ININame);
            for (int i = 0; i < SectionNames.Length; i++)
            {
                // Empty names are skipped, and so is any name that does not split into exactly
                // three parts. For example "A★123★Road" gives name A, phone 123 and address Road,
                // while "A★123" is not shown.
                if (SectionNames[i].ToString() != "" &&
                    SectionNames[i].Split(Convert.ToChar("★")).Length == 3)
                {
                    string[] s = SectionNames[i].Split(Convert.ToChar("★"));
                    // The ListViewItem(string[]) constructor makes the first element the item text
                    // and the rest subitems, so the parts land in the columns in their order.
                    ListViewItem li = new ListViewItem(s);
                    listViewcontect.Items.Add(li);
                }
            }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        //4.常用网址信息加载
        private void webload()
        {
            try{
            //加载常用网址数据
            listViewweb.Items.Clear();
            string ININame = MailMemoryStone.ConfigPath + "Web.ini";
                string[] SectionNames = INIReader.getSectionNames(ININame);
            for (int i = 0; i < SectionNames.Length; i++)
            {
                // Same rule as the contacts: exactly three ★ parts, shown as site, address and
                // account.
                if (SectionNames[i].ToString() != "" && SectionNames[i].Split(Convert.ToChar("★")).Length == 3)
                {
                    string[] s = SectionNames[i].Split(Convert.ToChar("★"));
                    ListViewItem li = new ListViewItem(s);
                    listViewweb.Items.Add(li);
                }
            }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        //五：todo任务列表加载
        private void todolistload()
        {
            try{            
            //操作过程 清理读取工作目录赋值当前目录
            string curDic = System.AppDomain.CurrentDomain.BaseDirectory; //当前Exe目录
            // The process working directory is set to the executable's folder, so if ConfigPath is
            // relative it resolves there. This change holds for the whole process, not just this
            // control.
            System.Environment.CurrentDirectory = curDic;//清理读取工作目录
           
            //加载todo任务数据
            listViewtodolist.Items.Clear();
            string ININame = MailMemoryStone.ConfigPath + "ToDoList.ini";
                string[] SectionNames = INIReader.getSectionNames(ININame);
            for (int i = 0; i < SectionNames.Length; i++)
            {
                // To-do entries need exactly two ★ parts, time and content, e.g. "09:00★meeting".
                if (SectionNames[i].ToString() != "" && SectionNames[i].Split(Convert.ToChar("★")).Length == 2)
                {
                    string[] s = SectionNames[i].Split(Convert.ToChar("★"));
                    ListViewItem li = new ListViewItem(s);
                    listViewtodolist.Items.Add(li);
                }
            }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }
        //txt文章记事本记载
        private void txtload() 
        {           
            try{      
            //获取工作目录
                string curDic = System.AppDomain.CurrentDomain.BaseDirectory; //当前Exe目录            
                System.Environment.CurrentDirectory = curDic;//改变工作目录
                // The file is read with StreamReader's default encoding. Trim drops leading and
                // trailing whitespace, including the line break that bttxtsave_Click writes.
                StreamReader sr = new StreamReader(MailMemoryStone.ConfigPath + "Txt.ini");
                string text = sr.ReadToEnd().ToString().Trim();//可以不加：重复代码
                sr.Close();
                textBox1.Text = text;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }
        //文章记事本编辑事件
        private void bttxtedit_Click(object sender, EventArgs e)
        {
            textBox1.Enabled = true;
        }
        //文章记事本保存信息事件
        private void bttxtsave_Click(object sender, EventArgs e)
        {
            try
            {
                string txt = textBox1.Text;
                // This constructor overwrites Txt.ini. WriteLine adds a trailing line break, which
                // txtload trims off on the next load.
                StreamWriter sw = new StreamWriter(MailMemoryStone.ConfigPath + "Txt.ini");
                sw.WriteLine(txt);
                sw.Close();
                MessageBox.Show("保存成功！");
            }
            catch (Exception e2)
            {
                MessageBox.Show(e2.Message);
            }
        }

        //通讯录新增按钮事件
        private void btcnew_Click(object sender, EventArgs e)
        {
            // Show is modeless and returns at once, so nothing here reloads the list. PP gives the
            // Personedit window a reference back to this panel.
            Personedit fi = new Personedit(listViewcontect, "cnew");
            fi.PP = this;
            fi.Show();
        }
        //通讯录更新按钮事件
        private void btcedit_Click(object sender, EventArgs e)
        {
            // Editing works on checked rows, not selected ones, and needs exactly one. Zero or
            // several checked rows show a message and leave the file untouched.
            if (listViewcontect.CheckedItems.Count == 0)
            {
                MessageBox.Show("請選中一項");
                return;
            }
            if (listViewcontect.CheckedItems.Count > 1)
            {
                MessageBox.Show("本功能不支持多選");
                return;
            }
            
            Personedit fi = new Personedit(listViewcontect, "cupdate");
            fi.PP = this;
            fi.Show();
        }
        //通讯录删除按钮事件
        private void btcdelete_Click(object sender, EventArgs e)
        {
            if (listViewcontect.CheckedItems.Count == 0)
            {
                MessageBox.Show("請選中一項");
                return;
            }
            // Cancel returns without reading or writing Telephone.ini.
            DialogResult result = MessageBox.Show("您確定要刪除嗎？", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
            if (result == DialogResult.OK)
            {
                //检查一项和多项选择以后 物理文件还存在主观上理解为刷新失败
                StreamReader sr = new StreamReader(MailMemoryStone.ConfigPath + "Telephone.ini", Encoding.Default);
                // The whole file is read with Encoding.Default and trimmed, then written back
                // later with the same encoding.
                string text = sr.ReadToEnd().ToString().Trim();//可以不加：重复代码
                sr.Close();
                //定义 [track_01:5★303★303] 与[track_01:20★303★303]的区别
                string str = string.Empty;
                string track_name = string.Empty;
                string track_receive = string.Empty;
                string track_copy = string.Empty;
                try
                {
                    // When every row is checked, the file text is simply emptied. Otherwise each
                    // checked row's three trimmed fields are joined with ★ into its bracketed
                    // header, and that header plus one adjacent line break is cut from the text.
                    if (listViewcontect.Items.Count != listViewcontect.CheckedItems.Count)
                    {
                        for (int i = 0; i < listViewcontect.CheckedItems.Count; i++)
                        {
                            track_name = listViewcontect.CheckedItems[i].SubItems[0].Text.Trim();
                            track_receive = listViewcontect.CheckedItems[i].SubItems[1].Text.Trim();
                            track_copy = listViewcontect.CheckedItems[i].SubItems[2].Text.Trim();
                            //如果是第一行读取 item第一行与最后一行也是非全选的情况下索引是从0开始的
                            if (!listViewcontect.Items[0].Checked || listViewcontect.CheckedItems[i].Index == listViewcontect.Items.Count - 1)//添加一行即将索引变化; 最后一行之后没有换行
                            {
                                // The line break before the header is removed when the first row
                                // is unchecked or this row is the last row. For a row with the
                                // fields A, 1 and X, the text "\r\n[A★1★X]" is removed. When the
                                // first row is checked and this row is not the last, "[A★1★X]\r\n"
                                // is removed instead.
                                str = "\r\n[" + track_name + "★" + track_receive + "★" + track_copy + "]";
                            }
                            else
                            {//不是最后一行
                                if (listViewcontect.Items.Count != 1)
                                    str = "[" + track_name + "★" + track_receive + "★" + track_copy + "]\r\n";
                                else
                                    //只有一行的情况下 默认是选择的
                                    str = "[" + track_name + "★" + track_receive + "★" + track_copy + "]";
                            }
                            // Replace removes every exact match, so several entries with the same
                            // fields are removed together.
                            text = text.Replace(str, "");
                        }
                    }
                    else
                    {
                        text = "";
                    }

                    // Passing false overwrites the file. contectload then rebuilds the list from
                    // the new text, which also clears all checks.
                    StreamWriter sw = new StreamWriter(MailMemoryStone.ConfigPath + "Telephone.ini", false, Encoding.Default);
                    sw.Write(text);
                    sw.Close();
                    contectload();
                }
                catch (Exception e2)
                {
                    MessageBox.Show(e2.Message);
                }
            }
            else
                return;
        }
        //6.todolist新增按钮事件
        private void bttnew_Click(object sender, EventArgs e)
        {
            Personedit fi = new Personedit(listViewtodolist, "todonew");
            fi.PP = this;
            fi.Show();
        }
        //todolist更新按钮事件
        private void bttupdate_Click(object sender, EventArgs e)
        {
            // Same rule as the contacts: exactly one checked to-do row.
            if (listViewtodolist.CheckedItems.Count == 0)
            {
                MessageBox.Show("請選中一項");
                return;
            }
            if (listViewtodolist.CheckedItems.Count > 1)
            {
                MessageBox.Show("本功能不支持多選");
                return;
            }
            Personedit fi = new Personedit(listViewtodolist, "todoupdate");
            fi.PP = this;
            fi.Show();
        }
        //todolist删除按钮事件
        private void bttdelete_Click(object sender, EventArgs e)
        {
            if (listViewtodolist.CheckedItems.Count == 0)
            {
                MessageBox.Show("請選中一項");
                return;
            }

            DialogResult result = MessageBox.Show("您確定要刪除嗎？", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
            if (result == DialogResult.OK)
            {
                StreamReader sr = new StreamReader(MailMemoryStone.ConfigPath + "ToDoList.ini", Encoding.Default);
                string text = sr.ReadToEnd().ToString().Trim();//可以不加：重复代码
                sr.Close();
                //定义 [track_01:5★5★5] 与[track_01:20★5★5]的区别
                string str = string.Empty;
                string track_name = string.Empty;
                string track_receive2 = string.Empty;
                try
                {
                    // Same removal scheme as the contacts, but headers have two fields, e.g.
                    // "[09:00★meeting]".
                    if (listViewtodolist.Items.Count != listViewtodolist.CheckedItems.Count)
                    {
                        for (int i = 0; i < listViewtodolist.CheckedItems.Count; i++)
                        {
                            track_name = listViewtodolist.CheckedItems[i].SubItems[0].Text.Trim();
                            track_receive2 = listViewtodolist.CheckedItems[i].SubItems[1].Text.Trim();
                            //如果是第一行读取 item第一行与最后一行也是非全选的情况下索引是从0开始的
                            if (!listViewtodolist.Items[0].Checked || listViewtodolist.CheckedItems[i].Index == listViewtodolist.Items.Count - 1)//添加一行即将索引变化; 最后一行之后没有换行
                            {
                                // Example: a checked last row 09:00/meeting removes
                                // "\r\n[09:00★meeting]" from the text.
                                str = "\r\n[" + track_name + "★" + track_receive2 + "]";
                            }
                            else
                            {
                                if (listViewtodolist.Items.Count != 1)//不是最后一行也不能老大自己一个人的时候
                                    str = "[" + track_name + "★" + track_receive2 + "]\r\n";
                                else
                                    str = "[" + track_name + "★" + track_receive2 + "]";
                            }
                            text = text.Replace(str, "");
                        }
                    }
                    else
                    {
                        text = "";
                    }

                    StreamWriter sw = new StreamWriter(MailMemoryStone.ConfigPath + "ToDoList.ini", false, Encoding.Default);
                    sw.Write(text);
                    sw.Close();
                    todolistload();
                }
                catch (Exception e2)
                {
                    MessageBox.Show(e2.Message);
                }

            }
            else
                return;
        }
       
        //4.常用网址信息加载
        //web新增按钮
        private void btwebnew_Click(object sender, EventArgs e)
        {
            // Mode "webnew" with the website list view.
            Personedit fi = new Personedit(listViewweb, "webnew");
            fi.PP = this;
            fi.Show();
        }
        //web编辑按钮
        private void btwebupdate_Click(object sender, EventArgs e)
        {
            // Exactly one checked website row is needed.
            if (listViewweb.CheckedItems.Count == 0)
            {
                MessageBox.Show("請選中一項");
                return;
            }
            if (listViewweb.CheckedItems.Count > 1)
            {
                MessageBox.Show("本功能不支持多選");
                return;
            }
            Personedit fi = new Personedit(listViewweb, "webupdate");
            fi.PP = this;
            fi.Show();
        }
        //web删除按钮
        private void btwebdelete_Click(object sender, EventArgs e)
        {
            if (listViewweb.CheckedItems.Count == 0)
            {
                MessageBox.Show("請選中一項");
                return;
            }

            DialogResult result = MessageBox.Show("您確定要刪除嗎？", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
            if (result == DialogResult.OK)
            {
                StreamReader sr = new StreamReader(MailMemoryStone.ConfigPath + "Web.ini", Encoding.Default);
                string text = sr.ReadToEnd().ToString().Trim();//可以不加：重复代码
                sr.Close();
                //定义 [track_01:5★303★303] 与[track_01:20★303★303]的区别
                string str = string.Empty;
                string track_name = string.Empty;
                string track_receive3 = string.Empty;
                string track_copy3 = string.Empty;
                try
                {
                    // Web headers use three fields: site, address and account.
                    if (listViewweb.Items.Count != listViewweb.CheckedItems.Count)
                    {
                        for (int i = 0; i < listViewweb.CheckedItems.Count; i++)
                        {
                            track_name = listViewweb.CheckedItems[i].SubItems[0].Text.Trim();
                            track_receive3 = listViewweb.CheckedItems[i].SubItems[1].Text.Trim();
                            track_copy3 = listViewweb.CheckedItems[i].SubItems[2].Text.Trim();
                            //如果是第一行读取 item第一行与最后一行也是非全选的情况下索引是从0开始的
                            if (!listViewweb.Items[0].Checked || listViewweb.CheckedItems[i].Index == listViewweb.Items.Count - 1)//添加一行即将索引变化; 最后一行之后没有换行
                            {
                                str = "\r\n[" + track_name + "★" + track_receive3 + "★" + track_copy3 + "]";
                            }
                            else
                            {//不是最后一行
                                if (listViewweb.Items.Count != 1)
                                    str = "[" + track_name + "★" + track_receive3 + "★" + track_copy3 + "]\r\n";
                                else
                                    //只有一行的情况下 默认是选择的
                                    str = "[" + track_name + "★" + track_receive3 + "★" + track_copy3 + "]";
                            }
                            text = text.Replace(str, "");
                        }
                    }
                    else
                    {
                        text = "";
                    }
                    StreamWriter sw = new StreamWriter(MailMemoryStone.ConfigPath + "Web.ini", false, Encoding.Default);
                    sw.Write(text);
                    sw.Close();
                    // Reload after rewriting Web.ini.
                    webload();
                }
                catch (Exception e2)
                {
                    MessageBox.Show(e2.Message);
                }
            }
            else
                return;
        }
        //web网址双击激发事件
        private void listViewweb_DoubleClick(object sender, EventArgs e)
        {
            // Double click acts on the selected row, not on checked rows. SubItems[1] is the
            // address column.
            if (listViewweb.SelectedItems.Count == 0)
                return;
            string path = listViewweb.SelectedItems[0].SubItems[1].Text;
            if (path.Contains("http://") == false && path.Contains("https://") == false)
            {
                path = "http://" + path;
            }
            // Clearing the check keeps the opened row out of CheckedItems, which the edit and
            // delete buttons use.
            listViewweb.SelectedItems[0].Checked = false;//不然一直要点击两次            
            Process.Start(path);//打开网址
        }
        //七：区域大小变化事件
        private void PersonPanel_SizeChanged(object sender, EventArgs e)
        {
            // Each area takes half the space. For example, at 970 wide panelleft gets 485 and
            // panelright fills the rest. With panelleft at 643 tall, panelconnect gets 321 and the
            // to-do panel fills the remainder.
            panelleft.Width = paneltop.Width / 2;
            panelconnect.Height = panelleft.Height / 2;
            panelweb.Height = panelright.Height / 2;
        }
        //最大化面板事件
        //1最大化联系信息
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            // When c is true the layout is normal, so this click makes contacts fill the left
            // panel and the left panel fill the control, hiding the other areas. The next click
            // restores the Top and Left docks and shows the hidden panels.
            if (c == true)
            {
                panelconnect.Dock = DockStyle.Fill;
                panelleft.Dock = DockStyle.Fill;
                panelright.Hide();
                paneltodolist.Hide();
                c = false;
            }
            else
            {
                panelconnect.Dock = DockStyle.Top;
                panelleft.Dock = DockStyle.Left;
                panelright.Show();
                paneltodolist.Show();
                c = true;
            }
        }
        //2最大化常用网址
        private void pictureBox2_Click(object sender, EventArgs e)
        {
            // Maximizing the websites docks panelweb to Fill and hides the left margin strip, the
            // whole left side and the notepad. Restoring docks it back to Top.
            if (w == true)
            {
                panelweb.Dock = DockStyle.Fill;
                panelwebleft.Hide();
                panelleft.Hide();
                paneltxt.Hide();
                w = false;
            }
            else
            {
                panelweb.Dock = DockStyle.Top;
                panelwebleft.Show();
                panelleft.Show();
                paneltxt.Show();
                w = true;
            }
        }
        //3最大化todolist
        private void pictureBox3_Click(object sender, EventArgs e)
        {
            // The to-do panel is already Fill inside panelleft, so hiding panelconnect and
            // panelright and filling panelleft is enough to give it the whole control.
            if (to == true)
            {
                panelleft.Dock = DockStyle.Fill;
                paneltodolisttop.Hide();
                panelright.Hide();
                panelconnect.Hide();
                to = false;
            }
            else
            {
                panelleft.Dock = DockStyle.Left;
                paneltodolisttop.Show();
                panelright.Show();
                panelconnect.Show();
                to = true;
            }
        }
        //4最大化记事本
        private void pictureBox4_Click(object sender, EventArgs e)
        {
            // panelright is docked Fill in InitializeComponent, so setting Fill changes nothing
            // visible and restoring only has to show the hidden panels.
            if (tx == true)
            {
                panelright.Dock = DockStyle.Fill;
                paneltxttop.Hide();
                paneltxtleft.Hide();
                panelleft.Hide();
                panelweb.Hide();
                tx = false;
            }
            else
            {
                paneltxttop.Show();
                paneltxtleft.Show();
                panelleft.Show();
                panelweb.Show();
                tx = true;
            }
        }
        //8.todo list排序
        private void listViewtodolist_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // ListView.Sorting orders rows by item text, which here is the time column, whichever
            // header is clicked. Clicks alternate between descending order and file order.
            if (order)
            {
                listViewtodolist.Sorting = SortOrder.Descending;
                order = false;
            }
            else
            {
                listViewtodolist.Sorting = SortOrder.None;
                // Setting Sorting to None does not reorder the items already in the list, so the
                // list is reloaded to get file order back.
                todolistload();
                order = true;
            }
        }

        /// <summary>
        /// true means the contacts area is in the normal layout and the next click on pictureBox1
        /// maximizes it.
        /// </summary>
        bool c = true;
        /// <summary>
        /// Same meaning for the website area and pictureBox2.
        /// </summary>
        bool w = true;
        /// <summary>
        /// Same meaning for the to-do area and pictureBox3.
        /// </summary>
        bool to = true;
        /// <summary>
        /// Same meaning for the notepad and pictureBox4.
        /// </summary>
        bool tx = true;
        /// <summary>
        /// true means the next header click sorts descending; false means it restores file order.
        /// </summary>
        Boolean order = true;
    }
}
