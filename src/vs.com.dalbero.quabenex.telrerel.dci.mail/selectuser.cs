/*
 * Dialog for choosing recipients. On load it builds a department tree with employees from the
 * database and reads custom groups from DCIMail.ini. Adding takes the selected employee node, or
 * every member of the selected group, into m_sel_list without duplicates; this works by button or
 * by double click, and double clicking a name in the list removes it. OK closes the dialog with
 * DialogResult.OK, after which the caller reads m_sel_list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using vs.com.dalbero.evdalor.telrerel.dci.ped.itf;

namespace vs.com.dalbero.quabenex.telrerel.dci.mail
{
    /// <summary>
    /// 選擇接收人: 從組織架構選人員, 或從自定義群組選整組成員
    /// </summary>
    public class selectuser : Form
    {
        private TabControl tabControl1;
        private TabPage tpDepart;
        private TabPage tpGroup;
        private TreeView treeView1;
        private ListBox lbGroup;
        private Button btnEdit;
        private Button btnRefresh;
        private Button btnAdd;
        private Button btnRemove;
        private Label label1;
        /// <summary>
        /// Selected recipient names, each held at most once, for the caller to read after the
        /// dialog closes.
        /// </summary>
        public ListBox m_sel_list;
        private Button btnOK;
        /// <summary>
        /// Maps each group name to its member names; it is rebuilt together with lbGroup on each
        /// refresh.
        /// </summary>
        private Dictionary<string, string[]> m_groups = new Dictionary<string, string[]>();

        private System.ComponentModel.IContainer components = null;

        public selectuser()
        {
            InitializeComponent();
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
            this.tabControl1 = new TabControl();
            this.tpDepart = new TabPage();
            this.treeView1 = new TreeView();
            this.tpGroup = new TabPage();
            this.lbGroup = new ListBox();
            this.btnEdit = new Button();
            this.btnRefresh = new Button();
            this.btnAdd = new Button();
            this.btnRemove = new Button();
            this.label1 = new Label();
            this.m_sel_list = new ListBox();
            this.btnOK = new Button();
            this.tabControl1.SuspendLayout();
            this.tpDepart.SuspendLayout();
            this.tpGroup.SuspendLayout();
            this.SuspendLayout();
            // tabControl1
            this.tabControl1.Controls.Add(this.tpDepart);
            this.tabControl1.Controls.Add(this.tpGroup);
            this.tabControl1.Location = new Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(230, 360);
            this.tabControl1.TabIndex = 0;
            // tpDepart
            this.tpDepart.Controls.Add(this.treeView1);
            this.tpDepart.Location = new Point(4, 22);
            this.tpDepart.Name = "tpDepart";
            this.tpDepart.Size = new Size(222, 334);
            this.tpDepart.TabIndex = 0;
            this.tpDepart.Text = "組織架構";
            this.tpDepart.UseVisualStyleBackColor = true;
            // treeView1
            this.treeView1.Dock = DockStyle.Fill;
            this.treeView1.HideSelection = false;
            this.treeView1.Location = new Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new Size(222, 334);
            this.treeView1.TabIndex = 0;
            this.treeView1.DoubleClick += new EventHandler(this.btnAdd_Click);
            // tpGroup
            this.tpGroup.Controls.Add(this.lbGroup);
            this.tpGroup.Controls.Add(this.btnEdit);
            this.tpGroup.Controls.Add(this.btnRefresh);
            this.tpGroup.Location = new Point(4, 22);
            this.tpGroup.Name = "tpGroup";
            this.tpGroup.Size = new Size(222, 334);
            this.tpGroup.TabIndex = 1;
            this.tpGroup.Text = "自定義群組";
            this.tpGroup.UseVisualStyleBackColor = true;
            // lbGroup
            this.lbGroup.Location = new Point(3, 3);
            this.lbGroup.Name = "lbGroup";
            this.lbGroup.Size = new Size(216, 292);
            this.lbGroup.TabIndex = 0;
            this.lbGroup.DoubleClick += new EventHandler(this.btnAdd_Click);
            // btnEdit
            this.btnEdit.Location = new Point(3, 303);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new Size(104, 25);
            this.btnEdit.TabIndex = 1;
            this.btnEdit.Text = "編輯群組";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
            // btnRefresh
            this.btnRefresh.Location = new Point(115, 303);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new Size(104, 25);
            this.btnRefresh.TabIndex = 2;
            this.btnRefresh.Text = "刷新";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            // btnAdd
            this.btnAdd.Location = new Point(252, 150);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(80, 25);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "添加 >>";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // btnRemove
            this.btnRemove.Location = new Point(252, 190);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new Size(80, 25);
            this.btnRemove.TabIndex = 2;
            this.btnRemove.Text = "<< 移除";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new Point(342, 16);
            this.label1.Name = "label1";
            this.label1.Size = new Size(41, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "接收人";
            // m_sel_list
            this.m_sel_list.Location = new Point(342, 34);
            this.m_sel_list.Name = "m_sel_list";
            this.m_sel_list.Size = new Size(166, 328);
            this.m_sel_list.TabIndex = 4;
            this.m_sel_list.DoubleClick += new EventHandler(this.btnRemove_Click);
            // btnOK
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(433, 382);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 25);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "確定";
            this.btnOK.UseVisualStyleBackColor = true;
            // selectuser
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(520, 419);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.m_sel_list);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "selectuser";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "選擇接收人";
            this.Load += new EventHandler(this.selectuser_Load);
            this.tabControl1.ResumeLayout(false);
            this.tpDepart.ResumeLayout(false);
            this.tpGroup.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void selectuser_Load(object sender, EventArgs e)
        {
            fillViewTree();
            btnRefresh_Click(null, null);
        }

        /// <summary>
        /// 按層填充部門, 再把員工掛到所在部門下
        /// </summary>
        private void fillViewTree()
        {
            IDCIDBAccess da = MailMemoryStone.getConnection(null);
            treeView1.Nodes.Clear();
            try
            {
                // Ordering by layer adds every parent before its children, so the Find below can
                // locate it. A missing parent makes [0] throw; the catch shows the message and the
                // tree stays as built so far.
                DataTable dt = da.executeQuery(@"
select depart_unicode,depart_name,pre_depart_unicode,depart_layer from mes1.c_depart order by depart_layer,pre_depart_unicode,depart_sort", null).Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    // Layer "0" rows become roots; each node's key is the department code and its
                    // text is the department name.
                    if (dr["depart_layer"].ToString().Trim() == "0")
                        treeView1.Nodes.Add(dr["depart_unicode"].ToString().Trim(), dr["depart_name"].ToString().Trim());
                    else
                        treeView1.Nodes.Find(dr["pre_depart_unicode"].ToString().Trim(), true)[0].Nodes.Add(dr["depart_unicode"].ToString().Trim(), dr["depart_name"].ToString().Trim());
                }

                // The join keeps only employees whose department is in c_depart.
                dt = da.executeQuery(@"
select e.emp_name,e.depart_unicode from mes1.c_emp e, mes1.c_depart cd where e.depart_unicode = cd.depart_unicode order by e.emp_name", null).Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    string sName = dr["emp_name"].ToString().Trim();
                    // The name in Tag marks an employee node; btnAdd_Click skips nodes without a
                    // Tag, so departments can't be added.
                    treeView1.Nodes.Find(dr["depart_unicode"].ToString().Trim(), true)[0].Nodes.Add(sName, sName).Tag = sName;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Releases the connection whether or not the queries failed.
                da.release();
            }
            if (treeView1.Nodes.Count != 0)
                treeView1.Nodes[0].Expand();
        }

        /// <summary>
        /// 重新讀取 DCIMail.ini 中的自定義群組 ([.群組名] 與 MailGroup=成員,成員)
        /// </summary>
        public void btnRefresh_Click(object sender, EventArgs e)
        {
            // Clearing first keeps repeated refreshes from listing groups twice.
            lbGroup.Items.Clear();
            m_groups.Clear();
            StreamReader sr = new StreamReader(MailMemoryStone.ConfigPath + "DCIMail.ini", Encoding.Default);
            string sGroup = null;
            string sLine;
            while ((sLine = sr.ReadLine()) != null)
            {
                sLine = sLine.Trim();
                if (sLine.StartsWith("[.") && sLine.EndsWith("]"))
                {
                    // For "[.Sales]" (length 8), Substring(2, 5) yields "Sales"; sGroup keeps that
                    // value until the next "[." header.
                    sGroup = sLine.Substring(2, sLine.Length - 3);
                }
                else if (sGroup != null && sLine.StartsWith("MailGroup="))
                {
                    // A second MailGroup line for the same group replaces its members but adds the
                    // name to lbGroup again.
                    m_groups[sGroup] = sLine.Substring("MailGroup=".Length).Split(',');
                    lbGroup.Items.Add(sGroup);
                }
            }
            sr.Close();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == tpDepart)
            {
                if (treeView1.SelectedNode != null && treeView1.SelectedNode.Tag != null)
                    addUser(treeView1.SelectedNode.Tag.ToString());
            }
            else if (lbGroup.SelectedItem != null)
            {
                // Members are trimmed because the split keeps spaces: "Ann, Bob" gives "Ann" and
                // "Bob".
                foreach (string sName in m_groups[lbGroup.SelectedItem.ToString()])
                    addUser(sName.Trim());
            }
        }

        private void addUser(string sName)
        {
            if (!m_sel_list.Items.Contains(sName))
                m_sel_list.Items.Add(sName);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            m_sel_list.Items.Remove(m_sel_list.SelectedItem);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            EditGroup eg = new EditGroup();
            eg.stu = this;
            // ShowDialog blocks until the group editor closes; this method does not reread the
            // groups afterwards.
            eg.ShowDialog();
        }
    }
}
