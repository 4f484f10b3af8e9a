/*
 * Dialog that adds one proxy record for an employee. Each of the three lookup buttons loads a
 * code/name list through the shared Oracle objects and shows it in a single-select MultiSelect
 * dialog. The chosen code goes into a CodeTextBox's Code and the name into its Text. Save checks
 * that all three codes are set, builds an INSERT from them plus the level index and valid flag,
 * and runs it with ExcuteSql. It then refreshes the opener's AgentMain list and closes. The opener
 * supplies txtEmpNo and agentmain.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using System.Windows.Forms;
using Lib_Shared_DCI;

namespace vs.com.dalbero.quabenex.telrerel.dci.mail
{
    using XPControls;

    /// <summary>
    /// 新增代理人: 為員工設定一條 MES1.C_EIT_ROLE_PROXY 資料
    /// </summary>
    public class AgentSetUp : Form
    {
        private OracleCommand comm;
        private OracleConnection conn;
        private OracleDataAdapter adp;
        private ExcuteSql es;
        private string strSql = string.Empty;
        /// <summary>
        /// The opener must set this before Save, which calls it after a successful insert to
        /// refresh the list.
        /// </summary>
        public AgentMain agentmain;

        // 所屬類型 (部門, 業務, 專案, 專案區) 各自的單位列表: 代碼, 名稱
        private string[] strBelongSql = new string[] {
            "select depart_unicode 代碼, depart_name 部門名稱 from mes1.c_depart order by depart_unicode",
            "select business_code 代碼, business_name 業務名稱 from mes1.c_business_config order by business_code",
            "select project_unicode 代碼, project_name 專案名稱 from mes1.c_eit_project order by project_unicode",
            "select project_district_unicode 代碼, project_district_name 專案區名稱 from mes1.c_eit_project_district order by project_district_unicode" };

        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        /// <summary>
        /// Its Code is the EMP_NO that Save writes, and this form never sets it, so the opener
        /// fills it.
        /// </summary>
        public CodeTextBox txtEmpNo;
        private ComboBox cboBelongType;
        private CodeTextBox txtBelong;
        private XPButton btnBelong;
        private CodeTextBox txtRole;
        private XPButton btnRole;
        private CodeTextBox txtProxyEmp;
        private XPButton btnProxyEmp;
        private ComboBox cboLevel;
        private CheckBox chkValid;
        private XPButton btnSave;

        public AgentSetUp()
        {
            this.comm = OracleDBservice.comm;
            this.conn = OracleDBservice.conn;
            this.adp = OracleDBservice.adp;
            InitializeComponent();
            // Set after InitializeComponent has added the items; index 0 selects the department
            // query and the first proxy level.
            this.cboBelongType.SelectedIndex = 0;
            this.cboLevel.SelectedIndex = 0;
        }

        /// <summary>
        /// 讀取一個列表 (代碼, 名稱)
        /// </summary>
        private DataTable getTable(string str)
        {
            DataTable dt = new DataTable();
            // The connection is opened only when closed and closed in finally, so it is left
            // closed after each list load.
            if (this.conn.State == ConnectionState.Closed)
            {
                this.conn.Open();
            }
            this.comm.Connection = this.conn;
            try
            {
                this.comm.Parameters.Clear();
                this.comm.CommandType = CommandType.Text;
                this.comm.CommandText = str;
                this.adp.SelectCommand = this.comm;
                this.adp.Fill(dt);
            }
            catch (Exception exception)
            {
                // Errors are shown, not rethrown, so the method then returns an empty or partly
                // filled table.
                MessageBox.Show(exception.ToString());
            }
            finally
            {
                if (this.conn.State == ConnectionState.Open)
                {
                    this.conn.Close();
                }
            }
            return dt;
        }

        /// <summary>
        /// 用 MultiSelect 單選一項, 代碼存入 Code, 名稱顯示在 Text
        /// </summary>
        private void selectCode(CodeTextBox txt, string str, string strTitle)
        {
            MultiSelect ms = new MultiSelect(this.getTable(str), "SINGLE", strTitle);
            ms.ShowDialog(this);
            // An empty return value leaves the box unchanged. Otherwise the value is split on '#',
            // e.g. "A01#Name" gives Code "A01" and Text "Name".
            if (ms.strRetureValue != string.Empty)
            {
                string[] arr = ms.strRetureValue.Split('#');
                txt.Code = arr[0];
                txt.Text = arr[1];
            }
            ms.Dispose();
        }

        private void btnBelong_Click(object sender, EventArgs e)
        {
            // The query is picked by position, so strBelongSql must keep the same order as
            // cboBelongType's items; the type's text becomes the dialog title.
            this.selectCode(this.txtBelong, this.strBelongSql[this.cboBelongType.SelectedIndex], this.cboBelongType.Text);
        }

        private void btnRole_Click(object sender, EventArgs e)
        {
            this.selectCode(this.txtRole, "select eit_role_unicode 代碼, eit_role_name 行政角色名稱 from mes1.c_eit_role order by eit_role_unicode", "行政角色");
        }

        private void btnProxyEmp_Click(object sender, EventArgs e)
        {
            this.selectCode(this.txtProxyEmp, "select emp_no 工號, emp_name 員工姓名 from mes1.c_emp order by emp_no", "代理人");
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Checks the codes rather than the displayed text, since only Code is written to the
            // table.
            if (this.txtBelong.Code == string.Empty || this.txtRole.Code == string.Empty || this.txtProxyEmp.Code == string.Empty)
            {
                MessageBox.Show("請選擇所屬單位、行政角色和代理人");
                return;
            }
            // Single quotes are doubled inside each literal, so O'B becomes O''B. PROXY_LEVEL is
            // the combo index, so 第一代理人 stores 0 and 第四代理人 stores 3. The valid check box stores 1
            // or 0.
            this.strSql = "insert into mes1.C_EIT_ROLE_PROXY(EMP_NO,BELONG_TYPE_UNICODE,EIT_ROLE_UNICODE,PROXY_EMP_NO,PROXY_LEVEL,PROXY_VALID_FLAG) values ('" + this.txtEmpNo.Code.Replace("'", "''") + "','" + this.txtBelong.Code.Replace("'", "''") + "','" + this.txtRole.Code.Replace("'", "''") + "','" + this.txtProxyEmp.Code.Replace("'", "''") + "'," + this.cboLevel.SelectedIndex + "," + (this.chkValid.Checked ? 1 : 0) + ")";
            try
            {
                this.es = new ExcuteSql();
                this.es.excuteSql(this.strSql);
            }
            catch (Exception exception)
            {
                // On failure the form stays open with its choices, and the list is not refreshed.
                MessageBox.Show(exception.ToString());
                return;
            }
            this.agentmain.fill_agent_list();
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼
        /// <summary>
        /// The text boxes are read-only, so Code and Text change only through the lookup buttons.
        /// The drop-down lists allow no free text, which keeps SelectedIndex in range for
        /// strBelongSql and PROXY_LEVEL.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.txtEmpNo = new Lib_Shared_DCI.CodeTextBox();
            this.cboBelongType = new System.Windows.Forms.ComboBox();
            this.txtBelong = new Lib_Shared_DCI.CodeTextBox();
            this.btnBelong = new XPControls.XPButton();
            this.txtRole = new Lib_Shared_DCI.CodeTextBox();
            this.btnRole = new XPControls.XPButton();
            this.txtProxyEmp = new Lib_Shared_DCI.CodeTextBox();
            this.btnProxyEmp = new XPControls.XPButton();
            this.cboLevel = new System.Windows.Forms.ComboBox();
            this.chkValid = new System.Windows.Forms.CheckBox();
            this.btnSave = new XPControls.XPButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 21);
            this.label1.TabIndex = 0;
            this.label1.Text = "員工﹕";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtEmpNo
            // 
            this.txtEmpNo.Location = new System.Drawing.Point(108, 20);
            this.txtEmpNo.Name = "txtEmpNo";
            this.txtEmpNo.ReadOnly = true;
            this.txtEmpNo.Size = new System.Drawing.Size(160, 21);
            this.txtEmpNo.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 21);
            this.label2.TabIndex = 2;
            this.label2.Text = "所屬類型﹕";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cboBelongType
            // 
            this.cboBelongType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBelongType.Items.AddRange(new object[] {
            "部門",
            "業務",
            "專案",
            "專案區"});
            this.cboBelongType.Location = new System.Drawing.Point(108, 52);
            this.cboBelongType.Name = "cboBelongType";
            this.cboBelongType.Size = new System.Drawing.Size(160, 20);
            this.cboBelongType.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 84);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(90, 21);
            this.label3.TabIndex = 4;
            this.label3.Text = "所屬單位﹕";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtBelong
            // 
            this.txtBelong.Location = new System.Drawing.Point(108, 84);
            this.txtBelong.Name = "txtBelong";
            this.txtBelong.ReadOnly = true;
            this.txtBelong.Size = new System.Drawing.Size(160, 21);
            this.txtBelong.TabIndex = 5;
            // 
            // btnBelong
            // 
            this.btnBelong.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBelong.Location = new System.Drawing.Point(274, 83);
            this.btnBelong.Name = "btnBelong";
            this.btnBelong.Size = new System.Drawing.Size(30, 23);
            this.btnBelong.TabIndex = 6;
            this.btnBelong.Text = "...";
            this.btnBelong.Click += new System.EventHandler(this.btnBelong_Click);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(12, 116);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(90, 21);
            this.label4.TabIndex = 7;
            this.label4.Text = "行政角色﹕";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtRole
            // 
            this.txtRole.Location = new System.Drawing.Point(108, 116);
            this.txtRole.Name = "txtRole";
            this.txtRole.ReadOnly = true;
            this.txtRole.Size = new System.Drawing.Size(160, 21);
            this.txtRole.TabIndex = 8;
            // 
            // btnRole
            // 
            this.btnRole.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRole.Location = new System.Drawing.Point(274, 115);
            this.btnRole.Name = "btnRole";
            this.btnRole.Size = new System.Drawing.Size(30, 23);
            this.btnRole.TabIndex = 9;
            this.btnRole.Text = "...";
            this.btnRole.Click += new System.EventHandler(this.btnRole_Click);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(12, 148);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(90, 21);
            this.label5.TabIndex = 10;
            this.label5.Text = "代理人﹕";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtProxyEmp
            // 
            this.txtProxyEmp.Location = new System.Drawing.Point(108, 148);
            this.txtProxyEmp.Name = "txtProxyEmp";
            this.txtProxyEmp.ReadOnly = true;
            this.txtProxyEmp.Size = new System.Drawing.Size(160, 21);
            this.txtProxyEmp.TabIndex = 11;
            // 
            // btnProxyEmp
            // 
            this.btnProxyEmp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnProxyEmp.Location = new System.Drawing.Point(274, 147);
            this.btnProxyEmp.Name = "btnProxyEmp";
            this.btnProxyEmp.Size = new System.Drawing.Size(30, 23);
            this.btnProxyEmp.TabIndex = 12;
            this.btnProxyEmp.Text = "...";
            this.btnProxyEmp.Click += new System.EventHandler(this.btnProxyEmp_Click);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(12, 180);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(90, 21);
            this.label6.TabIndex = 13;
            this.label6.Text = "代理級別﹕";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cboLevel
            // 
            this.cboLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLevel.Items.AddRange(new object[] {
            "第一代理人",
            "第二代理人",
            "第三代理人",
            "第四代理人"});
            this.cboLevel.Location = new System.Drawing.Point(108, 180);
            this.cboLevel.Name = "cboLevel";
            this.cboLevel.Size = new System.Drawing.Size(160, 20);
            this.cboLevel.TabIndex = 14;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(12, 212);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(90, 21);
            this.label7.TabIndex = 15;
            this.label7.Text = "代理有效標識﹕";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chkValid
            // 
            this.chkValid.Checked = true;
            this.chkValid.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkValid.Location = new System.Drawing.Point(108, 212);
            this.chkValid.Name = "chkValid";
            this.chkValid.Size = new System.Drawing.Size(160, 21);
            this.chkValid.TabIndex = 16;
            this.chkValid.Text = "有效";
            // 
            // btnSave
            // 
            this.btnSave.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSave.Location = new System.Drawing.Point(124, 248);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 17;
            this.btnSave.Text = "保存";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // AgentSetUp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(324, 287);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.chkValid);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.cboLevel);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.btnProxyEmp);
            this.Controls.Add(this.txtProxyEmp);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.btnRole);
            this.Controls.Add(this.txtRole);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnBelong);
            this.Controls.Add(this.txtBelong);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cboBelongType);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtEmpNo);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "AgentSetUp";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "新增代理人";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
