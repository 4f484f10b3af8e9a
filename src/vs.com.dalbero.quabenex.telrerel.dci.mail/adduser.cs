/*
 * Registers a new user: the form checks that all four fields are filled and that the two passwords
 * match, then i_adduser rejects an id or name already in MES1.C_EMP and inserts the new row plus a
 * matching MES1.C_EMP_DETAIL row. The connection, command and adapter come from OracleDBservice
 * and are shared, so each use resets the command's parameters and text. On success flag becomes 1
 * and the form closes, so a caller can read flag afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Data.OracleClient;
using System.Net;
using System.Security.Cryptography;

namespace vs.com.dalbero.quabenex.telrerel.dci.mail
{
	/// <summary>
	/// adduser 的摘要描述。
	/// </summary>
	public class adduser : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox m_txt_user;
		private System.Windows.Forms.TextBox m_txt_id;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox m_txt_pwd;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox m_txt_rpwd;
		private System.Windows.Forms.Button m_btn_new;
		private System.Windows.Forms.Button m_btn_cal;
		/// <summary>
		/// Stays 0 on cancel or failure; it is set to 1 only after a successful insert.
		/// </summary>
		public int flag = 0;
		/// <summary>
		/// These point at the OracleDBservice objects themselves, so any command state left by
		/// other code is visible here.
		/// </summary>
		private OracleConnection conn;
		private OracleCommand comm;
		private OracleDataAdapter adp;
		/// <summary>
		/// 必要的設計師變數。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public adduser()
		{
			conn = OracleDBservice.conn;
			comm = OracleDBservice.comm;
			adp = OracleDBservice.adp;
			//
			// Windows 窗體設計器支援的必要項
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗體設計器產生的程式碼
		/// <summary>
		/// 此為設計器支援所需的方法 - 請勿使用程式碼編輯器
		/// 修改這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.m_txt_user = new System.Windows.Forms.TextBox();
			this.m_txt_id = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.m_txt_pwd = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.m_txt_rpwd = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.m_btn_new = new System.Windows.Forms.Button();
			this.m_btn_cal = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.SystemColors.Control;
			this.label1.Location = new System.Drawing.Point(24, 16);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = "用戶名字﹕";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_txt_user
			// 
			this.m_txt_user.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_txt_user.Location = new System.Drawing.Point(152, 16);
			this.m_txt_user.MaxLength = 6;
			this.m_txt_user.Name = "m_txt_user";
			this.m_txt_user.TabIndex = 1;
			this.m_txt_user.Text = "";
			// 
			// m_txt_id
			// 
			this.m_txt_id.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_txt_id.Location = new System.Drawing.Point(152, 56);
			this.m_txt_id.MaxLength = 8;
			this.m_txt_id.Name = "m_txt_id";
			this.m_txt_id.TabIndex = 3;
			this.m_txt_id.Text = "";
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.SystemColors.Control;
			this.label2.Location = new System.Drawing.Point(24, 56);
			this.label2.Name = "label2";
			this.label2.TabIndex = 2;
			this.label2.Text = "工號﹕";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_txt_pwd
			// 
			this.m_txt_pwd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_txt_pwd.Location = new System.Drawing.Point(152, 96);
			this.m_txt_pwd.MaxLength = 16;
			this.m_txt_pwd.Name = "m_txt_pwd";
			this.m_txt_pwd.PasswordChar = '*';
			this.m_txt_pwd.TabIndex = 5;
			this.m_txt_pwd.Text = "";
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.SystemColors.Control;
			this.label3.Location = new System.Drawing.Point(24, 96);
			this.label3.Name = "label3";
			this.label3.TabIndex = 4;
			this.label3.Text = "密碼﹕";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_txt_rpwd
			// 
			this.m_txt_rpwd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_txt_rpwd.Location = new System.Drawing.Point(152, 136);
			this.m_txt_rpwd.MaxLength = 16;
			this.m_txt_rpwd.Name = "m_txt_rpwd";
			this.m_txt_rpwd.PasswordChar = '*';
			this.m_txt_rpwd.TabIndex = 7;
			this.m_txt_rpwd.Text = "";
			// 
			// label4
			// 
			this.label4.BackColor = System.Drawing.SystemColors.Control;
			this.label4.Location = new System.Drawing.Point(24, 136);
			this.label4.Name = "label4";
			this.label4.TabIndex = 6;
			this.label4.Text = "確認密碼﹕";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_btn_new
			// 
			this.m_btn_new.BackColor = System.Drawing.SystemColors.Control;
			this.m_btn_new.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btn_new.Location = new System.Drawing.Point(80, 176);
			this.m_btn_new.Name = "m_btn_new";
			this.m_btn_new.Size = new System.Drawing.Size(75, 32);
			this.m_btn_new.TabIndex = 8;
			this.m_btn_new.Text = "新增";
			this.m_btn_new.Click += new System.EventHandler(this.m_btn_new_Click);
			// 
			// m_btn_cal
			// 
			this.m_btn_cal.BackColor = System.Drawing.SystemColors.Control;
			this.m_btn_cal.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btn_cal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btn_cal.Location = new System.Drawing.Point(176, 176);
			this.m_btn_cal.Name = "m_btn_cal";
			this.m_btn_cal.Size = new System.Drawing.Size(75, 32);
			this.m_btn_cal.TabIndex = 9;
			this.m_btn_cal.Text = "取消";
			// 
			// adduser
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.ClientSize = new System.Drawing.Size(296, 231);
			this.Controls.Add(this.m_btn_cal);
			this.Controls.Add(this.m_btn_new);
			this.Controls.Add(this.m_txt_rpwd);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.m_txt_pwd);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.m_txt_id);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.m_txt_user);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "adduser";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "新增用戶";
			this.SizeChanged += new System.EventHandler(this.adduser_SizeChanged);
			this.ResumeLayout(false);

		}
		#endregion

		private void m_btn_new_Click(object sender, System.EventArgs e)
		{
			// Trim only serves this emptiness test, so whitespace-only input is refused, but the
			// untrimmed text is what gets compared and saved.
			if(m_txt_id.Text.Trim().Length == 0 ||
				m_txt_user.Text.Trim().Length == 0 ||
				m_txt_pwd.Text.Trim().Length ==0 ||
				m_txt_rpwd.Text.Trim().Length == 0)
			{
				MessageBox.Show("你必須要輸入全部要求的信息﹗");
				this.m_txt_user.Focus();
				return;
			}

			if(!m_txt_pwd.Text.Equals(m_txt_rpwd.Text))
			{
				MessageBox.Show("你輸入的密碼必須要一致﹗");
				m_txt_pwd.Text = "";
				m_txt_rpwd.Text = "";
				m_txt_pwd.Focus();
				return;
			}

			// On false, i_adduser has already shown its message, so the form stays open for
			// another try.
			if(i_adduser(m_txt_id.Text,m_txt_user.Text,m_txt_pwd.Text))
			{
				flag = 1;
				this.Close();
			}
		}
		#region 用戶操作函式
		/// <summary>
		/// 新增用戶
		/// </summary>
		/// <param name="emp_id">工號</param>
		/// <param name="emp_name">姓名</param>
		/// <param name="emp_pwd">密碼</param>
		/// <returns></returns>
		public bool i_adduser(string emp_id, string emp_name, string emp_pwd)
		{
			// Removes parameters left on the shared command by earlier calls.
			comm.Parameters.Clear();
			
			DataTable dt =  new DataTable();
			if(conn.State == ConnectionState.Closed)
			{
				conn.Open();
			}
			comm.Connection  = conn;
			try
			{
				//判斷此用戶名是否存在
				string query = "select 1 " +
					" from MES1.C_EMP " +
					" where EMP_NO = :EMP_ID or EMP_NAME = :EMP_NAME";

				comm.CommandType = CommandType.Text;
				comm.CommandText = query;
				comm.Parameters.Add("EMP_ID",emp_id);
				comm.Parameters.Add("EMP_NAME",emp_name);
				adp.SelectCommand  = comm;
				adp.Fill(dt);
				// Any row means the id or the name is taken; both must be unused.
				if(dt.Rows.Count != 0)
				{
					conn.Close();
					MessageBox.Show("你注冊的用戶已經存在﹐請選擇其他的名字﹗");
					m_txt_id.Text = "";
					m_txt_user.Text = "";
					m_txt_id.Focus();
					return false;
				}

				//获取ip地址
				IPHostEntry my =   Dns.GetHostByName(Dns.GetHostName());   
				// Takes the first address listed for the local host name as the stored IP.
				IPAddress soc = new   IPAddress(my.AddressList[0].Address); 
				string ip_add = soc.ToString().Trim();       

				//新增代碼
				query ="insert into MES1.C_EMP(EMP_NO,EMP_NAME,EMP_PWD,EMP_IP) values (:EMP_ID,:EMP_NAME,:EMP_PWD,:EMP_IP)";
				string query1 ="insert into MES1.C_EMP_DETAIL(EMP_NO) values (:EMP_NO)";

				comm.CommandText = query;
				comm.CommandType = CommandType.Text;
				comm.Parameters.Clear();
				comm.Parameters.Add("EMP_ID",emp_id);
				comm.Parameters.Add("EMP_NAME",emp_name);
				// Only the salted hash from hashPassword is stored, not the typed password.
				comm.Parameters.Add("EMP_PWD",hashPassword(emp_pwd));
				comm.Parameters.Add("EMP_IP", ip_add);
				// Both inserts run in this one transaction, so the detail row is committed only
				// together with the main row.
				comm.Transaction =conn.BeginTransaction();
				comm.ExecuteNonQuery();

				comm.CommandText = query1;
				comm.CommandType = CommandType.Text;
				comm.Parameters.Clear();
				comm.Parameters.Add("EMP_NO",emp_id);
				comm.ExecuteNonQuery();
                comm.Transaction.Commit();
				conn.Close();
				return true;
			}
			catch(Exception err)
			{
				conn.Close();
				MessageBox.Show("注冊用戶時出錯﹗" + err.ToString());
				return false;
			}
			finally
			{
				if(conn.State == ConnectionState.Open)
				{
					conn.Close();
				}
			}

		}

		/// <summary>
		/// 密碼加鹽雜湊 (PBKDF2, 10000 次): 16 字節隨機鹽接 20 字節雜湊值, 以 Base64 存放
		/// </summary>
		private static string hashPassword(string emp_pwd)
		{
			// Each call draws a new salt, so the same password hashes differently; a check must
			// take bytes 0 to 15 of the decoded value as the salt and rerun 10000 iterations for
			// 20 bytes. The 36 bytes encode to 48 Base64 characters.
			byte[] salt = new byte[16];
			new RNGCryptoServiceProvider().GetBytes(salt);
			byte[] stored = new byte[36];
			salt.CopyTo(stored, 0);
			new Rfc2898DeriveBytes(emp_pwd, salt, 10000).GetBytes(20).CopyTo(stored, 16);
			return Convert.ToBase64String(stored);
		}
		#endregion

		private void adduser_SizeChanged(object sender, System.EventArgs e)
		{
			// Resets the size on every change, which keeps the form at 302 by 256.
			this.Size =  new Size(302,256);
		}

	}
}
