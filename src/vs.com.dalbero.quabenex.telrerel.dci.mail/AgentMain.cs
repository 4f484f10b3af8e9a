/*
 * A Windows Forms window that lists the role-proxy records of one employee number and, when the
 * logged-in user is that same employee, lets them add, delete and refresh those records. It uses
 * the command, connection and adapter objects held by OracleDBservice. Each query method opens the
 * connection if it is closed, resets the command's text and parameters, fills a new DataTable
 * through the adapter and closes the connection in a finally block. fill_agent_list rebuilds the
 * ListView from the query result. Delete reads key values back out of that ListView's hidden
 * columns and then calls fill_agent_list again. New opens an AgentSetUp form and gives it a
 * reference to this window.
 */
namespace vs.com.dalbero.quabenex.telrerel.dci.mail {
    using Lib_Shared_DCI;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.OracleClient;
    using System.Drawing;
    using System.Windows.Forms;
    using XPControls;

    public class AgentMain : Form {
        /// <summary>
        /// These three fields reference the same objects held by OracleDBservice, so the command's
        /// text and parameters may hold values from an earlier caller and are reset before every
        /// query.
        /// </summary>
        private OracleCommand comm;
        private OracleConnection conn;
        private OracleDataAdapter adp;
        private AgentSetUp agentsetup;
        private ExcuteSql es;
        private ListView agent_list;
        private IContainer components = null;
        private Panel panel1;
        private XPButton btnNew;
        private XPButton btnDelete;
        private XPButton btnRefresh;
        /// <summary>
        /// The employee whose proxy records are listed; it is bound to :emp_no in every branch of
        /// the list query.
        /// </summary>
        private string strEmpNo = string.Empty;
        private string strSql = string.Empty;

        public AgentMain(string _strEmpNo) {
            this.comm = OracleDBservice.comm;
            this.conn = OracleDBservice.conn;
            this.adp = OracleDBservice.adp;
            this.strEmpNo = _strEmpNo;
            this.InitializeComponent();
        }

        /// <summary>
        /// Show is modeless and returns at once, so the prefill lines below still run on the open
        /// AgentSetUp. The employee field gets the logged-in user's id and a name from getMyName,
        /// which makes its own database round trip.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e) {
            this.agentsetup = new AgentSetUp();
            this.agentsetup.Show();
            this.agentsetup.txtEmpNo.Code = MailMemoryStone.emp_id;
            this.agentsetup.txtEmpNo.Text = this.getMyName();
            this.agentsetup.agentmain = this;
        }

        /// <summary>
        /// The four UNION ALL branches join the proxy table to the department, business, project
        /// and project-district tables on belong_type_unicode. The first column tags each row with
        /// its source. The columns come out as 0 type label, 1 belong code, 2 type name, 3 emp_no,
        /// 4 name, 5 proxy_emp_no, 6 proxy name, 7 role code, 8 role name, 9 level, 10 level text,
        /// 11 valid flag and 12 valid text. Level 0, 1 and 2 become the first, second and third
        /// labels, and any other value becomes the fourth.
        /// </summary>
        public void fill_agent_list() {
            string str = string.Empty;
            DataTable dt = new DataTable();
            // This open happens outside the try, so a failed open goes to the caller and not to
            // the message box.
            if (this.conn.State == ConnectionState.Closed) {
                this.conn.Open();
            }
            this.comm.Connection = this.conn;
            try {
                str = "SELECT DISTINCT '部門' 所屬類型, crp.belong_type_unicode, depart_name 類型名稱,        crp.emp_no, ce.emp_name 員工姓名, crp.proxy_emp_no,      (SELECT emp_name       FROM mes1.c_emp      WHERE emp_no = crp.proxy_emp_no) 代理人姓名,     crp.eit_role_unicode, cr.eit_role_name 行政角色名稱, crp.proxy_level,    DECODE (crp.proxy_level,         0, '第一代理人',    1, '第二代理人',      2, '第三代理人',      '第四代理人'     ) 代理級別,    crp.proxy_valid_flag,     DECODE (crp.proxy_valid_flag, 0, '無效', '有效') 代理有效標識    FROM mes1.c_eit_role_proxy crp,      mes1.c_emp ce,      mes1.c_eit_role cr,     mes1.c_depart cd   WHERE ce.emp_no = crp.emp_no    AND cr.eit_role_unicode = crp.eit_role_unicode   AND crp.belong_type_unicode = cd.depart_unicode and ce.emp_no=:emp_no   UNION ALL   SELECT DISTINCT '業務' 所屬類型, crp.belong_type_unicode, cbc.business_name 類型名稱,     crp.emp_no, ce.emp_name 員工姓名, crp.proxy_emp_no,     (SELECT emp_name     FROM mes1.c_emp    WHERE emp_no = crp.proxy_emp_no) 代理人姓名,     crp.eit_role_unicode, cr.eit_role_name 行政角色名稱, crp.proxy_level,    DECODE (crp.proxy_level,      0, '第一代理人',      1, '第二代理人',      2, '第三代理人',       '第四代理人'      ) 代理級別,    crp.proxy_valid_flag,    DECODE (crp.proxy_valid_flag, 0, '無效', '有效' ) 代理有效標識    FROM mes1.c_eit_role_proxy crp,    mes1.c_emp ce,    mes1.c_eit_role cr,   mes1.c_business_config cbc    WHERE ce.emp_no = crp.emp_no   AND cr.eit_role_unicode = crp.eit_role_unicode     AND cbc.business_code = crp.belong_type_unicode and ce.emp_no=:emp_no   UNION ALL   SELECT DISTINCT '專案' 所屬類型, crp.belong_type_unicode, cep.project_name 類型名稱,     crp.emp_no, ce.emp_name 員工姓名, crp.proxy_emp_no,     (SELECT emp_name      FROM mes1.c_emp    WHERE emp_no = crp.proxy_emp_no) 代理人姓名,     crp.eit_role_unicode, cr.eit_role_name 行政角色名稱, crp.proxy_level,     DECODE (crp.proxy_level,      0, '第一代理人',   1, '第二代理人',       2, '第三代理人',      '第四代理人'    ) 代理級別,     crp.proxy_valid_flag,    DECODE (crp.proxy_valid_flag, 0, '無效', '有效') 代理有效標識     FROM mes1.c_eit_role_proxy crp,     mes1.c_emp ce,     mes1.c_eit_role cr,    mes1.c_eit_project cep    WHERE ce.emp_no = crp.emp_no    AND cr.eit_role_unicode = crp.eit_role_unicode   AND cep.project_unicode = crp.belong_type_unicode and ce.emp_no=:emp_no   UNION ALL   SELECT DISTINCT '專案區' 所屬類型, crp.belong_type_unicode,      cpd.project_district_name 類型名稱, crp.emp_no, ce.emp_name 員工姓名,   crp.proxy_emp_no, (SELECT emp_name     FROM mes1.c_emp   WHERE emp_no = crp.proxy_emp_no)                   代理人姓名,      crp.eit_role_unicode, cr.eit_role_name 行政角色名稱, crp.proxy_level,    DECODE (crp.proxy_level,      0, '第一代理人',   1, '第二代理人',   2, '第三代理人',   '第四代理人'     ) 代理級別,   crp.proxy_valid_flag,   DECODE (crp.proxy_valid_flag, 0, '無效', '有效' ) 代理有效標識   FROM mes1.c_eit_role_proxy crp,    mes1.c_emp ce,         mes1.c_eit_role cr,        mes1.c_eit_project_district cpd     WHERE ce.emp_no = crp.emp_no      AND cr.eit_role_unicode = crp.eit_role_unicode   AND cpd.project_district_unicode = crp.belong_type_unicode and ce.emp_no=:emp_no";
                this.comm.CommandType = CommandType.Text;
                this.comm.CommandText = str;
                // Clearing stops a parameter left by getMyName or another user of the command from
                // being bound again.
                this.comm.Parameters.Clear();
                this.comm.Parameters.Add("emp_no", this.strEmpNo);
                this.adp.SelectCommand = this.comm;
                this.adp.Fill(dt);
                this.agent_list.Items.Clear();
                this.agent_list.BeginUpdate();
                // The headers are rebuilt from the query's column aliases, so changing an alias
                // changes the visible header text.
                this.agent_list.Columns.Clear();
                for (int i = 0; i < dt.Columns.Count; i++) {
                    this.agent_list.Columns.Add(dt.Columns[i].ColumnName);
                }
                for (int j = 0; j < dt.Rows.Count; j++) {
                    // Column 0 becomes the item text and columns 1 onward become sub-items. As a
                    // result SubItems[k] matches DataTable column k, which the delete handler
                    // depends on.
                    ListViewItem item = new ListViewItem(dt.Rows[j][0].ToString());
                    this.agent_list.Items.Add(item);
                    for (int k = 1; k < dt.Columns.Count; k++) {
                        item.SubItems.Add(dt.Rows[j][k].ToString());
                    }
                }
                // The odd columns 1 to 11 hold codes and are hidden with width 0, while the even
                // columns 2 to 12 hold readable text at width 90. For example, h=7 hides the role
                // code and h=8 shows the role name. Column 0 keeps its default width. The loop
                // needs at least 13 columns, and the query returns exactly 13.
                for (int h = 1; h < 13; h++) {
                    if ((h % 2) == 1) {
                        this.agent_list.Columns[h].Width = 0;
                    } else {
                        this.agent_list.Columns[h].Width = 90;
                    }
                }
                this.agent_list.EndUpdate();
            } catch (Exception exception) {
                MessageBox.Show(exception.ToString());
            } finally {
                if (this.conn.State == ConnectionState.Open) {
                    this.conn.Close();
                }
            }
        }

        /// <summary>
        /// This looks up the name of the logged-in user (MailMemoryStone.emp_id), not strEmpNo. The
        /// row is read outside the try, so when no row matches, or after a failed Fill, dt.Rows[0]
        /// throws to the caller.
        /// </summary>
        private string getMyName() {
            string str = "select emp_name from mes1.c_emp where emp_no=:emp_no";
            DataTable dt = new DataTable();
            if (this.conn.State == ConnectionState.Closed) {
                this.conn.Open();
            }
            this.comm.Connection = this.conn;
            try {
                this.comm.Parameters.Clear();
                this.comm.Parameters.Add("emp_no", MailMemoryStone.emp_id);
                this.comm.CommandType = CommandType.Text;
                this.comm.CommandText = str;
                this.adp.SelectCommand = this.comm;
                this.adp.Fill(dt);
            } catch (Exception exception) {
                MessageBox.Show(exception.ToString());
            } finally {
                if (this.conn.State == ConnectionState.Open) {
                    this.conn.Close();
                }
            }
            return dt.Rows[0][0].ToString();
        }

        /// <summary>
        /// For each checked row this builds a DELETE that matches all six stored values taken from
        /// the hidden sub-items 3, 5, 7, 1, 9 and 11, with single quotes doubled. Each statement
        /// runs through a new ExcuteSql. The first exception stops the loop, so later checked rows
        /// are not processed, and the list is not refilled. With nothing checked, num stays 0 and
        /// the method returns after a message without refilling.
        /// </summary>
        private void btnDelete_Click_1(object sender, EventArgs e) {
            int num = 0;
            try {
                foreach (ListViewItem item in this.agent_list.CheckedItems) {
                    num++;
                    this.strSql = "delete from mes1.C_EIT_ROLE_PROXY where EMP_NO='" + item.SubItems[3].Text.ToString().Replace("'", "''") + "' and PROXY_EMP_NO='" + item.SubItems[5].Text.ToString().Replace("'", "''") + "' and EIT_ROLE_UNICODE='" + item.SubItems[7].Text.ToString().Replace("'", "''") + "' and BELONG_TYPE_UNICODE='" + item.SubItems[1].Text.ToString().Replace("'", "''") + "' and PROXY_LEVEL='" + item.SubItems[9].Text.ToString().Replace("'", "''") + "' and PROXY_VALID_FLAG='" + item.SubItems[11].Text.ToString().Replace("'", "''") + "'";
                    this.es = new ExcuteSql();
                    this.es.excuteSql(this.strSql);
                }
                if (num == 0) {
                    MessageBox.Show("請選擇一條數據");
                    return;
                }
            } catch (Exception exception) {
                MessageBox.Show(exception.ToString());
                return;
            }
            this.fill_agent_list();
        }

        public void btnRefresh_Click(object sender, EventArgs e) {
            this.fill_agent_list();
        }

        /// <summary>
        /// The buttons are created disabled and are enabled only when the viewer is the listed
        /// employee, so anyone else gets a read-only list. Load does not fill the list, so it stays
        /// empty until fill_agent_list runs.
        /// </summary>
        private void AgentMain_Load(object sender, EventArgs e) {
            if (MailMemoryStone.emp_id == this.strEmpNo) {
                this.btnDelete.Enabled = true;
                this.btnNew.Enabled = true;
                this.btnRefresh.Enabled = true;
            }
        }

        /// <summary>
        /// InitializeComponent never assigns components, so here only the base class disposal does
        /// any work.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// CheckBoxes is on because delete acts on CheckedItems, and Details view is needed for the
        /// column layout that fill_agent_list builds.
        /// </summary>
        private void InitializeComponent() {
            this.agent_list = new ListView();
            this.panel1 = new Panel();
            this.btnRefresh = new XPButton();
            this.btnDelete = new XPButton();
            this.btnNew = new XPButton();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.agent_list.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
            this.agent_list.BackColor = SystemColors.Info;
            this.agent_list.BorderStyle = BorderStyle.FixedSingle;
            this.agent_list.CheckBoxes = true;
            this.agent_list.ForeColor = SystemColors.WindowText;
            this.agent_list.FullRowSelect = true;
            this.agent_list.GridLines = true;
            this.agent_list.Location = new Point(59, 61);
            this.agent_list.Name = "agent_list";
            this.agent_list.Size = new Size(598, 366);
            this.agent_list.TabIndex = 2;
            this.agent_list.UseCompatibleStateImageBehavior = false;
            this.agent_list.View = View.Details;
            this.panel1.Controls.Add(this.btnRefresh);
            this.panel1.Controls.Add(this.btnDelete);
            this.panel1.Controls.Add(this.btnNew);
            this.panel1.Location = new Point(56, 24);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(598, 37);
            this.panel1.TabIndex = 3;
            this.btnRefresh.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
            this.btnRefresh.Cursor = Cursors.Hand;
            this.btnRefresh.Enabled = false;
            this.btnRefresh.Location = new Point(365, 8);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new Size(75, 23);
            this.btnRefresh.TabIndex = 7;
            this.btnRefresh.Text = "刷新";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            this.btnDelete.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
            this.btnDelete.Cursor = Cursors.Hand;
            this.btnDelete.Enabled = false;
            this.btnDelete.Location = new Point(257, 9);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(75, 23);
            this.btnDelete.TabIndex = 6;
            this.btnDelete.Text = "刪除";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click_1);
            this.btnNew.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
            this.btnNew.BackColor = SystemColors.ActiveCaption;
            this.btnNew.Cursor = Cursors.Hand;
            this.btnNew.Enabled = false;
            this.btnNew.Location = new Point(147, 9);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new Size(75, 23);
            this.btnNew.TabIndex = 4;
            this.btnNew.Text = "新增";
            this.btnNew.UseVisualStyleBackColor = false;
            this.btnNew.Click += new EventHandler(this.btnNew_Click);
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(712, 483);
            base.Controls.Add(this.panel1);
            base.Controls.Add(this.agent_list);
            base.Name = "AgentMain";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "代理人設置";
            base.Load += new EventHandler(this.AgentMain_Load);
            this.panel1.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
