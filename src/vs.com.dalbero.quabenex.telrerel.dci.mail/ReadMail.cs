/*
 * Reads one mail from an Oracle store and shows it in a tab page: sender, receivers, subject, body
 * and a list of attachment names, all keyed by mail_id. The owner sets mail_id and m_tabControl
 * and then calls Load, which fills every field; reply, forward, delete and exit then work on that
 * same tab control and the Form1 that contains it. Attachment bodies are read over the shared conn
 * and comm objects, and every other query goes through an IDCIDBAccess taken from MailMemoryStone
 * and released after use. Reply and forward each open a new NewPage and select it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Data;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Threading;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Data.Common;
using System.Data.OracleClient;
using System.Collections.Generic;

using vs.com.dalbero.evdalor.telrerel.dci.ped.itf;

namespace vs.com.dalbero.quabenex.telrerel.dci.mail
{
    public class ReadMail : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Tab control that holds this view's ReadPage; reply and forward add pages to it, and its
        /// great-grandparent is cast to Form1 to close or delete the mail, so it must be set before
        /// any button is used.
        /// </summary>
        public System.Windows.Forms.TabControl m_tabControl;
        /// <summary>
        /// Key of the shown mail, matched against MAIL_UNICODE in every query, update and delete in
        /// this class; it must be set before Load.
        /// </summary>
        public string mail_id = string.Empty;
        private ColumnHeader m_file_list_no;
        private ColumnHeader m_list_file_name;
        /// <summary>
        /// Sender name as loaded from the database, kept apart from the editable m_sender box so
        /// reply and forward use the stored value.
        /// </summary>
        private string m_str_sender = string.Empty;
        private string m_str_subject = string.Empty;
        private SaveFileDialog m_saveFileDialog;
        private vs.com.dalbero.quabenex.telrerel.dci.XPControls.XPPanel groupBox1;
        private System.Windows.Forms.RichTextBox m_rich_content;
        public System.Windows.Forms.TextBox m_reviver;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListView m_file_list;
        public System.Windows.Forms.TextBox m_subject;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.TextBox m_sender;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private XPControls.XPButton m_btn_rev;
        private XPControls.XPButton m_btn_exit;
        private XPControls.XPButton m_btn_res;
        private System.Windows.Forms.Panel panel2;
        private XPControls.XPPanel panel3;
        private XPControls.XPButton xpButton1;
        private FolderBrowserDialog folderSelPath;
        private System.Windows.Forms.Label m_lab_file;
        /// <summary>       
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// These connection, command and adapter objects come from OracleDBservice, so other users
        /// of that service share them; the attachment downloads open conn when it is closed and
        /// always close it afterwards.
        /// </summary>
        private OracleConnection conn;
        private OracleCommand comm;

        private XPControls.XPButton DelMailButton;
        private XPControls.XPButton xpButton2;
        private XPControls.XPButton xpButton3;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private OracleDataAdapter adp;

        /// <summary>
        /// The three buttons set visible here are hidden by InitializeComponent, so these lines
        /// must run after it; DetectUrls is what makes rich_memo_LinkClicked fire for links in the
        /// body.
        /// </summary>
        public ReadMail()
        {
            conn = OracleDBservice.conn;
            comm = OracleDBservice.comm;

            adp = OracleDBservice.adp;

            InitializeComponent();

            xpButton2.Visible = true;
            xpButton3.Visible = true;
            DelMailButton.Visible = true;
            m_rich_content.DetectUrls = true;
        }

        /// <summary>
        /// Public entry point that fills the view; mail_id must already hold the key, or the first
        /// query finds no row and the fields stay empty.
        /// </summary>
        public void Load()
        {
            readpage_Load();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReadMail));
            this.m_saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.folderSelPath = new System.Windows.Forms.FolderBrowserDialog();
            this.panel3 = new vs.com.dalbero.quabenex.telrerel.dci.XPControls.XPPanel(this.components);
            this.m_rich_content = new System.Windows.Forms.RichTextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_subject = new System.Windows.Forms.TextBox();
            this.m_reviver = new System.Windows.Forms.TextBox();
            this.xpButton3 = new XPControls.XPButton();
            this.DelMailButton = new XPControls.XPButton();
            this.m_btn_res = new XPControls.XPButton();
            this.m_btn_rev = new XPControls.XPButton();
            this.m_btn_exit = new XPControls.XPButton();
            this.m_sender = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new vs.com.dalbero.quabenex.telrerel.dci.XPControls.XPPanel(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.m_lab_file = new System.Windows.Forms.Label();
            this.xpButton2 = new XPControls.XPButton();
            this.xpButton1 = new XPControls.XPButton();
            this.m_file_list = new System.Windows.Forms.ListView();
            this.m_file_list_no = new System.Windows.Forms.ColumnHeader();
            this.m_list_file_name = new System.Windows.Forms.ColumnHeader();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.m_rich_content);
            this.panel3.Controls.Add(this.panel1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(828, 376);
            this.panel3.TabIndex = 32;
            // 
            // m_rich_content
            // 
            this.m_rich_content.AcceptsTab = true;
            this.m_rich_content.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_rich_content.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_rich_content.Location = new System.Drawing.Point(-1, 117);
            this.m_rich_content.Name = "m_rich_content";
            this.m_rich_content.ReadOnly = true;
            this.m_rich_content.Size = new System.Drawing.Size(828, 249);
            this.m_rich_content.TabIndex = 31;
            this.m_rich_content.Text = "";
            this.m_rich_content.WordWrap = false;
            this.m_rich_content.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rich_memo_KeyDown);
            this.m_rich_content.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.rich_memo_LinkClicked);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.Controls.Add(this.m_subject);
            this.panel1.Controls.Add(this.m_reviver);
            this.panel1.Controls.Add(this.xpButton3);
            this.panel1.Controls.Add(this.DelMailButton);
            this.panel1.Controls.Add(this.m_btn_res);
            this.panel1.Controls.Add(this.m_btn_rev);
            this.panel1.Controls.Add(this.m_btn_exit);
            this.panel1.Controls.Add(this.m_sender);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(-1, -1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(828, 133);
            this.panel1.TabIndex = 21;
            // 
            // m_subject
            // 
            this.m_subject.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_subject.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_subject.Location = new System.Drawing.Point(84, 89);
            this.m_subject.MaxLength = 1000;
            this.m_subject.Name = "m_subject";
            this.m_subject.Size = new System.Drawing.Size(720, 25);
            this.m_subject.TabIndex = 27;
            // 
            // m_reviver
            // 
            this.m_reviver.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_reviver.BackColor = System.Drawing.SystemColors.Info;
            this.m_reviver.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_reviver.ForeColor = System.Drawing.SystemColors.InfoText;
            this.m_reviver.Location = new System.Drawing.Point(84, 61);
            this.m_reviver.MaxLength = 1000;
            this.m_reviver.Name = "m_reviver";
            this.m_reviver.Size = new System.Drawing.Size(720, 25);
            this.m_reviver.TabIndex = 30;
            // 
            // xpButton3
            // 
            this.xpButton3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.xpButton3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.xpButton3.Image = ((System.Drawing.Image)(resources.GetObject("xpButton3.Image")));
            this.xpButton3.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.xpButton3.Location = new System.Drawing.Point(428, 5);
            this.xpButton3.Name = "xpButton3";
            this.xpButton3.Size = new System.Drawing.Size(75, 22);
            this.xpButton3.TabIndex = 22;
            this.xpButton3.Text = "下 載";
            this.xpButton3.Visible = false;
            this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
            // 
            // DelMailButton
            // 
            this.DelMailButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DelMailButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.DelMailButton.Image = ((System.Drawing.Image)(resources.GetObject("DelMailButton.Image")));
            this.DelMailButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.DelMailButton.Location = new System.Drawing.Point(327, 5);
            this.DelMailButton.Name = "DelMailButton";
            this.DelMailButton.Size = new System.Drawing.Size(75, 22);
            this.DelMailButton.TabIndex = 22;
            this.DelMailButton.Text = "刪 除";
            this.DelMailButton.Visible = false;
            this.DelMailButton.Click += new System.EventHandler(this.onDelMailButton_Click);
            // 
            // m_btn_res
            // 
            this.m_btn_res.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_btn_res.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn_res.Image = ((System.Drawing.Image)(resources.GetObject("m_btn_res.Image")));
            this.m_btn_res.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_btn_res.Location = new System.Drawing.Point(227, 5);
            this.m_btn_res.Name = "m_btn_res";
            this.m_btn_res.Size = new System.Drawing.Size(75, 22);
            this.m_btn_res.TabIndex = 22;
            this.m_btn_res.Text = "回 信";
            this.m_btn_res.Click += new System.EventHandler(this.m_btn_res_Click);
            // 
            // m_btn_rev
            // 
            this.m_btn_rev.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_btn_rev.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn_rev.Image = ((System.Drawing.Image)(resources.GetObject("m_btn_rev.Image")));
            this.m_btn_rev.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_btn_rev.Location = new System.Drawing.Point(128, 5);
            this.m_btn_rev.Name = "m_btn_rev";
            this.m_btn_rev.Size = new System.Drawing.Size(75, 22);
            this.m_btn_rev.TabIndex = 24;
            this.m_btn_rev.Text = "轉 寄";
            this.m_btn_rev.Click += new System.EventHandler(this.m_btn_rev_Click);
            // 
            // m_btn_exit
            // 
            this.m_btn_exit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_btn_exit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn_exit.Image = ((System.Drawing.Image)(resources.GetObject("m_btn_exit.Image")));
            this.m_btn_exit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_btn_exit.Location = new System.Drawing.Point(29, 5);
            this.m_btn_exit.Name = "m_btn_exit";
            this.m_btn_exit.Size = new System.Drawing.Size(75, 22);
            this.m_btn_exit.TabIndex = 23;
            this.m_btn_exit.Text = "退 出";
            this.m_btn_exit.Click += new System.EventHandler(this.m_btn_exit_Click);
            // 
            // m_sender
            // 
            this.m_sender.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_sender.BackColor = System.Drawing.SystemColors.Info;
            this.m_sender.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_sender.ForeColor = System.Drawing.SystemColors.InfoText;
            this.m_sender.Location = new System.Drawing.Point(84, 33);
            this.m_sender.MaxLength = 1000;
            this.m_sender.Name = "m_sender";
            this.m_sender.Size = new System.Drawing.Size(720, 25);
            this.m_sender.TabIndex = 19;
            this.m_sender.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_sender_KeyDown);
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(25, 88);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(70, 23);
            this.label4.TabIndex = 26;
            this.label4.Text = "主    題﹕";
            this.label4.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(20, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 23);
            this.label2.TabIndex = 29;
            this.label2.Text = "收件人:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(20, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 23);
            this.label1.TabIndex = 17;
            this.label1.Text = "發件人:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // groupBox1
            // 
            this.groupBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.groupBox1.Controls.Add(this.panel2);
            this.groupBox1.Controls.Add(this.m_file_list);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox1.Location = new System.Drawing.Point(0, 376);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(828, 220);
            this.groupBox1.TabIndex = 4;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.m_lab_file);
            this.panel2.Controls.Add(this.xpButton2);
            this.panel2.Controls.Add(this.xpButton1);
            this.panel2.Location = new System.Drawing.Point(-1, -1);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(828, 39);
            this.panel2.TabIndex = 29;
            // 
            // m_lab_file
            // 
            this.m_lab_file.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lab_file.BackColor = System.Drawing.Color.Transparent;
            this.m_lab_file.ForeColor = System.Drawing.Color.Red;
            this.m_lab_file.Location = new System.Drawing.Point(0, 15);
            this.m_lab_file.Name = "m_lab_file";
            this.m_lab_file.Size = new System.Drawing.Size(162, 20);
            this.m_lab_file.TabIndex = 26;
            this.m_lab_file.Text = "雙擊文件名下載附件﹕";
            // 
            // xpButton2
            // 
            this.xpButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.xpButton2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.xpButton2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.xpButton2.Image = ((System.Drawing.Image)(resources.GetObject("xpButton2.Image")));
            this.xpButton2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.xpButton2.Location = new System.Drawing.Point(293, 11);
            this.xpButton2.Name = "xpButton2";
            this.xpButton2.Size = new System.Drawing.Size(108, 25);
            this.xpButton2.TabIndex = 25;
            this.xpButton2.Text = "清除所有附件";
            this.xpButton2.Visible = false;
            this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
            // 
            // xpButton1
            // 
            this.xpButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.xpButton1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.xpButton1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.xpButton1.Image = ((System.Drawing.Image)(resources.GetObject("xpButton1.Image")));
            this.xpButton1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.xpButton1.Location = new System.Drawing.Point(168, 11);
            this.xpButton1.Name = "xpButton1";
            this.xpButton1.Size = new System.Drawing.Size(108, 25);
            this.xpButton1.TabIndex = 25;
            this.xpButton1.Text = "下載所有附件";
            this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
            // 
            // m_file_list
            // 
            this.m_file_list.AllowDrop = true;
            this.m_file_list.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_file_list.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_file_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_file_list_no,
            this.m_list_file_name});
            this.m_file_list.FullRowSelect = true;
            this.m_file_list.Location = new System.Drawing.Point(-1, 38);
            this.m_file_list.MultiSelect = false;
            this.m_file_list.Name = "m_file_list";
            this.m_file_list.Size = new System.Drawing.Size(828, 176);
            this.m_file_list.TabIndex = 28;
            this.m_file_list.UseCompatibleStateImageBehavior = false;
            this.m_file_list.View = System.Windows.Forms.View.Details;
            this.m_file_list.DoubleClick += new System.EventHandler(this.m_file_list_DoubleClick);
            // 
            // m_file_list_no
            // 
            this.m_file_list_no.Text = "NO";
            // 
            // m_list_file_name
            // 
            this.m_list_file_name.Text = "文件名";
            this.m_list_file_name.Width = 500;
            // 
            // ReadMail
            // 
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.groupBox1);
            this.Name = "ReadMail";
            this.Size = new System.Drawing.Size(828, 596);
            this.panel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #region 事件	
        private void m_sender_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Ctrl+F4 or Ctrl+B in the sender box closes the page, the same as the exit button.
            if ((e.KeyCode == Keys.F4 || e.KeyCode == Keys.B) && e.Control)
            {
                m_btn_exit_Click(sender, e);
            }
        }

        //添加超文本链接，打开文件
        private void rich_memo_LinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e)
        {
            try
            {
                // Passes the clicked link text to the shell; any failure, such as a path that
                // cannot be found, only shows a message box that quotes the link.
                System.Diagnostics.Process.Start(e.LinkText);
            }
            catch (Exception)
            {
                MessageBox.Show("由於路徑中可能包含中文字符,導致此鏈接無法找到'" + e.LinkText + "'目錄文件!");
            }
        }

        private void rich_memo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Shortcuts in the body: Ctrl+B or Ctrl+F4 closes, Ctrl+R replies and Ctrl+T forwards,
            // each by calling the matching button handler.
            if ((e.KeyCode == Keys.B || e.KeyCode == Keys.F4) && e.Control)
            {
                m_btn_exit_Click(sender, e);
            }
            else if (e.KeyCode == Keys.R && e.Control)
            {
                m_btn_res_Click(sender, e);
            }
            else if (e.KeyCode == Keys.T && e.Control)
            {
                m_btn_rev_Click(sender, e);
            }
        }

        private void m_btn_res_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The reply goes to the stored sender only, with no parent mail id; the tab title
                // is cut to ten characters plus "..", so a subject of "Weekly report" gives a
                // title of "回信﹕ Weekly..".
                NewPage page = new NewPage(m_tabControl, "回信");

                page.sDepentMailID = null;
                page.m_target.Text = m_str_sender;
                page.Text = page.m_subject.Text = "回信﹕ " + m_str_subject;
                if (page.Text.Length > 10) page.Text = page.Text.Substring(0, 10) + "..";
                page.ImageIndex = 1;
                m_tabControl.Controls.Add(page);
                m_tabControl.SelectedTab = page;
                page.rich_memo.Focus();
            }
            catch (Exception ce)
            {
                MessageBox.Show(ce.ToString());
            }
        }

        private void m_btn_rev_Click(object sender, System.EventArgs e)
        {
            // The attachment prompt only appears when the list has items, so with no attachments
            // diaResult stays Cancel and nothing is copied.
            DialogResult diaResult = DialogResult.Cancel;
            if (m_file_list.Items.Count != 0)
            {
                diaResult = MessageBox.Show("是否包含附件?", "警告", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
            }

            IDCIDBAccess myDBAccess = MailMemoryStone.getConnection();
            try
            {
                myDBAccess.clearParameters();
                myDBAccess.addParameter("EMP_NO", DbType.String, MailMemoryStone.emp_id);
				// Looks up the current user's name from MailMemoryStone.emp_id; it is removed from
				// the receiver list and written into the forwarded body.
				String empName = (String)myDBAccess.executeScalar(@"
SELECT EMP_NAME FROM MES1.C_EMP WHERE EMP_NO = :EMP_NO
", null);

                NewPage page = new NewPage(m_tabControl, "轉寄");
                // Unlike a reply, a forward keeps this mail's id as the parent mail.
                page.sDepentMailID = this.mail_id;
                
                // Removes the current user from the comma-joined receivers: with receivers "A,B,C"
                // and user "B", "B," matches and the target becomes "A,C"; when the name is not
                // found in either form, the target falls back to the sender alone.
                if (m_reviver.Text.Contains(empName + ","))
                {
                    page.m_target.Text = m_reviver.Text.Replace(empName + ",", "");
                }
                else if (m_reviver.Text.Contains("," + empName))
                {
                    page.m_target.Text = m_reviver.Text.Replace("," + empName, "");
                }
                else
                {
                    page.m_target.Text = m_str_sender;
                }

                // Puts the sender first when it is not already present, so the example above
                // becomes "S,A,C" for sender S.
                if (!page.m_target.Text.Contains(m_str_sender)) page.m_target.Text = m_str_sender + "," + page.m_target.Text;

                page.Text = page.m_subject.Text = "轉寄﹕ " + m_str_subject;
                if (page.Text.Length > 10) page.Text = page.Text.Substring(0, 10) + "..";
                // The original body is copied as RTF, then a header with the user's name is
                // inserted at position 0 and a footer is appended; the caret ends at the top.
                page.rich_memo.Rtf = m_rich_content.Rtf;
                page.rich_memo.SelectionStart = 0;
                page.rich_memo.SelectionLength = 0;
                page.rich_memo.SelectedText = string.Format("\n\n\t\t\t\t{0}\n-------------------------------------------------------------------------------------------------------\n", empName);
                page.rich_memo.AppendText("\n-------------------------------------------------------------------------------------------------------");
                page.rich_memo.AppendText(string.Format("\n該郵件轉寄與: {0}\n", empName));
                page.rich_memo.SelectionStart = 0;

                page.ImageIndex = 1;

                if (diaResult == DialogResult.OK)
                {
                    // Items are cloned because a ListViewItem can belong to only one ListView at a
                    // time.
                    foreach (ListViewItem lvItem in m_file_list.Items)
                    {
                        ListViewItem clone_lvItem = (ListViewItem)lvItem.Clone();
                        page.m_file_list.Items.Add(clone_lvItem);
                    }
                }
                m_tabControl.Controls.Add(page);
                m_tabControl.SelectedTab = page;
                page.rich_memo.Focus();
            }
            catch (Exception ce)
            {
                MessageBox.Show(ce.Message);
            }
            finally
            {
				// The database access object is released on every path, including after an error.
				myDBAccess.release();
				myDBAccess = null;
			}
        }

        public string GetRandomColor()
        {
            // Red comes from a generator seeded with the current tick count, and green from a
            // second one seeded after a pause of up to 49 ms, so the two seeds come from different
            // tick readings.
            Random RandomNum_First = new Random((int)DateTime.Now.Ticks);

            //　awaiting for moment   
            System.Threading.Thread.Sleep(RandomNum_First.Next(50));
            Random RandomNum_Sencond = new Random((int)DateTime.Now.Ticks);

            //　使用System.Drawing.Color结构 
            int int_Red = RandomNum_First.Next(256);
            int int_Green = RandomNum_Sencond.Next(256);
            // Blue makes up the rest of a total of 400 and is held to 0–255: red 100 and green 50
            // give 250, red 50 and green 40 give 310, cut to 255, and red 250 and green 200 give
            // 0.
            int int_Blue = (int_Red + int_Green > 400) ? 0 : 400 - int_Red - int_Green;
            int_Blue = (int_Blue > 255) ? 255 : int_Blue;
            // Returns the color's Name, which for a color built with FromArgb is its ARGB value
            // written in hexadecimal.
            return Color.FromArgb(int_Red, int_Green, int_Blue).Name;
        }

        private void m_btn_exit_Click(object sender, System.EventArgs e)
        {
            // This control sits inside a ReadPage; the page is untracked in Form1 before it is
            // removed from the tab control.
            ReadPage page = (ReadPage)this.Parent;
			((Form1)m_tabControl.Parent.Parent.Parent).detrackTabPage(page);
			m_tabControl.Controls.Remove(page);
            // Goes back to the tab this page was opened from, but only when that tab is still
            // open.
            if (page.tpIncurred != null && m_tabControl.Controls.Contains(page.tpIncurred))
            {
                m_tabControl.SelectedTab = page.tpIncurred;
            }
        }

        private void m_file_list_DoubleClick(object sender, System.EventArgs e)
        {
            if (m_file_list.SelectedIndices.Count == 0) return;

            int li_id = m_file_list.SelectedIndices[0];

            byte[] data = null;
            string sSql = string.Empty;

            string sPath = string.Empty;
            // Column 1 holds the file name as stored in the database; the default save name is the
            // text after its last backslash, so "C:\docs\a.txt" suggests "a.txt", and a name with
            // no backslash is used whole.
            string srcURI = m_file_list.Items[li_id].SubItems[1].Text;

            string desPath = srcURI.Substring(srcURI.LastIndexOf("\\") + 1, srcURI.Length - srcURI.LastIndexOf("\\") - 1);
            m_saveFileDialog.FileName = desPath;
            DialogResult diaResult = m_saveFileDialog.ShowDialog();

            if (diaResult == DialogResult.OK)
            {
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    sPath = m_saveFileDialog.FileName;
                    comm.Parameters.Clear();
                    if (conn.State == ConnectionState.Closed)
                        conn.Open();
                    comm.Connection = conn;
                    OracleDataReader dr = null;
                    FileStream fs=null;
                    try
                    {
						sSql = "SELECT FILE_BODY FROM MES4.R_MAIL_FILE_BODY WHERE MAIL_UNICODE= :MAIL_ID AND FILE_NAME = :FILE_NAME";
						comm.CommandType = CommandType.Text;
						comm.CommandText = sSql;
						comm.Parameters.Add("MAIL_ID", this.mail_id);
						// The full stored name, not the shortened one, is the key in the body
						// table.
						comm.Parameters.Add("FILE_NAME", srcURI);
						dr = comm.ExecuteReader();

						if (dr.Read().Equals(false))
						{
							System.Windows.Forms.MessageBox.Show("下載文件失敗﹗");
							return;
						}

						// Calling GetBytes with a null buffer returns the length of the field,
						// which sizes the array; the second call then copies the whole body into
						// it.
						data = new byte[dr.GetBytes(0, 0, null, 0, Int32.MaxValue)];
						dr.GetBytes(0, 0, data, 0, data.Length);
						fs = new FileStream(m_saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
						fs.Write(data, 0, data.Length);
						fs.Close();
						this.Cursor = Cursors.Arrow;
					}
					catch (Exception er)
					{
						this.Cursor = Cursors.Arrow;
						System.Windows.Forms.MessageBox.Show("下載文件失敗﹗" + er);
						return;
					}
					finally
					{
						// The reader and the file are closed on success and on failure; the outer
						// finally closes the connection even after the early returns.
						if (dr != null)
							dr.Close();
						if (fs != null)
							fs.Close();
					}
					try
					{
						this.Cursor = Cursors.Arrow;
						MessageBox.Show("附件下載完畢!", "提示");
					}
					catch (Exception e1)
					{
						MessageBox.Show(e1.Message);
					}
                }
                finally
                {
                    conn.Close();
                }
            }

        }

        private void readpage_Load()
        {
            IDCIDBAccess myDBAccess = MailMemoryStone.getConnection();
            try
            {
                myDBAccess.clearParameters();
				myDBAccess.addParameter("MAIL_ID", DbType.String, mail_id);
				DataTable dt = myDBAccess.executeQuery(@"
SELECT b1.EMP_NAME SENDER_EMP_NAME,b2.EMP_NAME RECEIVER_EMP_NAME,MAIL_SUBJECT,FILE_FLAG,MAIL_CONTENT 
FROM MES4.R_MAIL_INFO a, MES1.C_EMP b1, MES1.C_EMP b2 
WHERE a.MAIL_SENDER_EMP_NO = b1.emp_no AND 
    a.MAIL_RECEIVER_EMP_NO = b2.emp_no AND 
    MAIL_UNICODE = :MAIL_ID 
").Tables[0];

				// Receivers are built up by appending, so the box is emptied first.
				m_reviver.Text = "";
				byte[] data = null;
				string sFile_flag = string.Empty;
				if (dt.Rows.Count > 0)
				{
					// Sender, subject and body come from the first row; the join gives one row for
					// each receiver, so each row adds one name, and two rows give "A,B".
					m_sender.Text = dt.Rows[0]["SENDER_EMP_NAME"].ToString();
					m_str_sender = dt.Rows[0]["SENDER_EMP_NAME"].ToString();

					m_subject.Text = dt.Rows[0]["MAIL_SUBJECT"].ToString();
					m_str_subject = dt.Rows[0]["MAIL_SUBJECT"].ToString();
					sFile_flag = dt.Rows[0]["FILE_FLAG"].ToString();

					data = (byte[])dt.Rows[0]["MAIL_CONTENT"];

					foreach (DataRow dataRow in dt.Rows)
					{
						if (m_reviver.Text == "")
							m_reviver.Text = dataRow["RECEIVER_EMP_NAME"].ToString();
						else
						{
							m_reviver.Text += ",";
							m_reviver.Text += dataRow["RECEIVER_EMP_NAME"].ToString();
						}
					}
				}

				if (data != null)
				{
					// A body whose UTF-8 text contains the character 發 is shown as plain text, and
					// any other body is loaded as RTF.
					if (System.Text.Encoding.UTF8.GetString(data).Contains("發"))
						m_rich_content.Text = System.Text.Encoding.UTF8.GetString(data);
					else
						m_rich_content.Rtf = System.Text.Encoding.UTF8.GetString(data);

					m_rich_content.SelectionStart = 0;
				}

				// A FILE_FLAG of "0" turns the attachment controls off; any other value, including
				// an empty one when no row was found, runs the attachment name query.
				if (sFile_flag == "0")
				{
					m_file_list.Enabled = false;
					xpButton1.Enabled = xpButton2.Enabled = false;
					m_lab_file.Text = "本郵件沒有附件";
				}
				else  //档有附件的情况
				{
					myDBAccess.clearParameters();
					myDBAccess.addParameter("MAIL_ID", DbType.String, mail_id);
					dt = myDBAccess.executeQuery(@"
SELECT FILE_NAME 
FROM MES4.R_MAIL_FILE_BODY 
WHERE MAIL_UNICODE = :MAIL_ID 
").Tables[0];

					int i = 0;
					foreach (DataRow dataRow in dt.Rows)
					{
						// Rows are numbered from 1 in the NO column, and the file name goes into
						// column 1, where the download handlers read it.
						ListViewItem lvItem = new ListViewItem((++i).ToString());
						lvItem.SubItems.Add(dataRow["FILE_NAME"].ToString());
						m_file_list.Items.Add(lvItem);
					}
				}
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.ToString());
            }
            finally
            {
				myDBAccess.release();
			}
        }

        private void xpButton1_Click(object sender, System.EventArgs e)
        {
            try
            {
                DialogResult dialResult = this.folderSelPath.ShowDialog();
                if (dialResult == DialogResult.Cancel)
                    return;
                // One connection stays open for the whole loop and is closed in the outer finally;
                // the command's parameters are cleared on each pass so they do not pile up.
                this.Cursor = Cursors.WaitCursor;
                comm.Parameters.Clear();
                if (conn.State == ConnectionState.Closed)
                {
                    conn.Open();
                }
                comm.Connection = conn;
                string strSql = "SELECT FILE_BODY,length(file_body) FROM MES4.R_MAIL_FILE_BODY WHERE MAIL_UNICODE = :MAIL_ID AND FILE_NAME = :FILE_NAME";

                for (int i = 0; i < this.m_file_list.Items.Count; i++)
                {
                    OracleDataReader dr = null;
                    try
                    {
                        string savePath = this.folderSelPath.SelectedPath;
                        string srcURI = this.m_file_list.Items[i].SubItems[1].Text;
                        string desPath = srcURI.Substring(srcURI.LastIndexOf("\\") + 1, srcURI.Length - srcURI.LastIndexOf("\\") - 1);
                        desPath = savePath + "\\" + desPath;

                        comm.CommandType = CommandType.Text;
                        comm.CommandText = strSql;
                        comm.Parameters.Clear();
                        comm.Parameters.Add("MAIL_ID", this.mail_id);
                        comm.Parameters.Add("FILE_NAME", srcURI);

                        dr = comm.ExecuteReader();

                        // A file with no body row is reported and skipped, and the loop moves on
                        // to the next item.
                        if (dr.Read().Equals(false))
                        {
                            dr.Close();
                            System.Windows.Forms.MessageBox.Show("文件下載失敗: filename = " + srcURI, "下載失敗");
                            continue;
                        }

                        FileStream fs = null;
                        string sSrcFileName = desPath.Substring(desPath.LastIndexOf("\\") + 1, desPath.Length - desPath.LastIndexOf("\\") - 1);

                        try
                        {
                            this.Cursor = Cursors.Arrow;
                            // Looks in the chosen folder for a file with the same short name; when
                            // one exists the user is asked, and answering No writes nothing for
                            // that item.
                            if (Directory.GetFiles(savePath, desPath.Substring(desPath.LastIndexOf("\\") + 1, desPath.Length - desPath.LastIndexOf("\\") - 1)).Length != 0)
                            {
                                DialogResult messageBoxRst = MessageBox.Show("文件 " + sSrcFileName + " 已經存在，是否覆蓋？", "通知", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                                
                                if (messageBoxRst == DialogResult.Yes)
                                {
									byte[] data = new byte[dr.GetBytes(0, 0, null, 0, Int32.MaxValue)];
									dr.GetBytes(0, 0, data, 0, data.Length);
									fs = new FileStream(desPath, FileMode.Create, FileAccess.Write);
									fs.Write(data, 0, data.Length);
								}
                            }
                            else
                            {
								byte[] data = new byte[dr.GetBytes(0, 0, null, 0, Int32.MaxValue)];
								dr.GetBytes(0, 0, data, 0, data.Length);
								fs = new FileStream(desPath, FileMode.Create, FileAccess.Write);
								fs.Write(data, 0, data.Length);
							}
						}
						catch (Exception)
						{
							// A failure to read or write one file is reported with its stored
							// name, and the loop goes on with the rest.
							System.Windows.Forms.MessageBox.Show("文件下載失敗: 是否有相同文件或文件已經損壞: filename = " + srcURI, "下載失敗");
						}
						finally
						{
							if (fs != null)
								fs.Close();
						}
					}
					finally
					{
						if (dr != null)
							dr.Close();
					}
				}
				// The completion message is shown once after the loop, even when some files were
				// skipped or failed.
				try
				{
					this.Cursor = Cursors.Arrow;
					MessageBox.Show("附件下載完畢!", "提示");
				}
				catch (Exception e1)
				{
					MessageBox.Show(e1.Message);
				}
			}
			catch (Exception e1)
			{
				System.Windows.Forms.MessageBox.Show(e1.Message);
			}
			finally
			{
                conn.Close();
            }
        }

        private void onDelMailButton_Click(object sender, System.EventArgs e)
        {
            Form1 form1 = (Form1)m_tabControl.Parent.Parent.Parent;
            // Deletes the mail for MailMemoryStone.EffectiveUID and refreshes the mail list before
            // closing the page, in the same way as the exit button.
            form1.deleteMail(null, mail_id, MailMemoryStone.EffectiveUID);
            form1.refresh_mail_list();
            ReadPage page = (ReadPage)this.Parent;
			((Form1)m_tabControl.Parent.Parent.Parent).detrackTabPage(page);
			m_tabControl.Controls.Remove(page);
            if (page.tpIncurred != null && m_tabControl.Controls.Contains(page.tpIncurred))
            {
                m_tabControl.SelectedTab = page.tpIncurred;
            }
        }

        private void xpButton2_Click(object sender, System.EventArgs e)
        {
            IDCIDBAccess myDBAccess = MailMemoryStone.getConnection();
			try
			{
				// Both changes run in one transaction: the flag is set to "0", which readpage_Load
				// treats as having no attachments, and the body rows are deleted; any exception
				// rolls both back.
				myDBAccess.beginTX();
				myDBAccess.clearParameters();
				myDBAccess.addParameter("FILE_FLAG", DbType.String, "0");
				myDBAccess.addParameter("MAIL_ID", DbType.String, mail_id);
				myDBAccess.executeUpdate(@"
UPDATE MES4.R_MAIL_INFO 
SET FILE_FLAG=:FILE_FLAG 
WHERE MAIL_UNICODE=:MAIL_ID
", null); 

				myDBAccess.clearParameters();
				myDBAccess.addParameter("MAIL_ID", DbType.String, mail_id);
				myDBAccess.executeUpdate(@"
DELETE FROM MES4.R_MAIL_FILE_BODY 
WHERE MAIL_UNICODE=:MAIL_ID
", null); 

                myDBAccess.commit();
                // The list is cleared and the main mail list refreshed only after the commit
                // succeeds.
                this.m_file_list.Items.Clear();
                MailMemoryStone.form1.refresh_mail_list();
            }
            catch (Exception ce)
            {
                myDBAccess.rollback();
                MessageBox.Show(ce.Message);
			}
			finally
			{
				myDBAccess.release();
				myDBAccess = null;
			}
        }

        private void xpButton3_Click(object sender, System.EventArgs e)
        {
            // Offers the desktop as the folder, with the subject as the file name after every
            // invalid file or path character is removed, so "Q1/Q2 plan?" becomes "Q1Q2 plan.rtf".
            this.saveFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            this.saveFileDialog1.Title = "Save Mail Content";
            string fileName = this.m_subject.Text + ".rtf";
            string sIllegalChar = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());
            this.saveFileDialog1.FileName =this.m_subject.Text + ".rtf";
            foreach (char c in sIllegalChar)
            {
                fileName = fileName.Replace(c.ToString(), "");
            }
            this.saveFileDialog1.FileName = fileName;
            if (this.saveFileDialog1.ShowDialog() != DialogResult.Cancel)
            {
                // Writes the shown body as RTF.
                this.m_rich_content.SaveFile(this.saveFileDialog1.FileName,
									   System.Windows.Forms.RichTextBoxStreamType.RichText);
            }
        }
        #endregion
    }
}
