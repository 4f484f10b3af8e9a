/*
 * A WinForms user control for composing an internal mail. The user picks recipients by name,
 * formats the body in a rich text box and collects attachment paths in a list, and the control
 * then writes the mail into Oracle tables through one shared database-access object. Sending runs
 * inside a transaction. Names are resolved to employee numbers and a mail ID is fetched from a
 * database function. Then one R_MAIL_INFO row per recipient is written, attachment bodies are
 * written to R_MAIL_FILE_BODY, and for a new mail a sent-box copy goes to R_SEND_INFO and
 * R_SEND_FILE_BODY; after the commit every recipient is notified. The tab text passed to the
 * constructor picks the mode: new or reply/forward mail sends normally, while any other text makes
 * the body and attachments read-only and sends by copying the stored attachments of an earlier
 * mail. After a successful send or a cancel, the control removes the tab page that contains it,
 * which needs m_tabControl to be set by the host.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Data.OracleClient;
using System.Data.Common;

namespace vs.com.dalbero.quabenex.telrerel.dci.mail
{
    using XPControls;
    using vs.com.dalbero.evdalor.telrerel.dci.ped.itf;

    public class NewMail : UserControl
    {
        /// <summary>
        /// Values written to FILE_FLAG: "1" when the mail carries attachments, "0" when it carries
        /// none; SetMailFlag and the R_SEND_INFO insert both use them.
        /// </summary>
        protected const string WithAttachment = "1";
        protected const string NoAttachment = "0";
        /// <summary>
        /// Set from outside this class; used to remove the enclosing page after send or cancel and
        /// to find the "發件箱" (outbox) page to refresh. sendMail skips the refresh when it is null,
        /// but the send and cancel handlers cast through it without a check.
        /// </summary>
        public TabControl m_tabControl;
        /// <summary>
        /// Toggle states of the bold and underline buttons; they follow button clicks only, not the
        /// font at the current selection.
        /// </summary>
        private bool isBold = false;
        private bool isUnderline = false;
        /// <summary>
        /// Mode selector read by m_send_Click: "傳送" sends a new mail, "重送" resends an earlier one;
        /// the constructor rewrites null, reply and forward to "傳送".
        /// </summary>
        public string sTabText;
        /// <summary>
        /// ID of the source mail; passed as the resend source and also used directly by the forward
        /// branch of sendMail to find attachments that are already stored.
        /// </summary>
        public string sDepentMailID;
        /// <summary>
        /// Set by any body text change, including text appended by the drag-drop handlers; read by
        /// the cancel handler to decide whether to ask for confirmation.
        /// </summary>
        private bool IsMemoChanged;
        private ColumnHeader m_file_list_no;
        private ColumnHeader m_file_list_name;
        private XPPanel groupBox1;
        public RichTextBox rich_memo;
        public ListView m_file_list;
        private Label label3;
        private Button m_pupo;
        public TextBox m_subject;
        public TextBox m_target;
        private Label label2;
        private Label label1;
        private XPButton button1;
        private XPButton m_send;
        private OpenFileDialog m_openFileDialog;
        /// <summary>
        /// Holds the mail ID most recently fetched in sendMail; notifyUser embeds it in the
        /// notification message.
        /// </summary>
        public string eMailId = string.Empty;

        private XPPanel panel1;
        private XPButton xpButton1;
        private ColorDialog colorDialog1;
        private ComboBox comboBoxDX;
        private Button buttonU;
        private Button buttonB;
        private Button button2;
        private ComboBox cbEp;
        private System.ComponentModel.IContainer components;
        private OracleConnection conn;
        private OracleCommand comm;
        private CheckBox cbNotes;
        private OracleDataAdapter adp;
        private XPButton xpButton2;
        /// <summary>
        /// Every query in this control goes through this object. Its parameter list is shared, so
        /// each statement starts with clearParameters. It is released after each sendMail and
        /// notifyUser call and again in Dispose.
        /// </summary>
        private IDCIDBAccess m_idcidba = null;

        /// <summary>
        /// Connects to the database first, then builds the controls, then picks the mode from the
        /// tab text.
        /// </summary>
        public NewMail(string sTabText)
        {
            conn = OracleDBservice.conn;
            comm = OracleDBservice.comm;
            adp = OracleDBservice.adp;
            this.m_idcidba = MailMemoryStone.getConnection(null);

            IsMemoChanged = false;
            this.sTabText = sTabText;
            
            // Must run before the mode branch below, because that branch changes m_send,
            // rich_memo, m_file_list and xpButton1, which are created here.
            InitializeComponent();

            // Null, "回信" (reply) and "轉寄" (forward) all become "傳送" so the send button takes the
            // SEND path. Any other text, such as "重送", becomes the button caption and locks the
            // body and the add-attachment controls.
            if (sTabText == null || sTabText == "回信" || sTabText == "轉寄")
            {
                this.sTabText = "傳送";
            }
            else
            {
                m_send.Text = sTabText;
                rich_memo.ReadOnly = true;
                m_file_list.Enabled = false;
                xpButton1.Enabled = false;
            }
        }

        protected override void Dispose( bool disposing )
        {
            // Releases the database object before base disposal, whether or not disposing is true.
            m_idcidba.release();
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

#region Component Designer generated code
        /// 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        private void InitializeComponent()
        {
        	this.components = new System.ComponentModel.Container();
        	System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewMail));
        	this.m_openFileDialog = new System.Windows.Forms.OpenFileDialog();
        	this.colorDialog1 = new System.Windows.Forms.ColorDialog();
        	this.groupBox1 = new XPControls.XPPanel(this.components);
        	this.cbEp = new System.Windows.Forms.ComboBox();
        	this.button2 = new System.Windows.Forms.Button();
        	this.comboBoxDX = new System.Windows.Forms.ComboBox();
        	this.buttonU = new System.Windows.Forms.Button();
        	this.buttonB = new System.Windows.Forms.Button();
        	this.xpButton2 = new XPControls.XPButton();
        	this.xpButton1 = new XPControls.XPButton();
        	this.panel1 = new XPControls.XPPanel(this.components);
        	this.cbNotes = new System.Windows.Forms.CheckBox();
        	this.button1 = new XPControls.XPButton();
        	this.m_send = new XPControls.XPButton();
        	this.label3 = new System.Windows.Forms.Label();
        	this.m_subject = new System.Windows.Forms.TextBox();
        	this.m_target = new System.Windows.Forms.TextBox();
        	this.label1 = new System.Windows.Forms.Label();
        	this.m_pupo = new System.Windows.Forms.Button();
        	this.rich_memo = new System.Windows.Forms.RichTextBox();
        	this.m_file_list = new System.Windows.Forms.ListView();
        	this.m_file_list_no = new System.Windows.Forms.ColumnHeader();
        	this.m_file_list_name = new System.Windows.Forms.ColumnHeader();
        	this.label2 = new System.Windows.Forms.Label();
        	this.groupBox1.SuspendLayout();
        	this.panel1.SuspendLayout();
        	this.SuspendLayout();
        	// 
        	// m_openFileDialog
        	// 
        	this.m_openFileDialog.Multiselect = true;
        	this.m_openFileDialog.Title = "選擇傳送附件";
        	// 
        	// groupBox1
        	// 
        	this.groupBox1.Controls.Add(this.cbEp);
        	this.groupBox1.Controls.Add(this.button2);
        	this.groupBox1.Controls.Add(this.comboBoxDX);
        	this.groupBox1.Controls.Add(this.buttonU);
        	this.groupBox1.Controls.Add(this.buttonB);
        	this.groupBox1.Controls.Add(this.xpButton2);
        	this.groupBox1.Controls.Add(this.xpButton1);
        	this.groupBox1.Controls.Add(this.panel1);
        	this.groupBox1.Controls.Add(this.rich_memo);
        	this.groupBox1.Controls.Add(this.m_file_list);
        	this.groupBox1.Controls.Add(this.label2);
        	this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
        	this.groupBox1.Location = new System.Drawing.Point(0, 0);
        	this.groupBox1.Name = "groupBox1";
        	this.groupBox1.Size = new System.Drawing.Size(968, 680);
        	this.groupBox1.TabIndex = 13;
        	// 
        	// cbEp
        	// 
        	this.cbEp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        	this.cbEp.FormattingEnabled = true;
        	this.cbEp.Items.AddRange(new object[] {
									"(*^_^*)",
									"( ＠^^＠) ",
									"( ⊙ o ⊙ ) ",
									"(☆＿☆) ",
									"(＞﹏＜)",
									"..@_@|||||.. ",
									"⊙.⊙ ",
									"^_^|||   ",
									"(《⊙⊙》) ",
									"╰_╯   ",
									"凸^_^凸 ",
									"( ^_^ )  ",
									"{>~<} ",
									"●_●",
									"{^o~o^}",
									"....>o<.... ",
									"(*_* ) ",
									"~>__<~ ",
									"(*^_^*) ",
									"(^_^)",
									" "});
        	this.cbEp.Location = new System.Drawing.Point(150, 100);
        	this.cbEp.MaxDropDownItems = 30;
        	this.cbEp.Name = "cbEp";
        	this.cbEp.Size = new System.Drawing.Size(57, 23);
        	this.cbEp.TabIndex = 27;
        	this.cbEp.SelectedIndexChanged += new System.EventHandler(this.cbEp_SelectedIndexChanged);
        	// 
        	// button2
        	// 
        	this.button2.BackColor = System.Drawing.Color.Transparent;
        	this.button2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button2.BackgroundImage")));
        	this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        	this.button2.Font = new System.Drawing.Font("PMingLiU", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(136)));
        	this.button2.ForeColor = System.Drawing.Color.Black;
        	this.button2.Location = new System.Drawing.Point(50, 100);
        	this.button2.Name = "button2";
        	this.button2.Size = new System.Drawing.Size(30, 20);
        	this.button2.TabIndex = 26;
        	this.button2.UseVisualStyleBackColor = false;
        	this.button2.Click += new System.EventHandler(this.button2_Click);
        	// 
        	// comboBoxDX
        	// 
        	this.comboBoxDX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        	this.comboBoxDX.FormattingEnabled = true;
        	this.comboBoxDX.Items.AddRange(new object[] {
									"7",
									"8",
									"9",
									"10",
									"11",
									"12",
									"14",
									"16",
									"18",
									"20",
									"22",
									"24",
									"26"});
        	this.comboBoxDX.Location = new System.Drawing.Point(96, 100);
        	this.comboBoxDX.Name = "comboBoxDX";
        	this.comboBoxDX.Size = new System.Drawing.Size(39, 23);
        	this.comboBoxDX.TabIndex = 25;
        	this.comboBoxDX.SelectedIndexChanged += new System.EventHandler(this.comboBoxDX_SelectedIndexChanged);
        	// 
        	// buttonU
        	// 
        	this.buttonU.BackColor = System.Drawing.Color.Transparent;
        	this.buttonU.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonU.BackgroundImage")));
        	this.buttonU.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        	this.buttonU.Font = new System.Drawing.Font("PMingLiU", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(136)));
        	this.buttonU.Location = new System.Drawing.Point(373, 100);
        	this.buttonU.Name = "buttonU";
        	this.buttonU.Size = new System.Drawing.Size(29, 20);
        	this.buttonU.TabIndex = 24;
        	this.buttonU.UseVisualStyleBackColor = false;
        	this.buttonU.Visible = false;
        	this.buttonU.Click += new System.EventHandler(this.buttonU_Click);
        	// 
        	// buttonB
        	// 
        	this.buttonB.BackColor = System.Drawing.Color.Transparent;
        	this.buttonB.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonB.BackgroundImage")));
        	this.buttonB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        	this.buttonB.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
        	this.buttonB.Location = new System.Drawing.Point(3, 100);
        	this.buttonB.Name = "buttonB";
        	this.buttonB.Size = new System.Drawing.Size(29, 20);
        	this.buttonB.TabIndex = 22;
        	this.buttonB.UseVisualStyleBackColor = false;
        	this.buttonB.Click += new System.EventHandler(this.buttonB_Click);
        	// 
        	// xpButton2
        	// 
        	this.xpButton2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
        	this.xpButton2.Cursor = System.Windows.Forms.Cursors.Hand;
        	this.xpButton2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        	this.xpButton2.Image = ((System.Drawing.Image)(resources.GetObject("xpButton2.Image")));
        	this.xpButton2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        	this.xpButton2.Location = new System.Drawing.Point(17, 532);
        	this.xpButton2.Name = "xpButton2";
        	this.xpButton2.Size = new System.Drawing.Size(96, 25);
        	this.xpButton2.TabIndex = 21;
        	this.xpButton2.Text = "清除附件";
        	this.xpButton2.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
        	this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
        	// 
        	// xpButton1
        	// 
        	this.xpButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
        	this.xpButton1.Cursor = System.Windows.Forms.Cursors.Hand;
        	this.xpButton1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        	this.xpButton1.Image = ((System.Drawing.Image)(resources.GetObject("xpButton1.Image")));
        	this.xpButton1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        	this.xpButton1.Location = new System.Drawing.Point(124, 532);
        	this.xpButton1.Name = "xpButton1";
        	this.xpButton1.Size = new System.Drawing.Size(96, 25);
        	this.xpButton1.TabIndex = 21;
        	this.xpButton1.Text = "添加附件";
        	this.xpButton1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
        	this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
        	// 
        	// panel1
        	// 
        	this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
        	this.panel1.Controls.Add(this.cbNotes);
        	this.panel1.Controls.Add(this.button1);
        	this.panel1.Controls.Add(this.m_send);
        	this.panel1.Controls.Add(this.label3);
        	this.panel1.Controls.Add(this.m_subject);
        	this.panel1.Controls.Add(this.m_target);
        	this.panel1.Controls.Add(this.label1);
        	this.panel1.Controls.Add(this.m_pupo);
        	this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
        	this.panel1.Location = new System.Drawing.Point(0, 0);
        	this.panel1.Name = "panel1";
        	this.panel1.Size = new System.Drawing.Size(968, 99);
        	this.panel1.TabIndex = 20;
        	// 
        	// cbNotes
        	// 
        	this.cbNotes.AutoSize = true;
        	this.cbNotes.BackColor = System.Drawing.Color.Transparent;
        	this.cbNotes.Location = new System.Drawing.Point(821, 10);
        	this.cbNotes.Name = "cbNotes";
        	this.cbNotes.Size = new System.Drawing.Size(147, 19);
        	this.cbNotes.TabIndex = 16;
        	this.cbNotes.Text = "同時發送給NOTES";
        	this.cbNotes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        	this.cbNotes.UseVisualStyleBackColor = false;
        	// 
        	// button1
        	// 
        	this.button1.Cursor = System.Windows.Forms.Cursors.Hand;
        	this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        	this.button1.Image = ((System.Drawing.Image)(resources.GetObject("button1.Image")));
        	this.button1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        	this.button1.Location = new System.Drawing.Point(28, 6);
        	this.button1.Name = "button1";
        	this.button1.Size = new System.Drawing.Size(75, 23);
        	this.button1.TabIndex = 2;
        	this.button1.Text = "取 消";
        	this.button1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
        	this.button1.Click += new System.EventHandler(this.button1_Click);
        	// 
        	// m_send
        	// 
        	this.m_send.Cursor = System.Windows.Forms.Cursors.Hand;
        	this.m_send.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        	this.m_send.Image = ((System.Drawing.Image)(resources.GetObject("m_send.Image")));
        	this.m_send.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        	this.m_send.Location = new System.Drawing.Point(122, 6);
        	this.m_send.Name = "m_send";
        	this.m_send.Size = new System.Drawing.Size(75, 23);
        	this.m_send.TabIndex = 1;
        	this.m_send.Text = "發 送";
        	this.m_send.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
        	this.m_send.Click += new System.EventHandler(this.m_send_Click);
        	// 
        	// label3
        	// 
        	this.label3.BackColor = System.Drawing.Color.Transparent;
        	this.label3.Location = new System.Drawing.Point(28, 80);
        	this.label3.Name = "label3";
        	this.label3.Size = new System.Drawing.Size(52, 17);
        	this.label3.TabIndex = 15;
        	this.label3.Text = "主題﹕";
        	this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        	// 
        	// m_subject
        	// 
        	this.m_subject.AllowDrop = true;
        	this.m_subject.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
									| System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right)));
        	this.m_subject.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        	this.m_subject.Location = new System.Drawing.Point(84, 75);
        	this.m_subject.MaxLength = 300;
        	this.m_subject.Name = "m_subject";
        	this.m_subject.Size = new System.Drawing.Size(852, 25);
        	this.m_subject.TabIndex = 14;
        	this.m_subject.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_subject_DragDrop);
        	this.m_subject.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_subject_KeyDown);
        	this.m_subject.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_file_DragEnter);
        	// 
        	// m_target
        	// 
        	this.m_target.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
									| System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right)));
        	this.m_target.BackColor = System.Drawing.SystemColors.Info;
        	this.m_target.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        	this.m_target.ForeColor = System.Drawing.SystemColors.InfoText;
        	this.m_target.Location = new System.Drawing.Point(84, 47);
        	this.m_target.MaxLength = 1000;
        	this.m_target.Name = "m_target";
        	this.m_target.ReadOnly = true;
        	this.m_target.Size = new System.Drawing.Size(852, 25);
        	this.m_target.TabIndex = 12;
        	this.m_target.DoubleClick += new System.EventHandler(this.m_target_DoubleClick);
        	this.m_target.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_target_DragEnter);
        	// 
        	// label1
        	// 
        	this.label1.BackColor = System.Drawing.Color.Transparent;
        	this.label1.Location = new System.Drawing.Point(4, 50);
        	this.label1.Name = "label1";
        	this.label1.Size = new System.Drawing.Size(76, 23);
        	this.label1.TabIndex = 10;
        	this.label1.Text = "接收人﹕";
        	this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        	// 
        	// m_pupo
        	// 
        	this.m_pupo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
        	this.m_pupo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Lime;
        	this.m_pupo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
        	this.m_pupo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        	this.m_pupo.Image = ((System.Drawing.Image)(resources.GetObject("m_pupo.Image")));
        	this.m_pupo.Location = new System.Drawing.Point(940, 47);
        	this.m_pupo.Name = "m_pupo";
        	this.m_pupo.Size = new System.Drawing.Size(24, 24);
        	this.m_pupo.TabIndex = 13;
        	this.m_pupo.Click += new System.EventHandler(this.m_pupo_Click);
        	// 
        	// rich_memo
        	// 
        	this.rich_memo.AcceptsTab = true;
        	this.rich_memo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
									| System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right)));
        	this.rich_memo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        	this.rich_memo.EnableAutoDragDrop = true;
        	this.rich_memo.Font = new System.Drawing.Font("PMingLiU", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
        	this.rich_memo.HideSelection = false;
        	this.rich_memo.Location = new System.Drawing.Point(0, 120);
        	this.rich_memo.Name = "rich_memo";
        	this.rich_memo.Size = new System.Drawing.Size(965, 404);
        	this.rich_memo.TabIndex = 19;
        	this.rich_memo.Text = "";
        	this.rich_memo.WordWrap = false;
        	this.rich_memo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rich_memo_KeyDown);
        	this.rich_memo.DragDrop += new System.Windows.Forms.DragEventHandler(this.rich_memo_DragDrop);
        	this.rich_memo.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_file_DragEnter);
        	this.rich_memo.TextChanged += new System.EventHandler(this.rich_memo_TextChanged);
        	// 
        	// m_file_list
        	// 
        	this.m_file_list.AllowDrop = true;
        	this.m_file_list.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right)));
        	this.m_file_list.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        	this.m_file_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
									this.m_file_list_no,
									this.m_file_list_name});
        	this.m_file_list.FullRowSelect = true;
        	this.m_file_list.Location = new System.Drawing.Point(4, 564);
        	this.m_file_list.MultiSelect = false;
        	this.m_file_list.Name = "m_file_list";
        	this.m_file_list.Size = new System.Drawing.Size(956, 108);
        	this.m_file_list.TabIndex = 18;
        	this.m_file_list.UseCompatibleStateImageBehavior = false;
        	this.m_file_list.View = System.Windows.Forms.View.Details;
        	this.m_file_list.DoubleClick += new System.EventHandler(this.m_file_list_DoubleClick);
        	this.m_file_list.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_file_list_DragDrop);
        	this.m_file_list.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_file_DragEnter);
        	this.m_file_list.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_file_list_KeyDown);
        	// 
        	// m_file_list_no
        	// 
        	this.m_file_list_no.Text = "NO";
        	// 
        	// m_file_list_name
        	// 
        	this.m_file_list_name.Text = "文件名";
        	this.m_file_list_name.Width = 500;
        	// 
        	// label2
        	// 
        	this.label2.Location = new System.Drawing.Point(845, 16);
        	this.label2.Name = "label2";
        	this.label2.Size = new System.Drawing.Size(100, 23);
        	this.label2.TabIndex = 11;
        	this.label2.Text = "主題﹕";
        	this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        	// 
        	// NewMail
        	// 
        	this.Controls.Add(this.groupBox1);
        	this.Name = "NewMail";
        	this.Size = new System.Drawing.Size(968, 680);
        	this.groupBox1.ResumeLayout(false);
        	this.panel1.ResumeLayout(false);
        	this.panel1.PerformLayout();
        	this.ResumeLayout(false);
        }
#endregion

        /// <summary>
        /// Keyboard shortcuts in the body: Ctrl+Enter sends, Ctrl+B runs the cancel handler (close
        /// the page), Ctrl+P opens the recipient picker. m_subject_KeyDown binds the same keys.
        /// </summary>
        private void rich_memo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.Return) m_send_Click(sender, e);
            else if (e.KeyCode == Keys.B && e.Control) button1_Click(sender, e);
            else if (e.KeyCode == Keys.P && e.Control) m_pupo_Click(sender, e);
        }

        /// <summary>
        /// Seeds the selectuser dialog with the comma-separated names now in m_target, shows it
        /// modally, then rebuilds m_target from the dialog's list, dropping repeated names.
        /// Example: a list of A, B, A gives "A,B".
        /// </summary>
        private void m_pupo_Click(object sender, EventArgs e)
        {
            selectuser sec = new selectuser();
            string target = string.Empty;
            target = m_target.Text;
            if (target.Length > 0)
            {
                string[] er = target.Split(',');
                sec.m_sel_list.Items.Clear();
                for (int i = 0; i < er.Length; i++)
                {
                    sec.m_sel_list.Items.Add(er[i]);
                }
            }
            sec.ShowDialog();
            // Cleared whatever the dialog's result is, and then rebuilt from the list the dialog
            // holds after closing.
            m_target.Text = "";
            for (int i = 0; i < sec.m_sel_list.Items.Count; i++)
            {
                if (m_target.Text.Trim().Length == 0)
                {
                    m_target.Text = sec.m_sel_list.Items[i].ToString();
                    continue;
                }
                // Wrapping both sides in commas matches whole names only. With "Ann,Bob" and item
                // "An", ",Ann,Bob," does not contain ",An,", so "An" is appended.
                int ate = ("," + m_target.Text + ",").IndexOf("," + sec.m_sel_list.Items[i].ToString() + ",");
                if (ate >= 0)
                {
                    continue;
                }
                m_target.Text = m_target.Text + "," + sec.m_sel_list.Items[i].ToString();
            }
        }

        /// <summary>
        /// Sets FILE_FLAG on every R_MAIL_INFO row with this mail ID, which is one row per
        /// recipient. The flag is formatted into the SQL text, while the ID is bound as a
        /// parameter.
        /// </summary>
        private void SetMailFlag(string mail_id, string AttachmentConditon)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.AppendFormat("UPDATE MES4.R_MAIL_INFO SET FILE_FLAG = '{0}' WHERE MAIL_UNICODE = :MAIL_ID", AttachmentConditon);
            this.m_idcidba.clearParameters();
            this.m_idcidba.addParameter("MAIL_ID", DbType.String, mail_id);
            this.m_idcidba.executeQuery(sbSql.ToString(), null);
        }

        /// 通過userName獲得userID
        /// 郵件接收者姓名
        private string GetUserID(string userName)
        {
            string sSQL = "SELECT EMP_NO FROM MES1.C_EMP WHERE EMP_NAME = :EMP_NAME";

            string emp_no = string.Empty;
            try
            {
                m_idcidba.clearParameters();
                m_idcidba.addParameter("EMP_NAME", DbType.String, userName);
                System.Data.DataTable dtTemp = m_idcidba.executeQuery(sSQL, null).Tables[0];
                if (dtTemp != null && dtTemp.Rows.Count > 0)
                {
                    emp_no = dtTemp.Rows[0][0].ToString().Trim();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return emp_no;
        }

        /// 通過接收著名字列表﹐分出用戶名﹐調動GetUserID(username)獲得userID﹐最后返回用戶id數組
        /// 一個由逗號分隔的接收者名單
        private string[] GetReceiver(string target)
        {
            // Returns null for a null or empty list, and also when a lookup throws. Each
            // comma-separated piece is looked up as split, without trimming.
            string[] receivers = null;
            if (!string.IsNullOrEmpty(target))
            {
                string strTemp = target;
                receivers = strTemp.Split(new char[] { ',' }); /// 逗號分隔   

                string emp_no;
                try
                {
                    for (int i = 0; i < receivers.Length; i++)
                    {
                        emp_no = GetUserID(receivers[i]);
                        // An unknown name is reported and marked null rather than stopping the
                        // whole send. Example: for "A,B" where only A exists, one message is shown
                        // and the result is [A's EMP_NO].
                        if (string.IsNullOrEmpty(emp_no))
                        {
                            this.Cursor = System.Windows.Forms.Cursors.Arrow;
                            MessageBox.Show("你選擇的用戶:" + receivers[i] + " 不存在﹐跳過發送給該用戶﹗");
                            receivers[i] = null;
                        }
                        else
                        {
                            receivers[i] = emp_no;
                        }
                    }
                    // Compacts away the nulled entries. If every name is unknown, the result is an
                    // empty array, not null, so sendMail's null check lets it through.
                    receivers = Array.FindAll(receivers, r => r != null);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "GetReceiver()", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
            }
            return receivers;
        }

        /// 返回一個新的郵件主體ID
        private string getFreeMailID()
        {
            // Calls the database function mes1.GET_MAIL_ID with a 17-character output parameter
            // and returns its value. On error it shows a message and returns null, which sendMail
            // treats as a reason to stop.
            this.m_idcidba.clearParameters();
            ArrayList oParams = new ArrayList();
            OracleParameter oParam = new OracleParameter("MAIL_ID", OracleType.VarChar, 17, ParameterDirection.Output, true, 0, 0, null, DataRowVersion.Default, null);
            oParams.Add(oParam);
            try
            {
                this.m_idcidba.executeFunction("mes1.GET_MAIL_ID", -1, 0, ((OracleParameter[])oParams.ToArray(typeof(OracleParameter))));
                return (oParam.Value as string);
            }
            catch (Exception ex)
            {
                this.Cursor = System.Windows.Forms.Cursors.Arrow;
                MessageBox.Show("獲取郵件ID錯誤﹐郵件發送終止﹗" + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Used by the drag-drop handlers. It skips paths that are not existing files and paths
        /// already in the list (exact string match on column 1). New rows are numbered after the
        /// current count, and only the newly added paths are returned. Example: with 2 rows and a
        /// drop of x and y where y is already listed, x gets "3" and the result is [x].
        /// </summary>
        private string[] addAttachmentFiles(string[] fileSrcs)
        {
            ArrayList arrFilesName = new ArrayList();
            string fileName = string.Empty;
            int itemCount = m_file_list.Items.Count;

            for (int i = 0; i < fileSrcs.Length; i++)
            {
                // File.Exists is false for directories as well as for missing paths, so both reach
                // this message.
                if (!File.Exists(fileSrcs[i]))
                {
                    MessageBox.Show("郵件系統不支持發送文件夾(忽略!)");
                    continue;
                }

                bool repeated = false;
                for (int i1 = 0; i1 < m_file_list.Items.Count; i1++)
                {
                    fileName = m_file_list.Items[i1].SubItems[1].Text;
                    if (fileName == fileSrcs[i])
                    {
                        repeated = true;
                        MessageBox.Show("文件﹕" + fileName + " 不能重復發送(忽略!)");
                        break;
                    }
                }
                if (repeated)
                {
                    continue;
                }

                arrFilesName.Add(fileSrcs[i]);
                ++itemCount;
                ListViewItem item2 = new ListViewItem(itemCount.ToString());
                item2.SubItems.Add(fileSrcs[i]);
                m_file_list.Items.Add(item2);
            }

            return (string[])arrFilesName.ToArray(typeof(string));
        }

        /// 傳入一個文件的位置和文件名並由此返回由該文件轉化來的byte數組
        /// 待轉換的文件位置和文件名
        private byte[] GetFileToByte(string fullfileName)
        {
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(fullfileName, FileMode.Open, FileAccess.Read);
                byte[] bytes = new byte[fileStream.Length];
                fileStream.Read(bytes, 0, Convert.ToInt32(fileStream.Length));
                return bytes;
            }
            catch (Exception excp)
            {
                MessageBox.Show("文件﹕" + fullfileName + "正被其他程序處理﹐請關閉后再傳送該文件﹗", "提示");
                throw excp;
            }
            finally
            {
                if (fileStream != null)
                    fileStream.Close();
            }
        }

        /// 點擊傳送按鈕
        private void m_send_Click(object sender, EventArgs e)
        {
            // Any sTabText other than the two handled below sends nothing, so the page stays open.
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            bool isSendSuccessed = false;
            if (sTabText == "傳送")
            {
                isSendSuccessed = sendMail("SEND", string.Empty);
            }
            else if (sTabText == "重送")
            {
                isSendSuccessed = sendMail("RESEND", sDepentMailID);
            }
            // On success, removes the enclosing NewPage and its tpIncurred page from both Form1's
            // tracking and the tab control. The casts need the parent to be a NewPage and the tab
            // control to sit three levels below a Form1.
            if (isSendSuccessed)
            {
                NewPage curPage = (NewPage)this.Parent;
                ((Form1)m_tabControl.Parent.Parent.Parent).detrackTabPage(curPage);
                m_tabControl.Controls.Remove(curPage);
                if (curPage.tpIncurred != null)
                {
                    ((Form1)m_tabControl.Parent.Parent.Parent).detrackTabPage(curPage.tpIncurred);
                    m_tabControl.Controls.Remove(curPage.tpIncurred);
                }
            }
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
        }

        /// <summary>
        /// Cancel: asks for confirmation only when the body is editable and has changed. It then
        /// removes the page and, unlike a send, keeps the related tpIncurred page and selects it if
        /// it is still in the tab control.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            DialogResult dlgResult;

            if (!rich_memo.ReadOnly && IsMemoChanged)
            {
                dlgResult = MessageBox.Show("文件已編輯, 確定放棄 ?", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                if (dlgResult == DialogResult.Cancel) return;
            }

            NewPage curPage = (NewPage)this.Parent;
            ((Form1)m_tabControl.Parent.Parent.Parent).detrackTabPage(curPage);
            m_tabControl.Controls.Remove(curPage);
            if (curPage.tpIncurred != null)
            {
                if (m_tabControl.Controls.Contains(curPage.tpIncurred))
                {
                    m_tabControl.SelectedTab = curPage.tpIncurred;
                }
            }
        }

        /// <summary>
        /// Delete removes the selected attachment. Path texts are shifted up one row from the
        /// selection and the last row is dropped, so the numbers in column 0 stay 1..n. Example:
        /// deleting row 2 of p1, p2, p3 leaves "1 p1" and "2 p3".
        /// </summary>
        private void m_file_list_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Delete) return;

            if (m_file_list.SelectedIndices.Count == 0)
            {
                return;
            }
            int Index = m_file_list.SelectedIndices[0];
            int Count = m_file_list.Items.Count;
            DialogResult dRet = MessageBox.Show("你確認要刪除第 " + (Index + 1) + " 個附件﹖", "警告", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
            if (dRet == DialogResult.Cancel)
            {
                return;
            }

            for (int i = Index; i < Count - 1; i++)
            {
                m_file_list.Items[i].SubItems[1].Text = m_file_list.Items[i + 1].SubItems[1].Text;
            }
            m_file_list.Items.RemoveAt(Count - 1);
        }

        /// <summary>
        /// Double-clicking an attachment asks to delete it in the same way as the Delete key.
        /// </summary>
        private void m_file_list_DoubleClick(object sender, EventArgs e)
        {
            if (m_file_list.SelectedIndices.Count == 0)
            {
                return;
            }
            int Index = m_file_list.SelectedIndices[0];
            int Count = m_file_list.Items.Count;
            DialogResult dRet = MessageBox.Show("你確認要刪除第 " + (Index + 1) + " 個附件﹖", "警告", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

            if (dRet == DialogResult.Cancel)
            {
                return;
            }

            for (int i = Index; i < Count - 1; i++)
            {
                m_file_list.Items[i].SubItems[1].Text = m_file_list.Items[i + 1].SubItems[1].Text;
            }
            m_file_list.Items.RemoveAt(Count - 1);
        }

        /// <summary>
        /// Adds the files picked in the multi-select dialog, skipping any path that is already
        /// listed (exact string match). New rows are numbered after the current count.
        /// </summary>
        private void xpButton1_Click(object sender, EventArgs e)
        {
            string fileName = string.Empty;
            bool repeated = false;
            int itemCount = m_file_list.Items.Count;

            DialogResult dRet = m_openFileDialog.ShowDialog();
            if (dRet == DialogResult.OK)
            {
                string[] fileNames = m_openFileDialog.FileNames;
                for (int i = 0; i < fileNames.Length; i++)
                {
                    repeated = false;
                    for (int i1 = 0; i1 < m_file_list.Items.Count; i1++)
                    {
                        fileName = m_file_list.Items[i1].SubItems[1].Text;
                        if (fileName == fileNames[i])
                        {
                            repeated = true;
                            MessageBox.Show("文件﹕" + fileName + " 不能重復發送﹗");
                            break;
                        }
                    }

                    if (!repeated)
                    {
                        ++itemCount;
                        ListViewItem item2 = new ListViewItem(itemCount.ToString());
                        item2.SubItems.Add(fileNames[i]);
                        m_file_list.Items.Add(item2);
                    }
                }
            }
        }

        /// <summary>
        /// Also fires when the drag-drop handlers append "added file" lines, so those count as
        /// edits for the cancel prompt.
        /// </summary>
        private void rich_memo_TextChanged(object sender, EventArgs e)
        {
            IsMemoChanged = true;
        }

        /// <summary>
        /// Toggles the selection between Bold and Regular. The new font takes the given style
        /// alone, so going to Regular also drops any underline. The border width shows the toggle
        /// state.
        /// </summary>
        private void buttonB_Click(object sender, EventArgs e)
        {
            if (isBold)
            {
                rich_memo.SelectionFont = new System.Drawing.Font(rich_memo.SelectionFont == null ? rich_memo.Font : rich_memo.SelectionFont, System.Drawing.FontStyle.Regular);
                isBold = false;
                buttonB.FlatAppearance.BorderSize = 1;
            }
            else
            {
                rich_memo.SelectionFont = new System.Drawing.Font(rich_memo.SelectionFont == null ? rich_memo.Font : rich_memo.SelectionFont, System.Drawing.FontStyle.Bold);
                isBold = true;
                buttonB.FlatAppearance.BorderSize = 2;
            }
        }

        /// <summary>
        /// Same toggle for underline. The designer settings keep this button hidden.
        /// </summary>
        private void buttonU_Click(object sender, EventArgs e)
        {
            if (isUnderline)
            {
                rich_memo.SelectionFont = new System.Drawing.Font(rich_memo.SelectionFont == null ? rich_memo.Font : rich_memo.SelectionFont, System.Drawing.FontStyle.Regular);
                isUnderline = false;
                buttonU.FlatAppearance.BorderSize = 1;
            }
            else
            {
                rich_memo.SelectionFont = new System.Drawing.Font(rich_memo.SelectionFont == null ? rich_memo.Font : rich_memo.SelectionFont, System.Drawing.FontStyle.Underline);
                isUnderline = true;
                buttonU.FlatAppearance.BorderSize = 2;
            }
        }

        /// <summary>
        /// Inserts the chosen emoticon at the caret. Select(start, 0) collapses the selection so
        /// the text is inserted rather than replacing selected text, and the caret then moves past
        /// it. Example: caret 5 and "(^_^)" (length 5) leave the caret at 10.
        /// </summary>
        private void cbEp_SelectedIndexChanged(object sender, EventArgs e)
        {

            int startIndex = rich_memo.SelectionStart;
            rich_memo.Focus();
            rich_memo.Select(startIndex, 0);
            rich_memo.SelectedText = cbEp.SelectedItem.ToString();
            rich_memo.Select((startIndex + cbEp.SelectedItem.ToString().Length), 0);

        }

        /// <summary>
        /// Applies the chosen size to the selection, keeping the family of the selection font, or
        /// of the box font when the selection mixes fonts. The two-argument Font constructor gives
        /// a regular style, so bold or underline on the selection is dropped.
        /// </summary>
        private void comboBoxDX_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (comboBoxDX.SelectedItem.ToString())
            {
                case "7":
                    rich_memo.SelectionFont = new Font((rich_memo.SelectionFont == null ? rich_memo.Font : rich_memo.SelectionFont).FontFamily, 7);
                    break;
                case "8":
                    rich_memo.SelectionFont = new Font((rich_memo.SelectionFont == null ? rich_memo.Font : rich_memo.SelectionFont).FontFamily, 8);
                    break;
                case "9":
                    rich_memo.SelectionFont = new Font((rich_memo.SelectionFont == null ? rich_memo.Font : rich_memo.SelectionFont).FontFamily, 9);
                    break;
                case "10":
                    rich_memo.SelectionFont = new Font((rich_memo.SelectionFont == null ? rich_memo.Font : rich_memo.SelectionFont).FontFamily, 10);
                    break;
                case "11":
                    rich_memo.SelectionFont = new Font((rich_memo.SelectionFont == null ? rich_memo.Font : rich_memo.SelectionFont).FontFamily, 11);
                    break;
                case "12":
                    rich_memo.SelectionFont = new Font((rich_memo.SelectionFont == null ? rich_memo.Font : rich_memo.SelectionFont).FontFamily, 12);
                    break;
                case "14":
                    rich_memo.SelectionFont = new Font((rich_memo.SelectionFont == null ? rich_memo.Font : rich_memo.SelectionFont).FontFamily, 14);
                    break;
                case "16":
                    rich_memo.SelectionFont = new Font((rich_memo.SelectionFont == null ? rich_memo.Font : rich_memo.SelectionFont).FontFamily, 16);
                    break;
                case "18":
                    rich_memo.SelectionFont = new Font((rich_memo.SelectionFont == null ? rich_memo.Font : rich_memo.SelectionFont).FontFamily, 18);
                    break;
                case "20":
                    rich_memo.SelectionFont = new Font((rich_memo.SelectionFont == null ? rich_memo.Font : rich_memo.SelectionFont).FontFamily, 20);
                    break;
                case "22":
                    rich_memo.SelectionFont = new Font((rich_memo.SelectionFont == null ? rich_memo.Font : rich_memo.SelectionFont).FontFamily, 22);
                    break;
                case "24":
                    rich_memo.SelectionFont = new Font((rich_memo.SelectionFont == null ? rich_memo.Font : rich_memo.SelectionFont).FontFamily, 24);
                    break;
                case "26":
                    rich_memo.SelectionFont = new Font((rich_memo.SelectionFont == null ? rich_memo.Font : rich_memo.SelectionFont).FontFamily, 26);
                    break;
                // Every list item has a case above, so the default case only covers values outside
                // the list.
                default:
                    break;
            }
        }

        /// <summary>
        /// Opens the full color dialog starting at black and colours only the current selection,
        /// and only when OK is pressed.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            colorDialog1.AllowFullOpen = true;
            colorDialog1.FullOpen = true;
            colorDialog1.ShowHelp = true;
            colorDialog1.Color = Color.Black;
            if (colorDialog1.ShowDialog() == DialogResult.OK)
                rich_memo.SelectionColor = colorDialog1.Color;
        }

        /// <summary>
        /// Accepts a drag as Copy only when it carries a file list; anything else is refused.
        /// </summary>
        private void m_target_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void m_subject_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.Return)
                m_send_Click(sender, e);
            else if (e.KeyCode == Keys.B && e.Control)
                button1_Click(sender, e);
            else if (e.KeyCode == Keys.P && e.Control)
                m_pupo_Click(sender, e);
        }

        /// <summary>
        /// Adds the dropped files as attachments and fills the subject from the list. With more
        /// than one row in total, the subject is "There are N files for you" and the body gets one
        /// line per newly added file. With exactly one row that was just added, its file name
        /// becomes the subject.
        /// </summary>
        private void m_subject_DragDrop(object sender, DragEventArgs e)
        {
            string[] fileNames = e.Data.GetData(DataFormats.FileDrop, false) as string[];
            fileNames = addAttachmentFiles(fileNames);

            int itemCount = m_file_list.Items.Count;
            if (itemCount > 1)
            {
                m_subject.Text = string.Format("There are {0} files for you", itemCount);
                foreach (string fileName in fileNames)
                {
                    rich_memo.Text += "\nadded file \"" + new FileInfo(fileName).Name + "\"";
                }
            }
            else if (itemCount == 1)
            {
                // One row and a non-empty result means the single row is the file added by this
                // drop.
                if (fileNames.Length > 0)
                {
                    m_subject.Text = new FileInfo(m_file_list.Items[0].SubItems[1].Text).Name;
                    rich_memo.Text += "\nadded file \"" + new FileInfo(m_file_list.Items[0].SubItems[1].Text).Name + "\"";
                }
            }
        }

        /// <summary>
        /// Same as the subject drop but leaves the subject alone. At the end, the text selected in
        /// the box is replaced with nothing.
        /// </summary>
        private void rich_memo_DragDrop(object sender, DragEventArgs e)
        {
            string[] fileNames = e.Data.GetData(DataFormats.FileDrop, false) as string[];
            fileNames = addAttachmentFiles(fileNames);

            int itemCount = m_file_list.Items.Count;
            if (itemCount > 1)
            {
                foreach (string fileName in fileNames)
                {
                    rich_memo.Text += "\nadded file \"" + new FileInfo(fileName).Name + "\"";
                }
            }
            else if (itemCount == 1)
            {
                if (fileNames.Length > 0)
                {
                    rich_memo.Text += "\nadded file \"" + new FileInfo(m_file_list.Items[0].SubItems[1].Text).Name + "\"";
                }
            }
            ((System.Windows.Forms.RichTextBox)sender).SelectedText = null;
        }

        /// <summary>
        /// Drops on the list only add attachments; duplicates and folders are skipped with a
        /// message.
        /// </summary>
        private void m_file_list_DragDrop(object sender, DragEventArgs e)
        {
            string[] fileNames = e.Data.GetData(DataFormats.FileDrop, false) as string[];
            addAttachmentFiles(fileNames);
        }

        /// <summary>
        /// Shared by the subject, body and list: only file drops are allowed, as a copy.
        /// </summary>
        private void m_file_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Sends using the current control values; only the recipient list is trimmed. The body is
        /// passed both as plain text and as RTF.
        /// </summary>
        public bool sendMail(string flag, string s_dep_mail_id)
        {
            return sendMail(flag, s_dep_mail_id, m_target.Text.Trim(), cbNotes.Checked, m_subject.Text, rich_memo.Text, rich_memo.Rtf);
        }

        /// 執行郵件發送動作
        public bool sendMail(string flag, string s_dep_mail_id, string sReceiverList, bool IsNotesMail, string sSubject, string sBody, string sBodyRich)
        {
            Console.WriteLine("sendMail(): body = {0}, rich_body = {1}", sBody, sBodyRich);
            if (sReceiverList.Length == 0)
            {
                MessageBox.Show("請選擇郵件的接收者﹐然后再發送。");
                return false;
            }

            IDCIMessage idciMsg = null;
            Spring.Context.IApplicationContext ctx;
            // The Notes message object comes from the Spring context under the name
            // "IDCILotusNotes". A failure here ends the send before any database work.
            if (IsNotesMail)
            {
                try
                {
                    ctx = Spring.Context.Support.ContextRegistry.GetContext();
                    idciMsg = ctx.GetObject("IDCILotusNotes") as IDCIMessage;
                }
                catch (Exception excp)
                {
                    MessageBox.Show(excp.Message);
                    return false;
                }
            }
            
            // The sender is the logged-in employee ID held by MailMemoryStone.
            string sender = MailMemoryStone.emp_id;

            string mail_id = string.Empty;

            try
            {
                // The transaction opens before recipients are resolved and the ID is fetched, so
                // the lookups run on the same connection.
                m_idcidba.beginTX();
                string subject = sSubject;
                string[] recvIDs = GetReceiver(sReceiverList);
                // Stored in eMailId as well, because notifyUser builds its message from that
                // field.
                eMailId = mail_id = getFreeMailID();
                // Returns without a rollback or commit; the finally below still releases the
                // connection.
                if (recvIDs == null || mail_id == null) return false;

                if (idciMsg != null)
                {
                    idciMsg.Subject = subject;
                    idciMsg.Body = sBody;
                }

                OracleParameter oParam;
                int nRet;

                try
                {
                    #region 保存數據到R_MAIL_INFO
                    m_idcidba.clearParameters();
                    // Kept in oParam so the loop can change only the receiver value and reuse the
                    // other bound parameters. Example: recipients [E1, E2] give two rows with the
                    // same MAIL_ID.
                    oParam = new OracleParameter("REVIVER", string.Empty);
                    m_idcidba.addParameter(oParam);
                    m_idcidba.addParameter("SENDER", DbType.String, sender);
                    m_idcidba.addParameter("MAIL_ID", DbType.String, mail_id);
                    if (string.IsNullOrEmpty(subject))
                    {
                        m_idcidba.addParameter("MAIL_SUBJECT", DbType.String, DBNull.Value);
                    }
                    else
                    {
                        m_idcidba.addParameter("MAIL_SUBJECT", DbType.String, subject);
                    }
                    // The stored content is the UTF-8 bytes of the RTF text; the plain body only
                    // goes to the Notes message.
                    m_idcidba.addParameter("NEW_MEMO", DbType.Binary, Encoding.UTF8.GetBytes(sBodyRich));

                    for (int i = 0; i < recvIDs.Length; ++i)
                    {
                        oParam.Value = recvIDs[i];
                        nRet = m_idcidba.executeUpdate(
                            @"
INSERT INTO MES4.R_MAIL_INFO(MAIL_SENDER_EMP_NO,MAIL_RECEIVER_EMP_NO,MAIL_UNICODE,MAIL_SUBJECT,MAIL_CONTENT,FILE_FLAG,RECEIVER_TIME) 
VALUES(:SENDER,:REVIVER,:MAIL_ID,:MAIL_SUBJECT,:NEW_MEMO,0,SYSDATE)
", null);
                        MailMemoryStone.log(7, string.Format("written to R_MAIL_INFO : mail_id = {0}, receiver_id = {1}, subject = {2}, count = {3}", mail_id, oParam.Value, subject, nRet));
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    // This catch rolls back and reports by itself, so errors while writing
                    // recipient rows do not reach the outer catch.
                    m_idcidba.rollback();
                    MailMemoryStone.log(7, string.Format("EXP : {0}", ex.ToString()));
                    this.Cursor = System.Windows.Forms.Cursors.Arrow;
                    MessageBox.Show("數據庫中插入資料時出錯﹐郵件發送終止﹗\n" + ex.ToString());
                    return false;
                }

                // SEND covers new, reply and forward mail; RESEND below copies attachments from
                // the sent-box tables instead of reading files.
                if (flag == "SEND")
                {
                    //含轉呈內容﹐不發送附件. 附件與原件相同。
                    if (sBody.Contains("該郵件轉寄與:"))
                    {
                        if (m_file_list.Items.Count != 0)
                        {
                            string filesrc = null;
                            try
                            {
                                for (int i = 0; i < m_file_list.Items.Count; ++i)
                                {
                                    filesrc = m_file_list.Items[i].SubItems[1].Text;
                                    // The short name is the text after the last directory
                                    // separator. With no separator, LastIndexOf gives -1 and the
                                    // substring starts at 0, so the whole string is kept. Example:
                                    // "C:\docs\a.txt" gives "a.txt".
                                    string fileName = filesrc.Substring
                                        (filesrc.LastIndexOf(Path.DirectorySeparatorChar) + 1);

                                    #region  轉呈的郵件附件在 R_MAIL_FILE_BODY 中已經存在
                                    m_idcidba.clearParameters();
                                    m_idcidba.addParameter("FILE_NAME", DbType.String, filesrc);
                                    m_idcidba.addParameter("FILE_NAME_SHORT", DbType.String, fileName);
                                    m_idcidba.addParameter("MAIL_UNICODE", DbType.String, sDepentMailID);
                                    // A stored row may hold either the full path or the short
                                    // name, so both are tried.
                                    if (m_idcidba.isExisted(
@"
SELECT MAIL_UNICODE FROM MES4.R_MAIL_FILE_BODY WHERE MAIL_UNICODE=:MAIL_UNICODE AND (FILE_NAME=:FILE_NAME OR FILE_NAME=:FILE_NAME_SHORT) ORDER BY MAIL_UNICODE DESC", null
                                        ))
                                    {
                                        m_idcidba.clearParameters();
                                        m_idcidba.addParameter("MAIL_ID", DbType.String, mail_id);
                                        m_idcidba.addParameter("FILE_NAME_SHORT", DbType.String, fileName);
                                        // Parameters are not cleared after this insert. MAIL_ID
                                        // and FILE_NAME_SHORT stay bound, and the two added below
                                        // complete the parameter set for the copy update.
                                        m_idcidba.executeUpdate("INSERT INTO MES4.R_MAIL_FILE_BODY(MAIL_UNICODE,FILE_NAME) VALUES(:MAIL_ID,:FILE_NAME_SHORT)", null);
                                        m_idcidba.addParameter("FILE_NAME", DbType.String, filesrc);
                                        m_idcidba.addParameter("SRC_MAIL_ID", DbType.String, sDepentMailID);
                                        // Copies the stored body of the source mail's file into
                                        // the row just inserted for the new mail, without reading
                                        // the local file.
                                        nRet = m_idcidba.executeUpdate(
                                            @"
UPDATE MES4.R_MAIL_FILE_BODY 
SET FILE_BODY = (SELECT FILE_BODY 
                 FROM MES4.R_MAIL_FILE_BODY 
                 WHERE MAIL_UNICODE=:SRC_MAIL_ID AND (FILE_NAME=:FILE_NAME OR FILE_NAME=:FILE_NAME_SHORT))
WHERE MAIL_UNICODE=:MAIL_ID AND FILE_NAME=:FILE_NAME_SHORT", null);
                                        MailMemoryStone.log(7, string.Format("copied to R_MAIL_FILE_BODY : mail_id = {0}, filename = {1}, count = {2}", mail_id, filesrc, nRet));
                                        continue;
                                    }
                                    #endregion

                                    m_idcidba.clearParameters();
                                    m_idcidba.addParameter("MAIL_ID", DbType.String, mail_id);
                                    m_idcidba.addParameter("FILE_NAME_SHORT", DbType.String, fileName);
                                    m_idcidba.addParameter("FILE_BODY", DbType.Binary, GetFileToByte(filesrc));
                                    nRet = m_idcidba.executeUpdate(
@"
INSERT INTO MES4.R_MAIL_FILE_BODY(MAIL_UNICODE,FILE_NAME,FILE_BODY) VALUES(:MAIL_ID,:FILE_NAME_SHORT,:FILE_BODY)
", null);
                                    MailMemoryStone.log(7, string.Format("written to R_MAIL_FILE_BODY : mail_id = {0}, filename = {1}, count = {2}", mail_id, filesrc, nRet));
                                }
                            }
                            catch (Exception ex)
                            {
                                MailMemoryStone.log(7, string.Format("EXP : {0}: filename = {1}", ex.ToString(), filesrc));
                                // Returns false without a commit; the outer finally releases the
                                // connection.
                                MessageBox.Show("轉呈附件時出錯﹐郵件發送終止﹗" + ex.Message);
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // The array is handed to the Notes message before it is filled. Arrays are
                        // reference types, so the paths written in the loop below are seen through
                        // Attachments.
                        string[] fileFullPaths = null;
                        if (idciMsg != null)
                        {
                            fileFullPaths = new string[m_file_list.Items.Count];
                            idciMsg.Attachments = fileFullPaths;
                        }

                        if (m_file_list.Items.Count != 0)
                        {
                            string filesrc = null;
                            #region 一般附件發送
                            try
                            {
                                for (int i = 0; i < m_file_list.Items.Count; ++i)
                                {
                                    filesrc = m_file_list.Items[i].SubItems[1].Text; // full path
                                    // Only the short name is stored in FILE_NAME; the full path is
                                    // used just to read the bytes.
                                    string fileName = filesrc.Substring(filesrc.LastIndexOf(Path.DirectorySeparatorChar) + 1); // name only

                                    if (fileFullPaths != null)
                                        fileFullPaths[i] = filesrc;

                                    m_idcidba.clearParameters();
                                    m_idcidba.addParameter("MAIL_ID", DbType.String, mail_id);
                                    m_idcidba.addParameter("FILE_NAME_SHORT", DbType.String, fileName);
                                    m_idcidba.addParameter("FILE_BODY", DbType.Binary, GetFileToByte(filesrc));
                                    nRet = m_idcidba.executeUpdate(
                                        @"
INSERT INTO MES4.R_MAIL_FILE_BODY(MAIL_UNICODE,FILE_NAME,FILE_BODY) 
VALUES(:MAIL_ID,:FILE_NAME_SHORT,:FILE_BODY)", null);
                                    MailMemoryStone.log(7, string.Format("written to R_MAIL_FILE_BODY : mail_id = {0}, filename = {1}, count = {2}", mail_id, filesrc, nRet));
                                }
                            }
                            catch (Exception ex)
                            {
                                MailMemoryStone.log(7, string.Format("EXP : {0}: filename = {1}", ex.ToString(), filesrc));
                                MessageBox.Show("處理附件時發生錯誤﹐郵件發送終止﹗" + ex.ToString());
                                return false;
                            }
                            #endregion 一般附件發送
                        }
                    }

                    #region
                    // Marks every recipient row of this mail once the attachment rows exist.
                    if (m_file_list.Items.Count > 0)
                    {
                        SetMailFlag(mail_id, NewMail.WithAttachment);
                    }
                    #endregion

                }
                else if (flag == "RESEND")
                {
                    // Resend copies each file stored in R_SEND_FILE_BODY for the source mail. For
                    // each one it inserts a name-only row for the new mail, then fills its body
                    // with a subquery keyed by the source ID and file name.
                    m_idcidba.clearParameters();
                    m_idcidba.addParameter("MAIL_ID", DbType.String, s_dep_mail_id);
                    DataTable dtTemp = null; ;
                    DataSet dsTemp = m_idcidba.executeQuery("SELECT MAIL_FILE_NAME FROM MES4.R_SEND_FILE_BODY WHERE MAIL_UNICODE=:MAIL_ID", null);
                    if (dsTemp != null) dtTemp = dsTemp.Tables[0];
                    for (int i = 0; dtTemp != null && i < dtTemp.Rows.Count; i++)
                    {
                        m_idcidba.clearParameters();
                        m_idcidba.addParameter("MAIL_ID", DbType.String, mail_id);
                        m_idcidba.addParameter("FILE_NAME", DbType.String, dtTemp.Rows[i][0].ToString());
                        m_idcidba.executeUpdate("INSERT INTO MES4.R_MAIL_FILE_BODY(MAIL_UNICODE,FILE_NAME) VALUES(:MAIL_ID,:FILE_NAME)", null);
                        m_idcidba.clearParameters();
                        m_idcidba.addParameter("S_MAIL_ID", DbType.String, s_dep_mail_id);
                        m_idcidba.addParameter("FILE_NAME", DbType.String, dtTemp.Rows[i][0].ToString());
                        m_idcidba.addParameter("MAIL_ID", DbType.String, mail_id);
                        m_idcidba.executeUpdate(
                            "UPDATE MES4.R_MAIL_FILE_BODY SET FILE_BODY = (SELECT MAIL_FILE_BODY FROM MES4.R_SEND_FILE_BODY WHERE MAIL_UNICODE=:S_MAIL_ID AND MAIL_FILE_NAME=:FILE_NAME) WHERE MAIL_UNICODE=:MAIL_ID AND FILE_NAME=:FILE_NAME", null);
                    }

                    #region
                    if (dtTemp.Rows.Count > 0)
                    {
                        SetMailFlag(mail_id, NewMail.WithAttachment);
                    }
                    #endregion
                }

                #region
                // Sends one Notes message per recipient, each addressed to that recipient alone,
                // and skips anyone with no Notes address. This happens before the commit, so a
                // later database failure rolls back the rows but not the messages already sent.
                if (idciMsg != null)
                {
                    foreach (string sEmpID in recvIDs)
                    {
                        string sEmpMail = EmpInfoForm.getEmpNotesMail(sEmpID);
                        if (!string.IsNullOrEmpty(sEmpMail))
                        {
                            idciMsg.SentTo = new String[] { sEmpMail };
                            idciMsg.send(true);
                        }
                    }
                }
                #endregion

                // Only a SEND writes the sender's sent-box record: one R_SEND_INFO row for the
                // whole mail. It holds the raw receiver name list rather than employee numbers.
                if (flag == "SEND")
                {
                    //將發送的郵件寫進發送箱﹐主要是看一下發送郵件的情況﹐其他{DBNull.Value,DBNull.Value,DBNull.Value}的值暫不寫入
                    m_idcidba.clearParameters();
                    m_idcidba.addParameter("SENDER", DbType.String, sender);
                    m_idcidba.addParameter("REVIVER", DbType.String, sReceiverList);
                    m_idcidba.addParameter("MAIL_ID", DbType.String, mail_id);
                    if (subject.Equals(string.Empty))
                    {
                        m_idcidba.addParameter("MAIL_SUBJECT", DbType.String, DBNull.Value);
                    }
                    else
                    {
                        m_idcidba.addParameter("MAIL_SUBJECT", DbType.String, subject);
                    }
                    m_idcidba.addParameter("NEW_MEMO", DbType.Binary, Encoding.UTF8.GetBytes(sBodyRich));
                    // The flag comes from the attachment list count at this moment.
                    if (m_file_list.Items.Count == 0)
                    {
                        m_idcidba.addParameter("FILE_FLAG", DbType.String, NoAttachment);
                    }
                    else
                    {
                        m_idcidba.addParameter("FILE_FLAG", DbType.String, WithAttachment);
                    }

                    nRet = m_idcidba.executeUpdate(
@"
INSERT INTO MES4.R_SEND_INFO (MAIL_UNICODE,RECEIVER_EMP_NAME,SENDER_EMP_NO,MAIL_SUBJECT,MAIL_CONTENT,FILE_FLAG,send_time) 
VALUES (:MAIL_ID,:REVIVER,:SENDER,:MAIL_SUBJECT,:NEW_MEMO,:FILE_FLAG,sysdate)
", null);
                    MailMemoryStone.log(7, string.Format("written to R_SEND_INFO : mail_id = {0}, receiver_list = {1}, count = {2}", mail_id, sReceiverList, nRet));

                    m_idcidba.clearParameters();
                    m_idcidba.addParameter("MAIL_ID", DbType.String, mail_id);
                    // SELECT * copies every attachment row of this mail into the sent-box table,
                    // which relies on the two tables having matching column layouts.
                    nRet = m_idcidba.executeUpdate(
@"
INSERT INTO MES4.R_SEND_FILE_BODY SELECT * 
FROM MES4.R_MAIL_FILE_BODY 
WHERE MAIL_UNICODE=:MAIL_ID
", null);
                    MailMemoryStone.log(7, string.Format("written to R_SEND_FILE_BODY : mail_id = {0}, count = {1}", mail_id, nRet));
                }

                // Refreshes every tab page titled "發件箱" (outbox), each cast to SentPage, so it can
                // show the new mail.
                if (m_tabControl != null)
                {
                    for (int i = 0; i < m_tabControl.Controls.Count; i++)
                    {
                        if (m_tabControl.Controls[i].Text == "發件箱")
                        {
                            SentPage sp = (SentPage)m_tabControl.Controls[i];
                            sp.fill_send_list();
                        }
                    }
                }

                m_idcidba.commit();
                // Notification runs after the commit. notifyUser releases the same database object
                // in its own finally, and the finally below releases it again.
                notifyUser("mail", recvIDs, "");
                MailMemoryStone.log(7, string.Format("commit: mail_id = {0}", mail_id));
            }
            catch (Exception ex)
            {
                MailMemoryStone.log(7, string.Format("rollback: mail_id = {0}\n{1}", mail_id, ex));
                m_idcidba.rollback();
                MessageBox.Show(ex.Message, "sendMail()", MessageBoxButtons.OK, MessageBoxIcon.Error); //郵件發送失敗﹗
                return false;
            }
            finally
            {
                MailMemoryStone.log(7, string.Format("release: mail_id = {0}", mail_id));
                m_idcidba.release();
            }
            return true;
        }

        /// <summary>
        /// Calls mes1.msg_send once for each non-null target, binding the target ID, a port taken
        /// from resources, and a message built from the type, eMailId, ip and the sender's ID.
        /// Example: "mail", ID "M1", ip "" and sender "E9" give "mailM1@#E9". Errors are shown, not
        /// rethrown, so sendMail still returns true.
        /// </summary>
        public void notifyUser(string msgType, string[] targetList, string ip)
        {
            try
            {
                m_idcidba.clearParameters();
                ArrayList oParams = new ArrayList();
                OracleParameter oParam = new OracleParameter("EMP", vs.Properties.Resources.sNotificationPort);
                oParams.Add(oParam);
                oParams.Add(new OracleParameter("port", vs.Properties.Resources.sNotificationPort));
                oParams.Add(new OracleParameter("msg", msgType + this.eMailId + "@" + ip + "#" + MailMemoryStone.emp_id));
                OracleParameter oRet = new OracleParameter("ret", OracleType.VarChar, 1, ParameterDirection.Output, true, 0, 0, null, DataRowVersion.Default, null);
                oParams.Add(oRet);

                for (int i = 0; i < targetList.Length; ++i)
                {
                    // Skips null entries, so a sparse target array can be passed in.
                    if (targetList[i] == null) continue;
                    // The first parameter object is shared by every call, so only its value
                    // changes per target.
                    oParam.Value = targetList[i];
                    m_idcidba.executeFunction("mes1.msg_send", -1, 0, ((OracleParameter[])oParams.ToArray(typeof(OracleParameter))));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "notifyUser()", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                m_idcidba.release();
            }
        }

        /// <summary>
        /// Removes every attachment row at once.
        /// </summary>
        private void xpButton2_Click(object sender, EventArgs e)
        {
            m_file_list.Items.Clear();
        }

        /// <summary>
        /// The recipient box is read-only, so a double-click on it opens the picker to edit it.
        /// </summary>
        private void m_target_DoubleClick(object sender, EventArgs e)
        {
            m_pupo_Click(sender, e);
        }

     
    }
}
