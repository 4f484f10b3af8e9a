/*
 * Main mail window and entry point. DDS_Main first runs init, which stores the employee ID, config
 * path and logger in MailMemoryStone. init also builds the shared Oracle connection, command and
 * adapter used by the other forms, and DDS_Main then runs Form1 until it closes. On load the form
 * fills the inbox and starts a background thread that listens for UDP notices. Each notice is
 * handed to onNotice on the UI thread, which either refreshes the inbox or opens a chat
 * invitation. Link labels and inbox double-clicks open read, compose, sent, personal and proxy
 * pages as tabs or windows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OracleClient;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using vs.com.dalbero.evdalor.telrerel.dci.dccp;
using vs.com.dalbero.evdalor.telrerel.dci.ped.itf;

namespace vs.com.dalbero.quabenex.telrerel.dci.mail
{
    /// <summary>
    /// 郵件主窗體: 左邊是功能連結, 右邊是收件箱與打開的郵件頁面
    /// </summary>
    public class Form1 : Form
    {
        private System.ComponentModel.IContainer components = null;
        private SplitContainer splitContainer1;
        public TabControl m_tabControl;
        private TabPage tpInbox;
        public ListView m_mail_list;
        private ColumnHeader m_col_sender;
        private ColumnHeader m_col_subject;
        private ColumnHeader m_col_date;
        private ColumnHeader m_col_time;
        private ColumnHeader m_col_file;
        private LinkLabel l_inbox;
        private LinkLabel l_newmail;
        public LinkLabel l_outbox;
        public LinkLabel lklbperson;
        private LinkLabel l_agent;
        private LinkLabel l_adduser;
        /// <summary>
        /// Pages registered through trackTabPage, kept without duplicates.
        /// </summary>
        private List<TabPage> m_openPages = new List<TabPage>();
        /// <summary>
        /// Opened in Form1_Load and closed in Form1_FormClosed; closing it is what ends the
        /// listener thread.
        /// </summary>
        private UdpClient m_udpNotice;

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 郵件程序入口: 由 EntryPoint 在窗體線程上調用, 窗體關閉后返回
        /// </summary>
        public static void DDS_Main(string[] args, IDCIConfiguration idcic, Action<int, string> log)
        {
            // init comes first so the employee ID and shared database objects exist before the
            // form's Load handler queries the inbox.
            init(idcic, log);
            MailMemoryStone.form1 = new Form1();
            // Blocks on the message loop until the form closes.
            Application.Run(MailMemoryStone.form1);
        }

        /// <summary>
        /// 由設定取得工號, 設定檔目錄與數據庫連接
        /// </summary>
        public static void init(IDCIConfiguration idcic, Action<int, string> log)
        {
            MailMemoryStone.logger = log;
            MailMemoryStone.emp_id = idcic.getProperty("EmpNo");
            // The inbox query filters on EffectiveUID rather than emp_id; both start as the
            // configured EmpNo.
            MailMemoryStone.EffectiveUID = MailMemoryStone.emp_id;
            MailMemoryStone.ConnectionString = idcic.getProperty("ConnectionString");
            // A relative setting resolves against the current directory, and a trailing separator
            // is added so a file name can be appended directly, e.g. "conf" becomes "<current
            // dir>/conf/".
            string sConfigPath = Path.GetFullPath(idcic.getProperty("ConfigPath"));
            if (!sConfigPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                sConfigPath += Path.DirectorySeparatorChar;
            }
            MailMemoryStone.ConfigPath = sConfigPath;

            // The connection is only created here, not opened; each user opens and closes it
            // around its own call.
            OracleDBservice.conn = new OracleConnection(MailMemoryStone.ConnectionString);
            OracleDBservice.comm = new OracleCommand();
            OracleDBservice.comm.Connection = OracleDBservice.conn;
            OracleDBservice.adp = new OracleDataAdapter();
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

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.l_inbox = new System.Windows.Forms.LinkLabel();
            this.l_newmail = new System.Windows.Forms.LinkLabel();
            this.l_outbox = new System.Windows.Forms.LinkLabel();
            this.lklbperson = new System.Windows.Forms.LinkLabel();
            this.l_agent = new System.Windows.Forms.LinkLabel();
            this.l_adduser = new System.Windows.Forms.LinkLabel();
            this.m_tabControl = new System.Windows.Forms.TabControl();
            this.tpInbox = new System.Windows.Forms.TabPage();
            this.m_mail_list = new System.Windows.Forms.ListView();
            this.m_col_sender = new System.Windows.Forms.ColumnHeader();
            this.m_col_subject = new System.Windows.Forms.ColumnHeader();
            this.m_col_date = new System.Windows.Forms.ColumnHeader();
            this.m_col_time = new System.Windows.Forms.ColumnHeader();
            this.m_col_file = new System.Windows.Forms.ColumnHeader();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.m_tabControl.SuspendLayout();
            this.tpInbox.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.l_adduser);
            this.splitContainer1.Panel1.Controls.Add(this.l_agent);
            this.splitContainer1.Panel1.Controls.Add(this.lklbperson);
            this.splitContainer1.Panel1.Controls.Add(this.l_outbox);
            this.splitContainer1.Panel1.Controls.Add(this.l_newmail);
            this.splitContainer1.Panel1.Controls.Add(this.l_inbox);
            this.splitContainer1.Panel2.Controls.Add(this.m_tabControl);
            this.splitContainer1.Size = new System.Drawing.Size(984, 661);
            this.splitContainer1.SplitterDistance = 120;
            this.splitContainer1.TabIndex = 0;
            // 
            // l_inbox
            // 
            this.l_inbox.Location = new System.Drawing.Point(12, 20);
            this.l_inbox.Name = "l_inbox";
            this.l_inbox.Size = new System.Drawing.Size(100, 23);
            this.l_inbox.TabIndex = 0;
            this.l_inbox.TabStop = true;
            this.l_inbox.Text = "收件箱";
            this.l_inbox.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.l_inbox_LinkClicked);
            // 
            // l_newmail
            // 
            this.l_newmail.Location = new System.Drawing.Point(12, 50);
            this.l_newmail.Name = "l_newmail";
            this.l_newmail.Size = new System.Drawing.Size(100, 23);
            this.l_newmail.TabIndex = 1;
            this.l_newmail.TabStop = true;
            this.l_newmail.Text = "寫郵件";
            this.l_newmail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.l_newmail_LinkClicked);
            // 
            // l_outbox
            // 
            this.l_outbox.Location = new System.Drawing.Point(12, 80);
            this.l_outbox.Name = "l_outbox";
            this.l_outbox.Size = new System.Drawing.Size(100, 23);
            this.l_outbox.TabIndex = 2;
            this.l_outbox.TabStop = true;
            this.l_outbox.Text = "發件箱";
            this.l_outbox.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.l_outbox_LinkClicked);
            // 
            // lklbperson
            // 
            this.lklbperson.Location = new System.Drawing.Point(12, 110);
            this.lklbperson.Name = "lklbperson";
            this.lklbperson.Size = new System.Drawing.Size(100, 23);
            this.lklbperson.TabIndex = 3;
            this.lklbperson.TabStop = true;
            this.lklbperson.Text = "個人頁面";
            this.lklbperson.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lklbperson_LinkClicked);
            // 
            // l_agent
            // 
            this.l_agent.Location = new System.Drawing.Point(12, 140);
            this.l_agent.Name = "l_agent";
            this.l_agent.Size = new System.Drawing.Size(100, 23);
            this.l_agent.TabIndex = 4;
            this.l_agent.TabStop = true;
            this.l_agent.Text = "代理人設置";
            this.l_agent.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.l_agent_LinkClicked);
            // 
            // l_adduser
            // 
            this.l_adduser.Location = new System.Drawing.Point(12, 170);
            this.l_adduser.Name = "l_adduser";
            this.l_adduser.Size = new System.Drawing.Size(100, 23);
            this.l_adduser.TabIndex = 5;
            this.l_adduser.TabStop = true;
            this.l_adduser.Text = "新增用戶";
            this.l_adduser.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.l_adduser_LinkClicked);
            // 
            // m_tabControl
            // 
            this.m_tabControl.Controls.Add(this.tpInbox);
            this.m_tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tabControl.Location = new System.Drawing.Point(0, 0);
            this.m_tabControl.Name = "m_tabControl";
            this.m_tabControl.SelectedIndex = 0;
            this.m_tabControl.Size = new System.Drawing.Size(860, 661);
            this.m_tabControl.TabIndex = 0;
            this.m_tabControl.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.m_tabControl_ControlRemoved);
            // 
            // tpInbox
            // 
            this.tpInbox.Controls.Add(this.m_mail_list);
            this.tpInbox.Location = new System.Drawing.Point(4, 22);
            this.tpInbox.Name = "tpInbox";
            this.tpInbox.Size = new System.Drawing.Size(852, 635);
            this.tpInbox.TabIndex = 0;
            this.tpInbox.Text = "收件箱";
            // 
            // m_mail_list
            // 
            this.m_mail_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_col_sender,
            this.m_col_subject,
            this.m_col_date,
            this.m_col_time,
            this.m_col_file});
            this.m_mail_list.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_mail_list.FullRowSelect = true;
            this.m_mail_list.Location = new System.Drawing.Point(0, 0);
            this.m_mail_list.MultiSelect = false;
            this.m_mail_list.Name = "m_mail_list";
            this.m_mail_list.Size = new System.Drawing.Size(852, 635);
            this.m_mail_list.TabIndex = 0;
            this.m_mail_list.UseCompatibleStateImageBehavior = false;
            this.m_mail_list.View = System.Windows.Forms.View.Details;
            this.m_mail_list.DoubleClick += new System.EventHandler(this.m_mail_list_DoubleClick);
            // 
            // m_col_sender
            // 
            this.m_col_sender.Text = "寄件人";
            this.m_col_sender.Width = 100;
            // 
            // m_col_subject
            // 
            this.m_col_subject.Text = "主旨";
            this.m_col_subject.Width = 400;
            // 
            // m_col_date
            // 
            this.m_col_date.Text = "日期";
            this.m_col_date.Width = 100;
            // 
            // m_col_time
            // 
            this.m_col_time.Text = "時間";
            this.m_col_time.Width = 100;
            // 
            // m_col_file
            // 
            this.m_col_file.Text = "附件";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 661);
            this.Controls.Add(this.splitContainer1);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DCI 郵件";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.m_tabControl.ResumeLayout(false);
            this.tpInbox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private void Form1_Load(object sender, EventArgs e)
        {
            // The inbox is filled before listening starts.
            refresh_mail_list();
            try
            {
                // If the port is taken, the SocketException is logged at level 3 and the form
                // keeps working without live notices.
                m_udpNotice = new UdpClient(int.Parse(vs.Properties.Resources.sNotificationPort));
                Thread thdNotice = new Thread(receiveNotice);
                // The thread is a background thread, so its blocked Receive does not keep the
                // process alive after the form closes.
                thdNotice.IsBackground = true;
                thdNotice.Start();
            }
            catch (SocketException ex)
            {
                MailMemoryStone.log(3, "Form1: 通知端口不可用: " + ex.Message);
            }
        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_udpNotice != null) m_udpNotice.Close();
        }

        /// <summary>
        /// 接收郵件與會話通知 (mes1.msg_send 發出的 UDP 報文)
        /// </summary>
        private void receiveNotice()
        {
            // Any address with port 0 accepts datagrams from every sender, and Receive overwrites
            // remote with the actual sender.
            IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
            try
            {
                while (true)
                {
                    // Bytes are decoded with Encoding.Default, so senders must use the same code
                    // page.
                    string sMsg = Encoding.Default.GetString(m_udpNotice.Receive(ref remote));
                    // BeginInvoke queues onNotice on the UI thread without waiting, so this thread
                    // goes straight back to Receive.
                    this.BeginInvoke(new Action<string>(onNotice), sMsg);
                }
            }
            catch (Exception)
            {
                // 窗體關閉時端口已關閉
            }
        }

        /// <summary>
        /// 處理一條通知: "mail..." 刷新收件箱; "chat...@服務器地址#邀請人" 打開會話邀請
        /// </summary>
        public void onNotice(string sMsg)
        {
            if (sMsg.StartsWith("mail"))
            {
                refresh_mail_list();
            }
            else if (sMsg.StartsWith("chat"))
            {
                // Example: "chat@srv#E123" gives iAt 4 and iSharp 8, so serverip is Substring(5,
                // 3) = "srv" and the inviter is "E123". A message missing either mark is ignored.
                int iAt = sMsg.IndexOf('@');
                int iSharp = sMsg.IndexOf('#', iAt + 1);
                if (iAt < 0 || iSharp < 0) return;
                formNotice notice = new formNotice();
                notice.userID = MailMemoryStone.emp_id;
                notice.serverip = sMsg.Substring(iAt + 1, iSharp - iAt - 1);
                notice.label1.Text = sMsg.Substring(iSharp + 1) + " 邀請您會話";
                notice.Show();
            }
        }

        /// <summary>
        /// 重新讀取收件箱
        /// </summary>
        public void refresh_mail_list()
        {
            // The query returns mail ID, sender name, subject, date, time and attachment flag. Its
            // inner join drops mails whose sender has no C_EMP row.
            IDCIDBAccess myDBAccess = MailMemoryStone.getConnection();
            try
            {
                myDBAccess.clearParameters();
                myDBAccess.addParameter("UID", DbType.String, MailMemoryStone.EffectiveUID);
                DataTable dt = myDBAccess.executeQuery(@"
SELECT a.MAIL_UNICODE,b.EMP_NAME,a.MAIL_SUBJECT,to_char(a.RECEIVER_TIME,'yyyy/mm/dd'),to_char(a.RECEIVER_TIME,'hh24:mi:ss'),a.FILE_FLAG 
FROM MES4.R_MAIL_INFO a, MES1.C_EMP b 
WHERE a.MAIL_SENDER_EMP_NO = b.EMP_NO AND a.MAIL_RECEIVER_EMP_NO = :UID 
ORDER BY a.RECEIVER_TIME DESC
").Tables[0];

                // BeginUpdate stops a repaint per item while the list is rebuilt.
                m_mail_list.BeginUpdate();
                m_mail_list.Items.Clear();
                for (int index = 0; index < dt.Rows.Count; index++)
                {
                    ListViewItem item = new ListViewItem(dt.Rows[index][1].ToString());
                    item.SubItems.Add(dt.Rows[index][2].ToString());
                    item.SubItems.Add(dt.Rows[index][3].ToString());
                    item.SubItems.Add(dt.Rows[index][4].ToString());
                    // A flag of "0" shows blank; any other value shows 有附件.
                    item.SubItems.Add(dt.Rows[index][5].ToString() == "0" ? "" : "有附件");
                    // The mail ID is kept in Tag for the double-click handler.
                    item.Tag = dt.Rows[index][0].ToString();
                    // Even rows are light gray and odd rows white smoke.
                    item.BackColor = (index % 2) == 0 ? Color.LightGray : Color.WhiteSmoke;
                    m_mail_list.Items.Add(item);
                }
                m_mail_list.EndUpdate();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                myDBAccess.release();
            }
        }

        /// <summary>
        /// 刪除收件人的一封郵件 (其他收件人與寄件備份不受影響)
        /// </summary>
        public void deleteMail(object sender, string mailId, string uid)
        {
            IDCIDBAccess myDBAccess = MailMemoryStone.getConnection();
            try
            {
                myDBAccess.clearParameters();
                myDBAccess.addParameter("MAIL_ID", DbType.String, mailId);
                myDBAccess.addParameter("UID", DbType.String, uid);
                myDBAccess.executeUpdate("DELETE FROM MES4.R_MAIL_INFO WHERE MAIL_UNICODE = :MAIL_ID AND MAIL_RECEIVER_EMP_NO = :UID", null);
            }
            catch (Exception ex)
            {
                // Errors are only shown and the method returns normally, so callers cannot tell
                // that a delete failed.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                myDBAccess.release();
            }
        }

        public void trackTabPage(TabPage page)
        {
            // Adding an already tracked page does nothing, and detrackTabPage likewise ignores
            // untracked pages.
            if (!m_openPages.Contains(page)) m_openPages.Add(page);
        }

        public void detrackTabPage(TabPage page)
        {
            m_openPages.Remove(page);
        }

        private void m_tabControl_ControlRemoved(object sender, ControlEventArgs e)
        {
            // 關閉含焦點或含活動控件的頁面時先移開焦點 (Mono 的 TabControl 否則會選到已移除的頁面;
            // 消息框關閉后 ContainsFocus 為 false, 但 splitContainer1 的 ActiveControl 仍在頁面內)
            if (e.Control.ContainsFocus || e.Control.Contains(splitContainer1.ActiveControl)) l_inbox.Focus();
        }

        private void addPage(TabPage page)
        {
            // Adds the page, then selects it, so the new page comes to the front at once.
            m_tabControl.Controls.Add(page);
            m_tabControl.SelectedTab = page;
        }

        private void m_mail_list_DoubleClick(object sender, EventArgs e)
        {
            // A double-click with nothing selected is ignored.
            if (m_mail_list.SelectedItems.Count == 0) return;
            ListViewItem item = m_mail_list.SelectedItems[0];

            ReadPage page = new ReadPage(m_tabControl);
            page.tpIncurred = tpInbox;
            page.Text = item.SubItems[1].Text;
            // Long subjects are cut to the first 10 characters plus "..", so a 14-character
            // subject shows as 12.
            if (page.Text.Length > 10) page.Text = page.Text.Substring(0, 10) + "..";
            page.RM.mail_id = item.Tag.ToString();
            page.RM.Load();
            addPage(page);
        }

        private void l_inbox_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Refreshes before switching so the inbox tab shows current mail.
            refresh_mail_list();
            m_tabControl.SelectedTab = tpInbox;
        }

        private void l_newmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            addPage(new NewPage(m_tabControl, null));
        }

        private void l_outbox_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SentPage page = new SentPage(m_tabControl);
            page.fill_send_list();
            addPage(page);
            // Disabled after opening, so this link cannot open a second sent page until something
            // re-enables it.
            l_outbox.Enabled = false;
        }

        private void lklbperson_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            addPage(new Person(m_tabControl, "個人頁面"));
            lklbperson.Enabled = false;
        }

        private void l_agent_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            AgentMain agentMain = new AgentMain(MailMemoryStone.emp_id);
            agentMain.Show();
            // The window is shown non-modally, and its list is filled after Show.
            agentMain.fill_agent_list();
        }

        private void l_adduser_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            adduser dlg = new adduser();
            dlg.ShowDialog(this);
            // ShowDialog does not dispose the form when it closes, so it is disposed here.
            dlg.Dispose();
        }
    }
}
