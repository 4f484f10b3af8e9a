namespace vs.com.dalbero.quabenex.telrerel.dci.mail
{
    partial class PersonPanel
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PersonPanel));
            this.paneltop = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.btnRefresh = new XPControls.XPButton();
            this.xpButton1 = new XPControls.XPButton();
            this.panelleft = new System.Windows.Forms.Panel();
            this.paneltodolist = new System.Windows.Forms.Panel();
            this.paneltodulistfill = new System.Windows.Forms.Panel();
            this.groupBoxtodolist = new System.Windows.Forms.GroupBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.listViewtodolist = new System.Windows.Forms.ListView();
            this.ctime = new System.Windows.Forms.ColumnHeader();
            this.ctext = new System.Windows.Forms.ColumnHeader();
            this.panel4 = new System.Windows.Forms.Panel();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.bttdelete = new System.Windows.Forms.Button();
            this.bttupdate = new System.Windows.Forms.Button();
            this.bttnew = new System.Windows.Forms.Button();
            this.paneltodolisttop = new System.Windows.Forms.Panel();
            this.panelconnect = new System.Windows.Forms.Panel();
            this.panelcontectfill = new System.Windows.Forms.Panel();
            this.groupBoxcontect = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.listViewcontect = new System.Windows.Forms.ListView();
            this.cname = new System.Windows.Forms.ColumnHeader();
            this.cteleph = new System.Windows.Forms.ColumnHeader();
            this.caddress = new System.Windows.Forms.ColumnHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btcdelete = new System.Windows.Forms.Button();
            this.btcedit = new System.Windows.Forms.Button();
            this.btcnew = new System.Windows.Forms.Button();
            this.panelright = new System.Windows.Forms.Panel();
            this.paneltxt = new System.Windows.Forms.Panel();
            this.groupBoxtxt = new System.Windows.Forms.GroupBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.bttxtsave = new System.Windows.Forms.Button();
            this.paneltxtleft = new System.Windows.Forms.Panel();
            this.paneltxttop = new System.Windows.Forms.Panel();
            this.panelweb = new System.Windows.Forms.Panel();
            this.groupBoxweb = new System.Windows.Forms.GroupBox();
            this.listViewweb = new System.Windows.Forms.ListView();
            this.webname = new System.Windows.Forms.ColumnHeader();
            this.webaddress = new System.Windows.Forms.ColumnHeader();
            this.webid = new System.Windows.Forms.ColumnHeader();
            this.panel7 = new System.Windows.Forms.Panel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.btwebdelete = new System.Windows.Forms.Button();
            this.btwebupdate = new System.Windows.Forms.Button();
            this.btwebnew = new System.Windows.Forms.Button();
            this.panelwebleft = new System.Windows.Forms.Panel();
            this.paneltop.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panelleft.SuspendLayout();
            this.paneltodolist.SuspendLayout();
            this.paneltodulistfill.SuspendLayout();
            this.groupBoxtodolist.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.panelconnect.SuspendLayout();
            this.panelcontectfill.SuspendLayout();
            this.groupBoxcontect.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelright.SuspendLayout();
            this.paneltxt.SuspendLayout();
            this.groupBoxtxt.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.panelweb.SuspendLayout();
            this.groupBoxweb.SuspendLayout();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // paneltop
            // 
            this.paneltop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.paneltop.Controls.Add(this.panel6);
            this.paneltop.Dock = System.Windows.Forms.DockStyle.Top;
            this.paneltop.Location = new System.Drawing.Point(0, 0);
            this.paneltop.Name = "paneltop";
            this.paneltop.Size = new System.Drawing.Size(970, 37);
            this.paneltop.TabIndex = 0;
            // 
            // panel6
            // 
            this.panel6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel6.BackgroundImage")));
            this.panel6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel6.Controls.Add(this.btnRefresh);
            this.panel6.Controls.Add(this.xpButton1);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(970, 37);
            this.panel6.TabIndex = 4;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRefresh.Location = new System.Drawing.Point(84, 7);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(75, 23);
            this.btnRefresh.TabIndex = 1;
            this.btnRefresh.Text = "刷 新";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // xpButton1
            // 
            this.xpButton1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.xpButton1.Location = new System.Drawing.Point(3, 7);
            this.xpButton1.Name = "xpButton1";
            this.xpButton1.Size = new System.Drawing.Size(75, 23);
            this.xpButton1.TabIndex = 2;
            this.xpButton1.Text = "退  出";
            this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
            // 
            // panelleft
            // 
            this.panelleft.Controls.Add(this.paneltodolist);
            this.panelleft.Controls.Add(this.panelconnect);
            this.panelleft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelleft.Location = new System.Drawing.Point(0, 37);
            this.panelleft.Name = "panelleft";
            this.panelleft.Size = new System.Drawing.Size(479, 643);
            this.panelleft.TabIndex = 1;
            // 
            // paneltodolist
            // 
            this.paneltodolist.Controls.Add(this.paneltodulistfill);
            this.paneltodolist.Controls.Add(this.paneltodolisttop);
            this.paneltodolist.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paneltodolist.Location = new System.Drawing.Point(0, 278);
            this.paneltodolist.Name = "paneltodolist";
            this.paneltodolist.Size = new System.Drawing.Size(479, 365);
            this.paneltodolist.TabIndex = 1;
            // 
            // paneltodulistfill
            // 
            this.paneltodulistfill.Controls.Add(this.groupBoxtodolist);
            this.paneltodulistfill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paneltodulistfill.Location = new System.Drawing.Point(0, 10);
            this.paneltodulistfill.Name = "paneltodulistfill";
            this.paneltodulistfill.Size = new System.Drawing.Size(479, 355);
            this.paneltodulistfill.TabIndex = 2;
            // 
            // groupBoxtodolist
            // 
            this.groupBoxtodolist.Controls.Add(this.panel3);
            this.groupBoxtodolist.Controls.Add(this.panel4);
            this.groupBoxtodolist.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxtodolist.Location = new System.Drawing.Point(0, 0);
            this.groupBoxtodolist.Name = "groupBoxtodolist";
            this.groupBoxtodolist.Size = new System.Drawing.Size(479, 355);
            this.groupBoxtodolist.TabIndex = 0;
            this.groupBoxtodolist.TabStop = false;
            this.groupBoxtodolist.Text = "ToDoList";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.listViewtodolist);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(3, 18);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(391, 334);
            this.panel3.TabIndex = 2;
            // 
            // listViewtodolist
            // 
            this.listViewtodolist.CheckBoxes = true;
            this.listViewtodolist.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ctime,
            this.ctext});
            this.listViewtodolist.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewtodolist.FullRowSelect = true;
            this.listViewtodolist.GridLines = true;
            this.listViewtodolist.LabelEdit = true;
            this.listViewtodolist.Location = new System.Drawing.Point(0, 0);
            this.listViewtodolist.Name = "listViewtodolist";
            this.listViewtodolist.Size = new System.Drawing.Size(391, 334);
            this.listViewtodolist.TabIndex = 0;
            this.listViewtodolist.UseCompatibleStateImageBehavior = false;
            this.listViewtodolist.View = System.Windows.Forms.View.Details;
            this.listViewtodolist.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewtodolist_ColumnClick);
            // 
            // ctime
            // 
            this.ctime.Text = "時間";
            this.ctime.Width = 101;
            // 
            // ctext
            // 
            this.ctext.Text = "內容";
            this.ctext.Width = 278;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.pictureBox3);
            this.panel4.Controls.Add(this.bttdelete);
            this.panel4.Controls.Add(this.bttupdate);
            this.panel4.Controls.Add(this.bttnew);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel4.Location = new System.Drawing.Point(394, 18);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(82, 334);
            this.panel4.TabIndex = 1;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(0, 0);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(82, 20);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox3.TabIndex = 6;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Click += new System.EventHandler(this.pictureBox3_Click);
            // 
            // bttdelete
            // 
            this.bttdelete.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bttdelete.BackgroundImage")));
            this.bttdelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.bttdelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.bttdelete.Location = new System.Drawing.Point(4, 114);
            this.bttdelete.Name = "bttdelete";
            this.bttdelete.Size = new System.Drawing.Size(75, 25);
            this.bttdelete.TabIndex = 5;
            this.bttdelete.Text = "刪除";
            this.bttdelete.UseVisualStyleBackColor = true;
            this.bttdelete.Click += new System.EventHandler(this.bttdelete_Click);
            // 
            // bttupdate
            // 
            this.bttupdate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bttupdate.BackgroundImage")));
            this.bttupdate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.bttupdate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.bttupdate.Location = new System.Drawing.Point(4, 83);
            this.bttupdate.Name = "bttupdate";
            this.bttupdate.Size = new System.Drawing.Size(75, 25);
            this.bttupdate.TabIndex = 4;
            this.bttupdate.Text = "修改";
            this.bttupdate.UseVisualStyleBackColor = true;
            this.bttupdate.Click += new System.EventHandler(this.bttupdate_Click);
            // 
            // bttnew
            // 
            this.bttnew.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bttnew.BackgroundImage")));
            this.bttnew.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.bttnew.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.bttnew.Location = new System.Drawing.Point(4, 52);
            this.bttnew.Name = "bttnew";
            this.bttnew.Size = new System.Drawing.Size(75, 25);
            this.bttnew.TabIndex = 3;
            this.bttnew.Text = "新增";
            this.bttnew.UseVisualStyleBackColor = true;
            this.bttnew.Click += new System.EventHandler(this.bttnew_Click);
            // 
            // paneltodolisttop
            // 
            this.paneltodolisttop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("paneltodolisttop.BackgroundImage")));
            this.paneltodolisttop.Dock = System.Windows.Forms.DockStyle.Top;
            this.paneltodolisttop.Location = new System.Drawing.Point(0, 0);
            this.paneltodolisttop.Name = "paneltodolisttop";
            this.paneltodolisttop.Size = new System.Drawing.Size(479, 10);
            this.paneltodolisttop.TabIndex = 0;
            // 
            // panelconnect
            // 
            this.panelconnect.Controls.Add(this.panelcontectfill);
            this.panelconnect.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelconnect.Location = new System.Drawing.Point(0, 0);
            this.panelconnect.Name = "panelconnect";
            this.panelconnect.Size = new System.Drawing.Size(479, 278);
            this.panelconnect.TabIndex = 0;
            // 
            // panelcontectfill
            // 
            this.panelcontectfill.Controls.Add(this.groupBoxcontect);
            this.panelcontectfill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelcontectfill.Location = new System.Drawing.Point(0, 0);
            this.panelcontectfill.Name = "panelcontectfill";
            this.panelcontectfill.Size = new System.Drawing.Size(479, 278);
            this.panelcontectfill.TabIndex = 4;
            // 
            // groupBoxcontect
            // 
            this.groupBoxcontect.Controls.Add(this.panel2);
            this.groupBoxcontect.Controls.Add(this.panel1);
            this.groupBoxcontect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxcontect.Location = new System.Drawing.Point(0, 0);
            this.groupBoxcontect.Name = "groupBoxcontect";
            this.groupBoxcontect.Size = new System.Drawing.Size(479, 278);
            this.groupBoxcontect.TabIndex = 0;
            this.groupBoxcontect.TabStop = false;
            this.groupBoxcontect.Text = "聯絡單";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.listViewcontect);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 18);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(391, 257);
            this.panel2.TabIndex = 1;
            // 
            // listViewcontect
            // 
            this.listViewcontect.AllowColumnReorder = true;
            this.listViewcontect.CheckBoxes = true;
            this.listViewcontect.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.cname,
            this.cteleph,
            this.caddress});
            this.listViewcontect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewcontect.FullRowSelect = true;
            this.listViewcontect.GridLines = true;
            this.listViewcontect.LabelEdit = true;
            this.listViewcontect.Location = new System.Drawing.Point(0, 0);
            this.listViewcontect.Name = "listViewcontect";
            this.listViewcontect.Size = new System.Drawing.Size(391, 257);
            this.listViewcontect.TabIndex = 0;
            this.listViewcontect.UseCompatibleStateImageBehavior = false;
            this.listViewcontect.View = System.Windows.Forms.View.Details;
            // 
            // cname
            // 
            this.cname.Text = "姓名";
            this.cname.Width = 98;
            // 
            // cteleph
            // 
            this.cteleph.Text = "電話";
            this.cteleph.Width = 98;
            // 
            // caddress
            // 
            this.caddress.Text = "地址";
            this.caddress.Width = 181;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.btcdelete);
            this.panel1.Controls.Add(this.btcedit);
            this.panel1.Controls.Add(this.btcnew);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(394, 18);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(82, 257);
            this.panel1.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(82, 20);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // btcdelete
            // 
            this.btcdelete.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btcdelete.BackgroundImage")));
            this.btcdelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btcdelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btcdelete.Location = new System.Drawing.Point(4, 115);
            this.btcdelete.Name = "btcdelete";
            this.btcdelete.Size = new System.Drawing.Size(75, 25);
            this.btcdelete.TabIndex = 2;
            this.btcdelete.Text = "刪除";
            this.btcdelete.UseVisualStyleBackColor = true;
            this.btcdelete.Click += new System.EventHandler(this.btcdelete_Click);
            // 
            // btcedit
            // 
            this.btcedit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btcedit.BackgroundImage")));
            this.btcedit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btcedit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btcedit.Location = new System.Drawing.Point(4, 84);
            this.btcedit.Name = "btcedit";
            this.btcedit.Size = new System.Drawing.Size(75, 25);
            this.btcedit.TabIndex = 1;
            this.btcedit.Text = "修改";
            this.btcedit.UseVisualStyleBackColor = true;
            this.btcedit.Click += new System.EventHandler(this.btcedit_Click);
            // 
            // btcnew
            // 
            this.btcnew.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btcnew.BackgroundImage")));
            this.btcnew.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btcnew.FlatAppearance.BorderColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.btcnew.FlatAppearance.BorderSize = 2;
            this.btcnew.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btcnew.Location = new System.Drawing.Point(4, 53);
            this.btcnew.Name = "btcnew";
            this.btcnew.Size = new System.Drawing.Size(75, 25);
            this.btcnew.TabIndex = 0;
            this.btcnew.Text = "新增";
            this.btcnew.UseVisualStyleBackColor = true;
            this.btcnew.Click += new System.EventHandler(this.btcnew_Click);
            // 
            // panelright
            // 
            this.panelright.Controls.Add(this.paneltxt);
            this.panelright.Controls.Add(this.panelweb);
            this.panelright.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelright.Location = new System.Drawing.Point(479, 37);
            this.panelright.Name = "panelright";
            this.panelright.Size = new System.Drawing.Size(491, 643);
            this.panelright.TabIndex = 2;
            // 
            // paneltxt
            // 
            this.paneltxt.Controls.Add(this.groupBoxtxt);
            this.paneltxt.Controls.Add(this.paneltxtleft);
            this.paneltxt.Controls.Add(this.paneltxttop);
            this.paneltxt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paneltxt.Location = new System.Drawing.Point(0, 278);
            this.paneltxt.Name = "paneltxt";
            this.paneltxt.Size = new System.Drawing.Size(491, 365);
            this.paneltxt.TabIndex = 1;
            // 
            // groupBoxtxt
            // 
            this.groupBoxtxt.Controls.Add(this.textBox1);
            this.groupBoxtxt.Controls.Add(this.panel5);
            this.groupBoxtxt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxtxt.Location = new System.Drawing.Point(10, 10);
            this.groupBoxtxt.Name = "groupBoxtxt";
            this.groupBoxtxt.Size = new System.Drawing.Size(481, 355);
            this.groupBoxtxt.TabIndex = 2;
            this.groupBoxtxt.TabStop = false;
            this.groupBoxtxt.Text = "記事本";
            // 
            // textBox1
            // 
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Font = new System.Drawing.Font("PMingLiU", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.textBox1.Location = new System.Drawing.Point(3, 18);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox1.Size = new System.Drawing.Size(397, 334);
            this.textBox1.TabIndex = 1;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.pictureBox4);
            this.panel5.Controls.Add(this.bttxtsave);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel5.Location = new System.Drawing.Point(400, 18);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(78, 334);
            this.panel5.TabIndex = 0;
            // 
            // pictureBox4
            // 
            this.pictureBox4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox4.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox4.Image")));
            this.pictureBox4.Location = new System.Drawing.Point(0, 0);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(78, 20);
            this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox4.TabIndex = 8;
            this.pictureBox4.TabStop = false;
            this.pictureBox4.Click += new System.EventHandler(this.pictureBox4_Click);
            // 
            // bttxtsave
            // 
            this.bttxtsave.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bttxtsave.BackgroundImage")));
            this.bttxtsave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.bttxtsave.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.bttxtsave.Location = new System.Drawing.Point(3, 52);
            this.bttxtsave.Name = "bttxtsave";
            this.bttxtsave.Size = new System.Drawing.Size(75, 25);
            this.bttxtsave.TabIndex = 7;
            this.bttxtsave.Text = "保存";
            this.bttxtsave.UseVisualStyleBackColor = true;
            this.bttxtsave.Click += new System.EventHandler(this.bttxtsave_Click);
            // 
            // paneltxtleft
            // 
            this.paneltxtleft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("paneltxtleft.BackgroundImage")));
            this.paneltxtleft.Dock = System.Windows.Forms.DockStyle.Left;
            this.paneltxtleft.Location = new System.Drawing.Point(0, 10);
            this.paneltxtleft.Name = "paneltxtleft";
            this.paneltxtleft.Size = new System.Drawing.Size(10, 355);
            this.paneltxtleft.TabIndex = 1;
            // 
            // paneltxttop
            // 
            this.paneltxttop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("paneltxttop.BackgroundImage")));
            this.paneltxttop.Dock = System.Windows.Forms.DockStyle.Top;
            this.paneltxttop.Location = new System.Drawing.Point(0, 0);
            this.paneltxttop.Name = "paneltxttop";
            this.paneltxttop.Size = new System.Drawing.Size(491, 10);
            this.paneltxttop.TabIndex = 0;
            // 
            // panelweb
            // 
            this.panelweb.Controls.Add(this.groupBoxweb);
            this.panelweb.Controls.Add(this.panelwebleft);
            this.panelweb.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelweb.Location = new System.Drawing.Point(0, 0);
            this.panelweb.Name = "panelweb";
            this.panelweb.Size = new System.Drawing.Size(491, 278);
            this.panelweb.TabIndex = 1;
            // 
            // groupBoxweb
            // 
            this.groupBoxweb.Controls.Add(this.listViewweb);
            this.groupBoxweb.Controls.Add(this.panel7);
            this.groupBoxweb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxweb.Location = new System.Drawing.Point(10, 0);
            this.groupBoxweb.Name = "groupBoxweb";
            this.groupBoxweb.Size = new System.Drawing.Size(481, 278);
            this.groupBoxweb.TabIndex = 4;
            this.groupBoxweb.TabStop = false;
            this.groupBoxweb.Text = "常用網站";
            // 
            // listViewweb
            // 
            this.listViewweb.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listViewweb.CheckBoxes = true;
            this.listViewweb.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.webname,
            this.webaddress,
            this.webid});
            this.listViewweb.Cursor = System.Windows.Forms.Cursors.Default;
            this.listViewweb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewweb.FullRowSelect = true;
            this.listViewweb.GridLines = true;
            this.listViewweb.LabelEdit = true;
            this.listViewweb.Location = new System.Drawing.Point(3, 18);
            this.listViewweb.Name = "listViewweb";
            this.listViewweb.Size = new System.Drawing.Size(397, 257);
            this.listViewweb.TabIndex = 1;
            this.listViewweb.UseCompatibleStateImageBehavior = false;
            this.listViewweb.View = System.Windows.Forms.View.Details;
            this.listViewweb.DoubleClick += new System.EventHandler(this.listViewweb_DoubleClick);
            // 
            // webname
            // 
            this.webname.Text = "網站";
            this.webname.Width = 84;
            // 
            // webaddress
            // 
            this.webaddress.Text = "地址";
            this.webaddress.Width = 208;
            // 
            // webid
            // 
            this.webid.Text = "賬號";
            this.webid.Width = 100;
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.pictureBox2);
            this.panel7.Controls.Add(this.btwebdelete);
            this.panel7.Controls.Add(this.btwebupdate);
            this.panel7.Controls.Add(this.btwebnew);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel7.Location = new System.Drawing.Point(400, 18);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(78, 257);
            this.panel7.TabIndex = 0;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(0, 0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(78, 21);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox2.TabIndex = 4;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
            // 
            // btwebdelete
            // 
            this.btwebdelete.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btwebdelete.BackgroundImage")));
            this.btwebdelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btwebdelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btwebdelete.Location = new System.Drawing.Point(3, 113);
            this.btwebdelete.Name = "btwebdelete";
            this.btwebdelete.Size = new System.Drawing.Size(75, 25);
            this.btwebdelete.TabIndex = 2;
            this.btwebdelete.Text = "刪除";
            this.btwebdelete.UseVisualStyleBackColor = true;
            this.btwebdelete.Click += new System.EventHandler(this.btwebdelete_Click);
            // 
            // btwebupdate
            // 
            this.btwebupdate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btwebupdate.BackgroundImage")));
            this.btwebupdate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btwebupdate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btwebupdate.Location = new System.Drawing.Point(3, 84);
            this.btwebupdate.Name = "btwebupdate";
            this.btwebupdate.Size = new System.Drawing.Size(75, 25);
            this.btwebupdate.TabIndex = 1;
            this.btwebupdate.Text = "修改";
            this.btwebupdate.UseVisualStyleBackColor = true;
            this.btwebupdate.Click += new System.EventHandler(this.btwebupdate_Click);
            // 
            // btwebnew
            // 
            this.btwebnew.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btwebnew.BackgroundImage")));
            this.btwebnew.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btwebnew.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btwebnew.Location = new System.Drawing.Point(3, 53);
            this.btwebnew.Name = "btwebnew";
            this.btwebnew.Size = new System.Drawing.Size(75, 25);
            this.btwebnew.TabIndex = 0;
            this.btwebnew.Text = "新增";
            this.btwebnew.UseVisualStyleBackColor = true;
            this.btwebnew.Click += new System.EventHandler(this.btwebnew_Click);
            // 
            // panelwebleft
            // 
            this.panelwebleft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelwebleft.BackgroundImage")));
            this.panelwebleft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelwebleft.Location = new System.Drawing.Point(0, 0);
            this.panelwebleft.Name = "panelwebleft";
            this.panelwebleft.Size = new System.Drawing.Size(10, 278);
            this.panelwebleft.TabIndex = 3;
            // 
            // PersonPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelright);
            this.Controls.Add(this.panelleft);
            this.Controls.Add(this.paneltop);
            this.Name = "PersonPanel";
            this.Size = new System.Drawing.Size(970, 680);
            this.Load += new System.EventHandler(this.PersonPanel_Load);
            this.SizeChanged += new System.EventHandler(this.PersonPanel_SizeChanged);
            this.paneltop.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panelleft.ResumeLayout(false);
            this.paneltodolist.ResumeLayout(false);
            this.paneltodulistfill.ResumeLayout(false);
            this.groupBoxtodolist.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.panelconnect.ResumeLayout(false);
            this.panelcontectfill.ResumeLayout(false);
            this.groupBoxcontect.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelright.ResumeLayout(false);
            this.paneltxt.ResumeLayout(false);
            this.groupBoxtxt.ResumeLayout(false);
            this.groupBoxtxt.PerformLayout();
            this.panel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.panelweb.ResumeLayout(false);
            this.groupBoxweb.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel paneltop;
        private System.Windows.Forms.Panel panelleft;
        private System.Windows.Forms.Panel panelright;
        private System.Windows.Forms.Panel paneltodolist;
        private System.Windows.Forms.Panel panelconnect;
        private System.Windows.Forms.Panel paneltxt;
        private System.Windows.Forms.Panel panelweb;
        private System.Windows.Forms.Panel panelcontectfill;
        private System.Windows.Forms.GroupBox groupBoxcontect;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ListView listViewcontect;
        private System.Windows.Forms.ColumnHeader cname;
        private System.Windows.Forms.ColumnHeader cteleph;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btcdelete;
        private System.Windows.Forms.Button btcedit;
        private System.Windows.Forms.Button btcnew;
        private System.Windows.Forms.Panel panel6;
        private XPControls.XPButton btnRefresh;
        private XPControls.XPButton xpButton1;
        private System.Windows.Forms.Panel paneltodulistfill;
        private System.Windows.Forms.GroupBox groupBoxtodolist;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel paneltodolisttop;
        private System.Windows.Forms.ListView listViewtodolist;
        private System.Windows.Forms.Button bttdelete;
        private System.Windows.Forms.Button bttupdate;
        private System.Windows.Forms.Button bttnew;
        private System.Windows.Forms.Panel panelwebleft;
        private System.Windows.Forms.GroupBox groupBoxtxt;
        private System.Windows.Forms.Panel paneltxtleft;
        private System.Windows.Forms.Panel paneltxttop;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Button bttxtsave;
        private System.Windows.Forms.ColumnHeader ctime;
        private System.Windows.Forms.ColumnHeader ctext;
        private System.Windows.Forms.ColumnHeader caddress;
        private System.Windows.Forms.GroupBox groupBoxweb;
        private System.Windows.Forms.ListView listViewweb;
        private System.Windows.Forms.ColumnHeader webname;
        private System.Windows.Forms.ColumnHeader webaddress;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Button btwebdelete;
        private System.Windows.Forms.Button btwebupdate;
        private System.Windows.Forms.Button btwebnew;
        private System.Windows.Forms.ColumnHeader webid;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.PictureBox pictureBox2;
        public System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.PictureBox pictureBox1;
        public System.Windows.Forms.TabControl m_tabControl;
    }
}
