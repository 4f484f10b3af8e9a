/*
 * Shows the current user's sent-mail copies, read from Oracle tables, in a checkbox list view.
 * From that list the user can sort by a column, soft-delete checked rows, or open a mail in a new
 * tab to resend it. The constructor borrows a shared connection, command and adapter from
 * OracleDBservice. Every database method clears the command's parameters, opens the connection if
 * it is closed, sets new command text and closes the connection afterwards. Each list row's Tag
 * holds the mail id, which the resend and delete paths read back. Every change to sort order or
 * data ends by calling fill_send_list to rebuild the rows.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.OracleClient;

namespace vs.com.dalbero.quabenex.telrerel.dci.mail
{
    /// <summary>
    /// 用於顯示寄件備份的用戶控件
    /// </summary>
    public class SendMail : System.Windows.Forms.UserControl
    {
        //用于显示mail的tab页
        public TabControl m_tabControl;
        private ColumnHeader m_sender_name;
        private ColumnHeader m_cur_date;
        private ColumnHeader m_cur_sender;
        public ListView m_send_list;


        private ColumnHeader m_cur_time;
        private ColumnHeader m_cur_target;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private PictureBox pictureBox2;
        private Panel panel1;
        private XPControls.XPButton m_btn_fresh;
        private XPControls.XPButton m_btn_exit;
        private CheckBox cbAll;
        private XPControls.XPButton m_btn_delete;

        /// <summary>
        /// These three objects come from OracleDBservice and may hold text or parameters from
        /// earlier use, which is why every query here clears parameters before adding its own.
        /// </summary>
        private OracleConnection conn;
        private OracleCommand comm;
        private OracleDataAdapter adp;
        /// <summary>
        /// Restored into orderby when the user clicks an already-sorted column a second time.
        /// </summary>
        public string orderdef = " ORDER BY SEND_TIME DESC";    //默认排序
        /// <summary>
        /// Concatenated straight onto the query in fill_send_list; m_send_list_ColumnClick only
        /// ever assigns it one of a fixed set of literal strings.
        /// </summary>
        public string orderby = " ORDER BY SEND_TIME DESC";    //当前排序
        
        /// <summary>
        /// 創建一個寄件備份用户控件
        /// </summary>
        public SendMail()
        {
            // Windows Form 设计器支持所必需的
            conn = OracleDBservice.conn;
            comm = OracleDBservice.comm;
            adp = OracleDBservice.adp;
            InitializeComponent();
        }

        #region Component Designer generated code
        private System.ComponentModel.Container components = null;
        #endregion

      

        /// <summary>
        /// 初始化寄件備份
        /// </summary>
        public void fill_send_list()
        {
            string strSQL = string.Empty;
            
            // Without this clear, a parameter left by a previous command would still be bound
            // alongside SENDER.
            comm.Parameters.Clear();
            DataTable dt = new DataTable();
            // The connection is opened only if closed; the finally block below closes it again, so
            // each call leaves the connection closed.
            if (conn.State == ConnectionState.Closed)
            {
                conn.Open();
            }
            comm.Connection = conn;

            try
            {
              

                // Selected column indices are 0 id, 1 sender name, 2 receiver name, 3 date text, 4
                // time text, 5 subject, 6 file flag. send_FLAG = 0 hides rows that removemail has
                // set to 1.
                strSQL = @"
select mail_unicode,B.EMP_NAME SENDER,receiver_emp_name,to_char(SEND_TIME,'yyyy/mm/dd'),to_char(SEND_TIME,'hh24:mi:ss'),MAIL_SUBJECT,FILE_FLAG 
from MES4.R_SEND_INFO A , MES1.C_EMP B 
WHERE A.sender_emp_no = B.emp_no and A.send_FLAG = 0 and a.sender_emp_no = :SENDER" + orderby;
                comm.CommandType = CommandType.Text;
                comm.CommandText = strSQL;
                // Binds the logged-in employee number, so only mails this user sent are listed.
                comm.Parameters.Add("SENDER", MailMemoryStone.emp_id);
                adp.SelectCommand = comm;
                adp.Fill(dt);

                m_send_list.Items.Clear();
                m_send_list.BeginUpdate();

                for (int index = 0; index < dt.Rows.Count; index++)
                {
                    // Row columns 1 through 5 map to list columns 0 through 4, in the same order
                    // as the headers added in InitializeComponent.
                    ListViewItem item = new ListViewItem(dt.Rows[index][1].ToString());
                    item.SubItems.Add(dt.Rows[index][2].ToString());
                    item.SubItems.Add(dt.Rows[index][3].ToString());
                    item.SubItems.Add(dt.Rows[index][4].ToString());
                    item.SubItems.Add(dt.Rows[index][5].ToString());
                    // The mail id is kept in Tag rather than shown, and m_btn_resend_Click and
                    // removemail read it back from here.
                    item.Tag = dt.Rows[index][0].ToString();

                    // Only a flag of "0" leaves the attachment cell blank; any other value,
                    // including a null flag (DBNull converts to an empty string), shows the
                    // attachment label.
                    if (dt.Rows[index][6].ToString() == "0")
                    {
                        item.SubItems.Add("");
                    }
                    else
                    {
                        item.SubItems.Add("有附件");
                    }

                    // Rows alternate shading: row 0 light gray, row 1 white smoke, row 2 light
                    // gray again.
                    if ((index % 2) == 0)
                    {
                        item.BackColor = Color.LightGray;
                    }
                    else
                    {
                        item.BackColor = Color.WhiteSmoke;
                    }


                    m_send_list.Items.Add(item);
                }


                m_send_list.EndUpdate();

            }
            catch (Exception ex)
            {
                // On any failure the full exception text is shown and the method still closes the
                // connection in finally.
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }

        #region Windows Form Designer generated code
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


        #endregion

        /// <summary>
        /// Layout is a 32-pixel top panel holding the select-all box and exit, refresh and delete
        /// buttons, with the list filling the rest. The column order set here must match the
        /// subitem order in fill_send_list and the indices in m_send_list_ColumnClick.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SendMail));
            this.m_sender_name = new System.Windows.Forms.ColumnHeader();
            this.m_cur_date = new System.Windows.Forms.ColumnHeader();
            this.m_cur_sender = new System.Windows.Forms.ColumnHeader();
            this.m_send_list = new System.Windows.Forms.ListView();
            this.m_cur_time = new System.Windows.Forms.ColumnHeader();
            this.m_cur_target = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbAll = new System.Windows.Forms.CheckBox();
            this.m_btn_delete = new XPControls.XPButton();
            this.m_btn_exit = new XPControls.XPButton();
            this.m_btn_fresh = new XPControls.XPButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_sender_name
            // 
            this.m_sender_name.Text = "接收者";
            this.m_sender_name.Width = 100;
            // 
            // m_cur_date
            // 
            this.m_cur_date.Text = "發送日期";
            this.m_cur_date.Width = 100;
            // 
            // m_cur_sender
            // 
            this.m_cur_sender.Text = "寄件人";
            this.m_cur_sender.Width = 100;
            // 
            // m_send_list
            // 
            this.m_send_list.BackColor = System.Drawing.Color.WhiteSmoke;
            this.m_send_list.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_send_list.CheckBoxes = true;
            this.m_send_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_cur_sender,
            this.m_sender_name,
            this.m_cur_date,
            this.m_cur_time,
            this.m_cur_target,
            this.columnHeader1,
            this.columnHeader2});
            this.m_send_list.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_send_list.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.m_send_list.FullRowSelect = true;
            this.m_send_list.Location = new System.Drawing.Point(0, 32);
            this.m_send_list.MultiSelect = false;
            this.m_send_list.Name = "m_send_list";
            this.m_send_list.Size = new System.Drawing.Size(704, 604);
            this.m_send_list.TabIndex = 6;
            this.m_send_list.UseCompatibleStateImageBehavior = false;
            this.m_send_list.View = System.Windows.Forms.View.Details;
            this.m_send_list.SelectedIndexChanged += new System.EventHandler(this.m_send_list_SelectedIndexChanged);
            this.m_send_list.DoubleClick += new System.EventHandler(this.m_send_list_DoubleClick);
            this.m_send_list.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.m_send_list_ColumnClick);
            // 
            // m_cur_time
            // 
            this.m_cur_time.Text = "發送時間";
            this.m_cur_time.Width = 100;
            // 
            // m_cur_target
            // 
            this.m_cur_target.Text = "主旨";
            this.m_cur_target.Width = 300;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "附件";
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "";
            this.columnHeader2.Width = 100;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox2.Location = new System.Drawing.Point(0, 32);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(704, 604);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 8;
            this.pictureBox2.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.Controls.Add(this.cbAll);
            this.panel1.Controls.Add(this.m_btn_delete);
            this.panel1.Controls.Add(this.m_btn_exit);
            this.panel1.Controls.Add(this.m_btn_fresh);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(704, 32);
            this.panel1.TabIndex = 7;
            // 
            // cbAll
            // 
            this.cbAll.AutoSize = true;
            this.cbAll.BackColor = System.Drawing.Color.Transparent;
            this.cbAll.Location = new System.Drawing.Point(4, 10);
            this.cbAll.Name = "cbAll";
            this.cbAll.Size = new System.Drawing.Size(48, 16);
            this.cbAll.TabIndex = 6;
            this.cbAll.Text = "全選";
            this.cbAll.UseVisualStyleBackColor = false;
            this.cbAll.Click += new System.EventHandler(this.cbAll_Click);
            // 
            // m_btn_delete
            // 
            this.m_btn_delete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_btn_delete.Location = new System.Drawing.Point(220, 5);
            this.m_btn_delete.Name = "m_btn_delete";
            this.m_btn_delete.Size = new System.Drawing.Size(75, 23);
            this.m_btn_delete.TabIndex = 5;
            this.m_btn_delete.Text = "刪除";
            this.m_btn_delete.Click += new System.EventHandler(this.m_btn_delete_Click);
            // 
            // m_btn_exit
            // 
            this.m_btn_exit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_btn_exit.Location = new System.Drawing.Point(58, 5);
            this.m_btn_exit.Name = "m_btn_exit";
            this.m_btn_exit.Size = new System.Drawing.Size(75, 23);
            this.m_btn_exit.TabIndex = 3;
            this.m_btn_exit.Text = "退出";
            this.m_btn_exit.Click += new System.EventHandler(this.m_btn_exit_Click);
            // 
            // m_btn_fresh
            // 
            this.m_btn_fresh.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_btn_fresh.Location = new System.Drawing.Point(139, 5);
            this.m_btn_fresh.Name = "m_btn_fresh";
            this.m_btn_fresh.Size = new System.Drawing.Size(75, 23);
            this.m_btn_fresh.TabIndex = 1;
            this.m_btn_fresh.Text = "刷新";
            this.m_btn_fresh.Click += new System.EventHandler(this.m_btn_fresh_Click);
            // 
            // SendMail
            // 
            this.Controls.Add(this.m_send_list);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.panel1);
            this.Name = "SendMail";
            this.Size = new System.Drawing.Size(704, 636);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Reached through m_send_list_DoubleClick; loads the chosen mail's header, body and
        /// attachment names into a new NewPage tab.
        /// </summary>
        private void m_btn_resend_Click(object sender, EventArgs e)
        {
            // MultiSelect is false, so when anything is selected, index 0 is the one selected row.
            if (0 == m_send_list.SelectedIndices.Count)
            {
                MessageBox.Show("請選擇一份郵件後再重發", "提示");
                return;
            }

            //獲取郵件編號
            int select = m_send_list.SelectedIndices[0];
            string strEmailID = m_send_list.Items[select].Tag.ToString();

            string strSQL = String.Empty;
            comm.Parameters.Clear();
            DataTable dt = new DataTable();
            if (conn.State == ConnectionState.Closed)
            {
                conn.Open();
            }
            strSQL = "select receiver_emp_name,sender_emp_no,send_time,mail_subject from MES4.r_SEND_INFO where mail_unicode=:sMailID";
                
            comm.Connection = conn;
            comm.CommandText = strSQL;
            comm.CommandType = CommandType.Text;
            comm.Parameters.Add("sMailID", strEmailID);
            adp.SelectCommand = comm;
            adp.Fill(dt);
            // When no row matches the id, the list is rebuilt so the stale entry disappears.
            // fill_send_list also closes the connection on this early return.
            if (dt.Rows.Count <= 0)
            {
                MessageBox.Show("該郵件不存在,可能已被你刪除!");
                fill_send_list();
                return;
            }

            //新建立一個頁面
            NewPage np = new NewPage(m_tabControl, "重送");
            // The new page receives the source mail id through sDepentMailID.
            np.sDepentMailID = strEmailID;

            //填充查寄件備份郵件基本資料
            np.m_target.Text = dt.Rows[0][0].ToString();
            np.m_subject.Text = dt.Rows[0][3].ToString();

            //填充內容
            strSQL = "select MAIL_CONTENT from MES4.R_SEND_INFO where mail_unicode=:sMailID";
            comm.CommandType = CommandType.Text;
            comm.CommandText = strSQL;
            comm.Parameters.Clear();
            comm.Parameters.Add("sMailID", strEmailID);
            byte[] MoArray;
            // This reuses the same command and the still-open connection, so the reader must be
            // closed before the attachment query runs.
            OracleDataReader odr = comm.ExecuteReader();
            if (odr.Read().Equals(true))
            {
                try
                {
                    // A GetBytes call with a null buffer returns the field's total length; for a
                    // 2048-byte body this sizes the array to 2048, and the next call copies all of
                    // it. The bytes are decoded as UTF-8 and loaded as RTF, and any failure leaves
                    // the body empty.
                    MoArray = new byte[odr.GetBytes(0, 0, null, 0, Int32.MaxValue)];
                    odr.GetBytes(0, 0, MoArray, 0, MoArray.Length);
                    np.rich_memo.Rtf = Encoding.UTF8.GetString(MoArray);
                }
                catch (Exception)
                {
                    np.rich_memo.Text = "";
                }
            }
            else
            {
                np.rich_memo.Text = "";
            }
            odr.Close();

            //填充附件列表
            strSQL = "SELECT MAIL_FILE_NAME FROM MES4.R_SEND_FILE_BODY WHERE MAIL_UNICODE = :MAIL_ID";
            comm.Connection = conn;
            comm.CommandType = CommandType.Text;
            comm.CommandText = strSQL;
            comm.Parameters.Clear();
            comm.Parameters.Add("MAIL_ID", strEmailID);
            adp.SelectCommand = comm;
            DataTable dt2 = new DataTable();
            adp.Fill(dt2);
            np.m_file_list.Items.Clear();
            int iNo = 0;
            // Attachments are numbered from 1, so the first file row reads "1".
            for (int i = 0; i < dt2.Rows.Count; i++)
            {
                iNo = i + 1;

                ListViewItem item = new ListViewItem(iNo.ToString());
                item.SubItems.Add(dt2.Rows[i][0].ToString());
                np.m_file_list.Items.Add(item);
            }

            // There is no finally on this path, so the connection is closed explicitly once all
            // three queries are done.
            conn.Close();

            //加到tab里并置顶
            m_tabControl.Controls.Add(np);
            m_tabControl.SelectedTab = np;
        }

        /// <summary>
        /// Rebuilt items start unchecked, so the select-all box is cleared to match.
        /// </summary>
        private void m_btn_fresh_Click(object sender, EventArgs e)
        {
            fill_send_list();
            this.cbAll.Checked = false;
        }

        /// <summary>
        /// The casts require this control's parent to be a SentPage and m_tabControl to sit three
        /// parents below a Form1; otherwise they throw InvalidCastException.
        /// </summary>
        private void m_btn_exit_Click(object sender, EventArgs e)
        {
            
            //移除tab
            ((Form1)(m_tabControl.Parent.Parent.Parent)).detrackTabPage(((TabPage)this.Parent));
            m_tabControl.Controls.Remove((SentPage)this.Parent);
            ((Form1)(m_tabControl.Parent.Parent.Parent)).l_outbox.Enabled = true;
        }

        /// <summary>
        /// Clicking an unmarked column moves the △ marker to it and sorts by that column. Clicking
        /// the marked column removes the marker and restores the default newest-first order. Column
        /// 6, the untitled one, is ignored.
        /// </summary>
        private void m_send_list_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            int index = e.Column;
            if (index < 0 || index > 5)
                return;

            string tag = m_send_list.Columns[index].Text;
            int position = tag.IndexOf("△");
            if (position == -1)
            {
                // Strips the marker from whichever of the first six columns has it, so at most one
                // header carries it.
                for (int clearIndex = 0; clearIndex < 6; clearIndex++)
                {
                    int temp = m_send_list.Columns[clearIndex].Text.IndexOf("△");

                    if (temp == -1)
                    {
                        continue;
                    }
                    else
                    {
                        m_send_list.Columns[clearIndex].Text = m_send_list.Columns[clearIndex].Text.Substring(0, temp);
                    }
                }

                m_send_list.Columns[index].Text = m_send_list.Columns[index].Text + "△";
            }
            else
            {

                // For example, "主旨△" is cut back to "主旨" before the default order is restored.
                m_send_list.Columns[index].Text = m_send_list.Columns[index].Text.Substring(0, position);

                orderby = orderdef;



                fill_send_list();
                return;
            }

            switch (index)
            {
                case 0://如果點擊的是寄件人欄
                    // Sorts by the sender's employee number, which the query's filter makes the
                    // same for every row.
                    orderby = " ORDER BY sender_emp_no";
                    break;
                case 1://接收者欄
                    orderby = " ORDER BY receiver_emp_name";
                    break;

                case 2://發送日期
                    // The yyyy/mm/dd text sorts in date order. The time sort in case 3 compares
                    // only the time of day, across all dates.
                    orderby = " ORDER BY to_char(SEND_TIME,'yyyy/mm/dd')";
                    break;

                case 3://發送時間
                    orderby = " ORDER BY to_char(SEND_TIME,'hh24:mi:ss')";
                    break;

                case 4://主旨
                    orderby = " ORDER BY MAIL_SUBJECT";
                    break;

                case 5://附件
                    orderby = " ORDER BY FILE_FLAG";
                    break;
                default:
                    break;
            }

          
            fill_send_list();
        }



        private void m_send_list_DoubleClick(object sender, EventArgs e)
        {
            m_btn_resend_Click(null, new EventArgs());
        }

        /// <summary>
        /// Sets every row's checkbox to match the select-all box; this uses the row checkboxes, not
        /// the selection.
        /// </summary>
        private void cbAll_Click(object sender, EventArgs e)
        {
            if (this.cbAll.Checked)
            {
                for (int i = 0; i < this.m_send_list.Items.Count; i++)
                {
                    m_send_list.Items[i].Checked = true;
                }
            }
            else
            {
                for (int i = 0; i < this.m_send_list.Items.Count; i++)
                {
                    m_send_list.Items[i].Checked = false;
                }
            }
        }

        private void m_btn_delete_Click(object sender, EventArgs e)
        {
            removemail();
        }

        /// <summary>
        /// 刪除"已發送郵件"列表中選中的郵件。
        /// </summary>
        private void removemail()
        {
            //message warnning
            DialogResult result = MessageBox.Show("你確認要刪除所有選中的郵件?", "警告", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
            if (result == DialogResult.Cancel) return;

            string strSQL = String.Empty;
            comm.Parameters.Clear();


            //連接數據庫
            if (conn.State == ConnectionState.Closed) conn.Open();
            comm.Connection = conn;




            for (int i = 0; i < this.m_send_list.Items.Count; i++)
            {
                if (!m_send_list.Items[i].Checked) continue; // continue to next one if it is not checked		
                string strID = this.m_send_list.Items[i].Tag.ToString();

                try
                {
                    //不刪除，只將SEND_FLAG更新為1
                    strSQL = "UPDATE MES4.R_SEND_INFO SET SEND_FLAG = '1' WHERE MAIL_UNICODE = :MAIL_ID ";
                    comm.CommandType = CommandType.Text;
                    comm.CommandText = strSQL;
                    comm.Parameters.Clear();
                    comm.Parameters.Add("MAIL_ID", strID);
                    comm.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    // A failed update shows its message and the loop moves on to the next checked
                    // row.
                    continue;
                }
            }
            // Afterwards the list is rebuilt and the select-all box cleared, since the rebuilt
            // rows start unchecked.
            conn.Close();
            fill_send_list();
            this.cbAll.Checked = false;
        }

        private void m_send_list_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

    }
}
