/*
 * Lets a user build named mail groups from a tree of departments and employees and saves them as
 * sections of DCIMail.ini under MailMemoryStone.ConfigPath. On load the department tree is built
 * layer by layer from mes1.c_depart, employees from mes1.c_emp are hung under their departments,
 * and the ini text is parsed into the index-aligned lists depart (group names) and emp (raw member
 * text). The picture-box buttons and double-clicks move employee names between the tree and
 * grouplist. The last button runs create, update or delete according to the selected tab. Each of
 * these rewrites the whole ini file, calls stu.btnRefresh_Click and closes the form.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OracleClient;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using vs.com.dalbero.evdalor.telrerel.dci.ped.itf;

#endregion

namespace vs.com.dalbero.quabenex.telrerel.dci.mail
{
    public class EditGroup : Form
    {
        public ListBox grouplist;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private PictureBox pictureBox3;
        private PictureBox pictureBox4;
        private PictureBox pictureBox5;
        private Button btSearch;
        private TreeView treeView1;
        private DataTable dt;
        private TabControl tabControl1;
        private TabPage tpNew;
        private TabPage tpUpdate;
        private Label label1;
        private TextBox textBox1;
        private TabPage tpDelete;
        private ComboBox GroupEdit;
        private Label label2;
        private ComboBox GroupDelete;
        private Label label3;
        private Label label4;
        private Label label5;
        /// <summary>
        /// Accumulator for the recursive FindNode(TreeNode) overload; FillGroupAll clears it before
        /// each collection, because the recursion only appends.
        /// </summary>
        private List<TreeNode> tnode = new List<TreeNode>();
        private string strAllDepart = string.Empty;
        private string globleArrChild = string.Empty;
        private Container components = null;
        /// <summary>
        /// Connection, command and adapter are the shared objects from OracleDBservice;
        /// fillViewTreeUsers opens and closes the connection itself.
        /// </summary>
        OracleConnection conn;
        OracleCommand comm;
        OracleDataAdapter adp;
        /// <summary>
        /// Parallel to depart: emp[i] holds the comma-separated members of group depart[i], as
        /// ReadConfig parsed them from the ini text.
        /// </summary>
        List<string> emp = new List<string>();
        List<string> depart = new List<string>();
        int count = 0;
        string strSql = string.Empty;
        public selectuser stu;

        public EditGroup()
        {
            conn = OracleDBservice.conn;
            comm = OracleDBservice.comm;
            adp = OracleDBservice.adp;
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EditGroup));
            this.grouplist = new ListBox();
            this.pictureBox1 = new PictureBox();
            this.pictureBox2 = new PictureBox();
            this.pictureBox3 = new PictureBox();
            this.pictureBox4 = new PictureBox();
            this.pictureBox5 = new PictureBox();
            this.btSearch = new Button();
            this.treeView1 = new TreeView();
            this.tabControl1 = new TabControl();
            this.tpNew = new TabPage();
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.tpUpdate = new TabPage();
            this.GroupEdit = new ComboBox();
            this.label2 = new Label();
            this.tpDelete = new TabPage();
            this.GroupDelete = new ComboBox();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((ISupportInitialize)(this.pictureBox5)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tpNew.SuspendLayout();
            this.tpUpdate.SuspendLayout();
            this.tpDelete.SuspendLayout();
            this.SuspendLayout();
            // 
            // grouplist
            // 
            this.grouplist.BorderStyle = BorderStyle.None;
            this.grouplist.ItemHeight = 12;
            this.grouplist.Location = new Point(319, 82);
            this.grouplist.Name = "grouplist";
            this.grouplist.Size = new Size(201, 480);
            this.grouplist.TabIndex = 3;
            this.grouplist.MouseDoubleClick += new MouseEventHandler(this.grouplist_MouseDoubleClick);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = Color.Transparent;
            this.pictureBox1.Image = ((Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new Point(254, 103);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(26, 26);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 9;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new EventHandler(this.pictureBox1_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = Color.Transparent;
            this.pictureBox2.Image = ((Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new Point(254, 193);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(26, 26);
            this.pictureBox2.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBox2.TabIndex = 10;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Click += new EventHandler(this.pictureBox2_Click);
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = Color.Transparent;
            this.pictureBox3.Image = ((Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new Point(254, 283);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new Size(26, 26);
            this.pictureBox3.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBox3.TabIndex = 11;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Click += new EventHandler(this.pictureBox3_Click);
            // 
            // pictureBox4
            // 
            this.pictureBox4.BackColor = Color.Transparent;
            this.pictureBox4.Image = ((Image)(resources.GetObject("pictureBox4.Image")));
            this.pictureBox4.Location = new Point(254, 376);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new Size(26, 26);
            this.pictureBox4.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBox4.TabIndex = 12;
            this.pictureBox4.TabStop = false;
            this.pictureBox4.Click += new EventHandler(this.pictureBox4_Click);
            // 
            // pictureBox5
            // 
            this.pictureBox5.BackColor = Color.Transparent;
            this.pictureBox5.Image = ((Image)(resources.GetObject("pictureBox5.Image")));
            this.pictureBox5.Location = new Point(254, 476);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new Size(26, 26);
            this.pictureBox5.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBox5.TabIndex = 13;
            this.pictureBox5.TabStop = false;
            this.pictureBox5.Click += new EventHandler(this.pictureBox5_Click);
            // 
            // btSearch
            // 
            this.btSearch.BackColor = Color.Transparent;
            this.btSearch.FlatAppearance.BorderColor = Color.Gainsboro;
            this.btSearch.FlatAppearance.BorderSize = 0;
            this.btSearch.FlatStyle = FlatStyle.Flat;
            this.btSearch.ForeColor = Color.Transparent;
            this.btSearch.Location = new Point(522, 45);
            this.btSearch.Name = "btSearch";
            this.btSearch.Size = new Size(10, 10);
            this.btSearch.TabIndex = 17;
            this.btSearch.Text = "button1";
            this.btSearch.UseVisualStyleBackColor = false;
            // 
            // treeView1
            // 
            this.treeView1.BorderStyle = BorderStyle.None;
            this.treeView1.Location = new Point(23, 184);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new Size(205, 368);
            this.treeView1.TabIndex = 18;
            this.treeView1.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseDoubleClick);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpNew);
            this.tabControl1.Controls.Add(this.tpUpdate);
            this.tabControl1.Controls.Add(this.tpDelete);
            this.tabControl1.Location = new Point(23, 82);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(205, 100);
            this.tabControl1.TabIndex = 19;
            this.tabControl1.SelectedIndexChanged += new EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tpNew
            // 
            this.tpNew.Controls.Add(this.label1);
            this.tpNew.Controls.Add(this.textBox1);
            this.tpNew.Location = new Point(4, 21);
            this.tpNew.Name = "tpNew";
            this.tpNew.Padding = new Padding(3);
            this.tpNew.Size = new Size(197, 75);
            this.tpNew.TabIndex = 0;
            this.tpNew.Text = "新增";
            this.tpNew.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(6, 18);
            this.label1.Name = "label1";
            this.label1.Size = new Size(137, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "請輸入新增的群組名稱：";
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(3, 44);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(183, 20);
            this.textBox1.TabIndex = 0;
            // 
            // tpUpdate
            // 
            this.tpUpdate.Controls.Add(this.GroupEdit);
            this.tpUpdate.Controls.Add(this.label2);
            this.tpUpdate.Location = new Point(4, 21);
            this.tpUpdate.Name = "tpUpdate";
            this.tpUpdate.Padding = new Padding(3);
            this.tpUpdate.Size = new Size(197, 75);
            this.tpUpdate.TabIndex = 1;
            this.tpUpdate.Text = "修改";
            this.tpUpdate.UseVisualStyleBackColor = true;
            // 
            // GroupEdit
            // 
            this.GroupEdit.DropDownStyle = ComboBoxStyle.DropDownList;
            this.GroupEdit.Location = new Point(3, 44);
            this.GroupEdit.Name = "GroupEdit";
            this.GroupEdit.Size = new Size(183, 20);
            this.GroupEdit.TabIndex = 1;
            this.GroupEdit.SelectedIndexChanged += new EventHandler(this.GroupEdit_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(6, 18);
            this.label2.Name = "label2";
            this.label2.Size = new Size(101, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "請選擇修改群組：";
            // 
            // tpDelete
            // 
            this.tpDelete.Controls.Add(this.GroupDelete);
            this.tpDelete.Controls.Add(this.label3);
            this.tpDelete.Location = new Point(4, 21);
            this.tpDelete.Name = "tpDelete";
            this.tpDelete.Padding = new Padding(3);
            this.tpDelete.Size = new Size(197, 75);
            this.tpDelete.TabIndex = 2;
            this.tpDelete.Text = "刪除";
            this.tpDelete.UseVisualStyleBackColor = true;
            // 
            // GroupDelete
            // 
            this.GroupDelete.DropDownStyle = ComboBoxStyle.DropDownList;
            this.GroupDelete.FormattingEnabled = true;
            this.GroupDelete.Location = new Point(3, 44);
            this.GroupDelete.Name = "GroupDelete";
            this.GroupDelete.Size = new Size(183, 20);
            this.GroupDelete.TabIndex = 1;
            this.GroupDelete.SelectedIndexChanged += new EventHandler(this.GroupDelete_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(6, 18);
            this.label3.Name = "label3";
            this.label3.Size = new Size(101, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "請選擇刪除群組：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = Color.Transparent;
            this.label4.Location = new Point(86, 55);
            this.label4.Name = "label4";
            this.label4.Size = new Size(53, 12);
            this.label4.TabIndex = 20;
            this.label4.Text = "部門成員";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = Color.Transparent;
            this.label5.Location = new Point(392, 55);
            this.label5.Name = "label5";
            this.label5.Size = new Size(53, 12);
            this.label5.TabIndex = 21;
            this.label5.Text = "群組成員";
            // 
            // EditGroup
            // 
            this.AcceptButton = this.btSearch;
            this.AutoScaleBaseSize = new Size(5, 15);
            this.AutoScroll = true;
            this.AutoSize = true;
            this.BackColor = SystemColors.Control;
            this.BackgroundImage = ((Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(545, 580);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.btSearch);
            this.Controls.Add(this.pictureBox5);
            this.Controls.Add(this.pictureBox4);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.grouplist);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Edituser";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "自定義群組";
            this.Load += new EventHandler(this.Edituser_Load);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            ((ISupportInitialize)(this.pictureBox2)).EndInit();
            ((ISupportInitialize)(this.pictureBox3)).EndInit();
            ((ISupportInitialize)(this.pictureBox4)).EndInit();
            ((ISupportInitialize)(this.pictureBox5)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tpNew.ResumeLayout(false);
            this.tpNew.PerformLayout();
            this.tpUpdate.ResumeLayout(false);
            this.tpUpdate.PerformLayout();
            this.tpDelete.ResumeLayout(false);
            this.tpDelete.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Order matters: fillViewTreeUsers looks up department nodes by key, so the department
        /// tree must already exist, and ReadConfig fills the combo boxes whose indexes are later
        /// used on emp.
        /// </summary>
        private void Edituser_Load(object sender, EventArgs e)
        {
            fillViewTreeDepart();
            fillViewTreeUsers();
            ReadConfig();
        }

        public void fillViewTreeDepart()
        {
            IDCIDBAccess da = MailMemoryStone.getConnection(null);
            treeView1.Nodes.Clear();
            try
            {
                // Root departments (layer 0) are added with image 3 and keyed by depart_unicode,
                // so layer-1 rows can reach their parent through the collection's string indexer.
                DataTable dt = da.executeQuery(@"
select depart_unicode,depart_name,pre_depart_unicode,depart_layer,depart_sort from mes1.c_depart where depart_layer='0' order by pre_depart_unicode,depart_sort", null).Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    treeView1.Nodes.Add(dr["depart_unicode"].ToString().Trim(), dr["depart_name"].ToString().Trim(), 3, 3);
                }

                dt = da.executeQuery(@"
select depart_unicode,depart_name,pre_depart_unicode,depart_layer,depart_sort from mes1.c_depart where depart_layer='1' order by pre_depart_unicode,depart_sort", null).Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    // Nodes[key] searches only the root collection; if the parent key is absent it
                    // yields null and the resulting exception ends the build in the catch block,
                    // leaving a partial tree.
                    treeView1.Nodes[dr["pre_depart_unicode"].ToString().Trim()].Nodes.Add(dr["depart_unicode"].ToString().Trim(), dr["depart_name"].ToString().Trim(), 2, 2);
                }
                dt = da.executeQuery(@"
select depart_unicode,depart_name,pre_depart_unicode,depart_layer,depart_sort from mes1.c_depart where depart_layer='2' order by pre_depart_unicode,depart_sort", null).Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    // Layer-2 parents sit one level down, so Find searches recursively; with no
                    // match, [0] throws and the remaining rows are skipped. Images 2 and 3 mark
                    // departments, which FindNode(TreeNode) relies on to tell them from employees.
                    treeView1.Nodes.Find(dr["pre_depart_unicode"].ToString().Trim(), true)[0].Nodes.Add(dr["depart_unicode"].ToString().Trim(), dr["depart_name"].ToString().Trim(), 2, 2);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // The access object is released in finally whether or not a query failed.
                da.release();
                da = null;
            }
        }

        /// <summary>
        /// Depth-first, pre-order search of a subtree by node Name (the key given at Add); returns
        /// the first match, or null when tnParent is null or nothing matches.
        /// </summary>
        private TreeNode FindNode(TreeNode tnParent, string strValue)
        {
            if (tnParent == null) return null;

            if (tnParent.Name == strValue) return tnParent;

            TreeNode tnRet = null;
            foreach (TreeNode tn in tnParent.Nodes)
            {
                tnRet = FindNode(tn, strValue);
                if (tnRet != null) break;
            }
            return tnRet;
        }

        //填充員工
        public void fillViewTreeUsers()
        {
            // Image 0 marks online employees and image 1 all others; both are below 2, which is
            // how FindNode(TreeNode) recognises employee leaves.
            int img = 0;
            comm.Parameters.Clear();
            dt = new DataTable();
            if (conn.State == ConnectionState.Closed)
            {
                conn.Open();
            }
            comm.Connection = conn;
            try
            {
                // Sorting by ONLINE_FLAG descending adds online employees first, so they appear
                // above the others inside each department.
                strSql =
                    "SELECT   e.emp_name, e.ONLINE_FLAG, cd.depart_name,cd.PRE_DEPART_UNICODE,cd.DEPART_UNICODE    FROM mes1.c_emp e, mes1.c_depart cd   WHERE e.depart_unicode = cd.depart_unicode ORDER BY e.ONLINE_FLAG DESC";
                comm.CommandType = CommandType.Text;
                comm.CommandText = strSql;
                adp.SelectCommand = comm;
                adp.Fill(dt);
                count = treeView1.Nodes[0].Nodes.Count;
                // Employee nodes are keyed by emp_name, so this first pass removes any node whose
                // key equals an employee name before they are re-added. The search covers only the
                // first root's subtree.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    var _tree = FindNode(treeView1.Nodes[0], dt.Rows[i][0].ToString().Trim());
                    if (_tree != null)
                        _tree.Remove();
                }
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // The flag is compared as text, so only the exact value "1" counts as online.
                    if (dt.Rows[i][1].ToString() == "1")
                    {
                        // When the employee's own department is not under the first root, the node
                        // goes to the parent department instead. If that parent is also missing,
                        // FindNode returns null and the exception stops the loop.
                        if (FindNode(this.treeView1.Nodes[0], dt.Rows[i]["DEPART_UNICODE"].ToString().Trim()) == null)
                            FindNode(this.treeView1.Nodes[0], dt.Rows[i]["PRE_DEPART_UNICODE"].ToString().Trim()).Nodes.Add(dt.Rows[i][0].ToString(), dt.Rows[i][0].ToString(), img, img);
                        else
                            FindNode(this.treeView1.Nodes[0], dt.Rows[i]["DEPART_UNICODE"].ToString().Trim()).Nodes.Add(dt.Rows[i][0].ToString(), dt.Rows[i][0].ToString(), img, img);
                    }
                    else
                    {
                        if (FindNode(this.treeView1.Nodes[0], dt.Rows[i]["DEPART_UNICODE"].ToString().Trim()) == null)
                            FindNode(this.treeView1.Nodes[0], dt.Rows[i]["PRE_DEPART_UNICODE"].ToString().Trim()).Nodes.Add(dt.Rows[i][0].ToString(), dt.Rows[i][0].ToString(), 1, 1);
                        else
                            FindNode(this.treeView1.Nodes[0], dt.Rows[i]["DEPART_UNICODE"].ToString().Trim()).Nodes.Add(dt.Rows[i][0].ToString(), dt.Rows[i][0].ToString(), 1, 1);
                    }
                }
            }
            catch (Exception ex)
            {
                // The connection is closed on failure here and again, only if still open, in
                // finally.
                conn.Close();
                MessageBox.Show(ex.Message);
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
            if (treeView1.Nodes.Count != 0)
                treeView1.Nodes[0].Expand();


        }

        /// <summary>
        /// Collects into tnode every leaf whose image index is below 2, i.e. employee nodes.
        /// Department nodes (images 2 and 3) are only recursed into, so an empty department adds
        /// nothing. It returns the same shared list it fills.
        /// </summary>
        private List<TreeNode> FindNode(TreeNode tn)
        {
            if (tn == null) return null;
            if (tn.Nodes.Count == 0 && tn.ImageIndex < 2) // 2, 3 為部門
                tnode.Add(tn);
            else
            {
                for (int i = 0; i < tn.Nodes.Count; i++)
                {
                    FindNode(tn.Nodes[i]);
                }
            }

            return tnode;
        }

        private void FillGroupAll(TreeNode tn)
        {
            if (tn == null) return;
            // The list is cleared first because FindNode appends to whatever tnode already holds.
            tnode.Clear();
            tnode = FindNode(tn);
            if (tnode == null) return;
            // With an empty list every name is added directly; otherwise names already present are
            // skipped, so adding a department twice makes no duplicates.
            if (grouplist.Items.Count == 0)
            {
                for (int j = 0; j < tnode.Count; j++)
                {
                    // TreeNode.ToString() returns "TreeNode: " followed by the text; removing 9
                    // characters leaves " ABC" for "TreeNode: ABC", and Trim drops the space.
                    grouplist.Items.Add(tnode[j].ToString().Remove(0, 9).Trim());
                }
            }
            else
            {
                for (int j = 0; j < tnode.Count; j++)
                {
                    if (!grouplist.Items.Contains(tnode[j].ToString().Remove(0, 9).Trim()))
                        grouplist.Items.Add(tnode[j].ToString().Remove(0, 9).Trim());
                }
            }
        }

        private void pictureBox1_Click(object sender, EventArgs e)  //将左边选中的节点成员对象添加到右面控件中
        {
            FillGroupAll(treeView1.SelectedNode);//参数为选择节点
        }

        private void pictureBox2_Click(object sender, EventArgs e)  //将左边所有节点成员对象添加到右面控件中
        {
            // Only the first root node and its subtree are collected, not any other roots.
            FillGroupAll(treeView1.Nodes[0]);//参数为所有节点
        }

        private void pictureBox3_Click(object sender, EventArgs e)  //将右边删除一个已添加的节点成员
        {
            grouplist.Items.Remove(grouplist.SelectedItem);
        }

        private void pictureBox4_Click(object sender, EventArgs e)   //将右边成员对象全部清除
        {
            grouplist.Items.Clear();
        }

        private void pictureBox5_Click(object sender, EventArgs e)
        {
            // The tab indexes follow the order the pages were added: 0 is tpNew, 1 tpUpdate, 2
            // tpDelete.
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    NewClick();
                    break;
                case 1:
                    UpdateClick();
                    break;
                case 2:
                    DeleteClick();
                    break;
            }
        }

        /// <summary>
        /// 新增
        /// </summary>
        private void NewClick()
        {
            try
            {
                // Each group is stored as a section "[.Name]" followed by "MailGroup=" and the
                // comma-joined members, e.g. name T with members A and B appends
                // "\r\n[.T]\r\nMailGroup=A,B\r\n".
                string headText = "\r\n[." + textBox1.Text.Trim() + "]\r\nMailGroup=";
                string strEmp = string.Empty;

                for (int i = 0; i < grouplist.Items.Count; i++)
                {
                    strEmp = strEmp + grouplist.Items[i].ToString() + ",";
                }
                if (strEmp == "" || textBox1.Text.Trim() == "")
                {
                    MessageBox.Show("請添加群組名稱和成員!");
                    return;
                }
                // depart holds names parsed at load without the leading dot, so the typed name is
                // compared in the same form.
                if (depart.Contains(textBox1.Text.Trim()))
                {
                    MessageBox.Show("該群組名已存在!");
                    return;
                }
                sr = new StreamReader(MailMemoryStone.ConfigPath + "DCIMail.ini", Encoding.Default);
                // The existing text is trimmed before the new section is appended, and Remove
                // drops the trailing comma left by the join loop.
                string strReturn = sr.ReadToEnd().ToString().Trim() + headText + strEmp.Remove(strEmp.Length - 1) + "\r\n";
                sr.Close();
                sw = new StreamWriter(MailMemoryStone.ConfigPath + "DCIMail.ini", false, Encoding.Default);
                sw.WriteLine(strReturn);
                sw.Close();
                MessageBox.Show("新增成功!");
                // The caller's form held in stu is notified through its btnRefresh_Click so it can
                // reload before this form closes.
                stu.btnRefresh_Click(null, null);
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 修改
        /// </summary>
        private void UpdateClick()
        {
            try
            {
                if (GroupEdit.Text.ToString().Trim() == "")
                {
                    MessageBox.Show("請選擇要修改的群組!");
                    return;
                }
                sr = new StreamReader(MailMemoryStone.ConfigPath + "DCIMail.ini", Encoding.Default);
                string resule = sr.ReadToEnd().ToString().Trim();
                // This local depart hides the field; the field list of group names is reached as
                // this.depart below.
                string depart = GroupEdit.Text.ToString().Trim();
                string empL = string.Empty;
                string sendstr = string.Empty;
                string backstr = string.Empty;
                sr.Close();
                int index = 0;
                // Finds the selected name's index in this.depart so emp[index] gives its old
                // members; the combo is a drop-down list filled from depart, so its text is
                // normally one of them.
                for (int i = 0; i < this.depart.Count; i++)
                {
                    if (this.depart[i].ToString() != GroupEdit.Text.ToString().Trim())
                        continue;
                    index = i;
                    break;
                }
                // Trimming strips the "\r\n" that SplitBetween leaves at the end of every member
                // text except the last, so the old value matches the file text exactly.
                empL = emp[index].ToString().Trim();
                if (grouplist.Items.Count == 0)
                {
                    MessageBox.Show("請添加小組成員!");
                    return;
                }
                for (int i = 0; i < grouplist.Items.Count; i++)
                {
                    sendstr = sendstr + grouplist.Items[i].ToString() + ",";
                }
                // Replaces the whole "[.name]\r\nMailGroup=old" block with the new member list;
                // the match is on exact text, so the section must look the way NewClick writes it.
                backstr = resule.Replace("[." + depart + "]\r\nMailGroup=" + empL, "[." + depart + "]\r\nMailGroup=" + sendstr.Substring(0, sendstr.Length - 1));
                sw = new StreamWriter(MailMemoryStone.ConfigPath + "DCIMail.ini", false, Encoding.Default);
                sw.WriteLine(backstr);
                sw.Close();
                MessageBox.Show("修改成功!");
                stu.btnRefresh_Click(null, null);
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 刪除
        /// </summary>
        private void DeleteClick()
        {
            if (GroupDelete.Text == "")
            {
                MessageBox.Show("請選擇要刪除的群組!");
                return;
            }
            DialogResult dg = MessageBox.Show("您確定要刪除嗎？", "",
                     System.Windows.Forms.MessageBoxButtons.OKCancel,
                     System.Windows.Forms.MessageBoxIcon.Warning);
            if (dg != DialogResult.OK)
                return;
            try
            {
                sr = new StreamReader(MailMemoryStone.ConfigPath + "DCIMail.ini", Encoding.Default);
                string resule = sr.ReadToEnd().ToString().Trim();
                string depart = GroupDelete.Text.ToString().Trim();
                sr.Close();
                int index = 0;
                for (int i = 0; i < this.depart.Count; i++)
                {
                    if (this.depart[i].ToString() != GroupDelete.Text.ToString().Trim())
                        continue;
                    index = i;
                    break;
                }
                var empL = emp[index].ToString().Trim();
                string sendstr, backstr;
                // The removed text is chosen by position: a first section that is followed by
                // others takes its trailing "\r\n" with it. A first-and-only or last section is
                // removed bare. A middle section takes its leading "\r\n", e.g. deleting B from
                // A,B,C removes "\r\n[.B]\r\nMailGroup=...".
                if (index == 0 && index != this.depart.Count - 1)
                {
                    sendstr = "[." + depart + "]\r\nMailGroup=" + empL + "\r\n";
                }
                else if (index == 0 || index == this.depart.Count - 1)
                {
                    sendstr = "[." + depart + "]\r\nMailGroup=" + empL;
                }
                else
                {
                    sendstr = "\r\n[." + depart + "]\r\nMailGroup=" + empL;
                }
                backstr = resule.Replace(sendstr, "");
                sw = new StreamWriter(MailMemoryStone.ConfigPath + "DCIMail.ini", false, Encoding.Default);
                sw.WriteLine(backstr);
                sw.Close();
                MessageBox.Show("刪除成功!");
                stu.btnRefresh_Click(null, null);
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Reader and writer are kept in fields and reopened and closed by each method that touches
        /// DCIMail.ini.
        /// </summary>
        private StreamReader sr;
        private StreamWriter sw;
        private string ConfigPath = MailMemoryStone.ConfigPath + "Depart.ini";

        /// <summary>
        /// Returns the substrings between each startChar and the following endChar; ReadConfig uses
        /// it both for group names and for member lists.
        /// </summary>
        private List<string> SplitBetween(string str, char startChar, char endChar)
        {
            List<string> strList = new List<string>();
            List<int> li1 = new List<int>();  //存储[.位置
            List<int> li2 = new List<int>();  //存储]位置

            for (int i = 0; i < str.Length; i++)
            {
                //找出[.位置
                if (str.Substring(i, 1).Equals(startChar.ToString()))
                    li1.Add(i);
            }

            // Ends are only searched after the first start, so at least one startChar must exist;
            // with none, li1[0] throws ArgumentOutOfRangeException.
            for (int i = li1[0] + 1; i < str.Length; i++)
            {
                //找出]位置
                if (str.Substring(i, 1).Equals(endChar.ToString()))
                    li2.Add(i);

            }

            //获取字符串
            if (li1.Count > li2.Count)
            {
                // More starts than ends means the last start has no closing char, so its text runs
                // to the end of the string; +1 skips only the start char. For '=' and '[' this
                // yields each member list with its trailing newline, and the last list ends at the
                // end of the file.
                for (int i = 0; i < li2.Count; i++)
                {
                    strList.Add(str.Substring(li1[i] + 1, li2[i] - li1[i] - 1));
                }
                strList.Add(str.Substring(li1[li1.Count - 1] + 1, str.Length - li1[li1.Count - 1] - 1));
            }
            else
            {
                // Equal counts: +2 skips the start char and the char after it, so "[.T]" yields
                // "T". Extra end chars beyond li1.Count are ignored.
                for (int i = 0; i < li1.Count; i++)
                {
                    strList.Add(str.Substring(li1[i] + 2, li2[i] - li1[i] - 2));
                }
            }

            return strList;
        }

        /// <summary>
        /// For "[.A]\r\nMailGroup=x,y\r\n[.B]\r\nMailGroup=z" this yields depart = {A, B} and emp =
        /// {"x,y\r\n", "z"}. Both combos get the names in the same order, so their SelectedIndex
        /// indexes emp directly. Blank text leaves both lists and both combos empty.
        /// </summary>
        private void ReadConfig()
        {
            sr = new StreamReader(MailMemoryStone.ConfigPath + "DCIMail.ini", Encoding.Default);
            string text = sr.ReadToEnd();
            if (text.Trim() != "")
            {
                depart = SplitBetween(text, '[', ']');
                emp = SplitBetween(text, '=', '[');
                for (int i = 0; i < depart.Count; i++)
                {
                    GroupEdit.Items.Add(depart[i]);
                    GroupDelete.Items.Add(depart[i]);
                }
                sr.Close();
                return;
            }
            sr.Close();
        }

        private void GroupEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            int value = GroupEdit.SelectedIndex;
            // Splitting on commas and trimming each part also removes the trailing newline on the
            // last member of non-final groups; the selected group's members replace grouplist.
            string[] _stus = emp[value].Split(',');
            this.grouplist.Items.Clear();
            for (int i = 0; i < _stus.Length; i++)
            {
                this.grouplist.Items.Add(_stus[i].ToString().Trim());
            }
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new tab starts with an empty list. The update tab keeps the list that GroupEdit
            // filled. The delete tab only shows the members, so the tree, list and add-all button
            // are disabled.
            if (tabControl1.SelectedIndex == 0)
            {
                this.grouplist.Items.Clear();
                this.treeView1.Enabled = true;
                this.grouplist.Enabled = true;
                this.pictureBox2.Enabled = true;
            }
            if (tabControl1.SelectedIndex == 1)
            {
                this.treeView1.Enabled = true;
                this.grouplist.Enabled = true;
                this.pictureBox2.Enabled = true;
            }
            if (tabControl1.SelectedIndex == 2)
            {
                this.grouplist.Enabled = false;
                this.treeView1.Enabled = false;
                this.grouplist.Enabled = false;
                this.pictureBox2.Enabled = false;
            }
        }

        private void GroupDelete_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same as GroupEdit_SelectedIndexChanged: shows the chosen group's members, which the
            // delete tab then displays without allowing edits.
            int value = GroupDelete.SelectedIndex;
            string[] _stus = emp[value].Split(',');
            this.grouplist.Items.Clear();
            for (int i = 0; i < _stus.Length; i++)
            {
                this.grouplist.Items.Add(_stus[i].ToString().Trim());
            }
        }

        private void grouplist_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-clicking removes the selected member, as pictureBox3 does.
            grouplist.Items.Remove(grouplist.SelectedItem);
        }

        private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Double-clicking a node adds its employees, as pictureBox1 does, with the same
            // duplicate check.
            FillGroupAll(treeView1.SelectedNode);
        }
    }
}
