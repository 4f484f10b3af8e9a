using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using SocketClient;

namespace vs.com.dalbero.quabenex.telrerel.dci.mail
{
    public class formNotice : Form
    {
        public Button button1;
        public Button button2;
        public Label label1;
        public Label label2;

        private System.ComponentModel.IContainer components = null;

        public string userID = string.Empty;
        public string serverip = string.Empty;
        /// <summary>
        /// Read by the colour thread on every pass, so a change takes effect on its next loop.
        /// </summary>
        public bool ifSound = false;

        private Thread thread;
        
        public formNotice()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // The colour loop calls BeginInvoke on this form, so it is stopped and joined before
            // the form's resources go.
            if (thread != null)
            {
                thread.Abort();
                thread.Join();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formNotice));
            this.button1 = new Button();
            this.button2 = new Button();
            this.label1 = new Label();
            this.label2 = new Label();
            this.SuspendLayout();
            // button1
            this.button1.Location = new Point(54, 49);
            this.button1.Name = "button1";
            this.button1.Size = new Size(42, 28);
            this.button1.TabIndex = 0;
            this.button1.Text = "接受";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // button2
            this.button2.Location = new Point(190, 49);
            this.button2.Name = "button2";
            this.button2.Size = new Size(42, 28);
            this.button2.TabIndex = 1;
            this.button2.Text = "拒絕";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // label1
            this.label1.BackColor = Color.Transparent;
            this.label1.Font = new Font("Times New Roman", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(38, 20);
            this.label1.Name = "label1";
            this.label1.Size = new Size(207, 26);
            this.label1.TabIndex = 2;
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            // label2
            this.label2.BackColor = Color.Transparent;
            this.label2.Font = new Font("PMingLiU", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.label2.Location = new Point(-2, 49);
            this.label2.Name = "label2";
            this.label2.Size = new Size(287, 41);
            this.label2.TabIndex = 3;
            this.label2.TextAlign = ContentAlignment.MiddleCenter;
            this.label2.Visible = false;
            // formNotice
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.BackgroundImage = ((Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(286, 89);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "formNotice";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "會話邀請";
            this.TopMost = true;
            this.Load += new EventHandler(this.formNotice_Load);
            this.ResumeLayout(false);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // This notice is closed and disposed first, which also stops its colour thread. The
            // chat form is then opened with the stored user ID and server IP and connects at once.
            this.Close();
            this.Dispose();
            SocketClient.Form1 fc = new SocketClient.Form1();
            fc.Show();
            fc.usernameBox.Text = userID;
            fc.serverIP = serverip;            
            fc.connectButton_Click(sender, e);
        }

        private void formNotice_Load(object sender, EventArgs e)
        {            
            thread = new Thread(new ThreadStart(ColorChange));
            // Background, so the endless loop cannot keep the process alive.
            thread.IsBackground = true;
            thread.Start();
        }

        private void ColorChange()
        {
            // Console.Beep blocks, so with sound on one pass takes about 2.2 s (3000 Hz and 2047
            // Hz for 1000 ms each, plus 200 ms); without sound it takes about 0.2 s.
            int VarFrequency = 2047;
            int VarDuration = 1000;
            Random rand = new Random();
            while (true)
            {
                // Each channel is 1..255; label2 gets the same values with red and green swapped.
                int sred = rand.Next(1, 256);
                int sgreen = rand.Next(1, 256);
                int sblue = rand.Next(1, 256); 

                if (ifSound == true)
                {
                    Console.Beep(3000, VarDuration);
                }
                // This runs off the UI thread, so label changes are posted to the thread that
                // created the controls.
                this.BeginInvoke(new Action(() => label1.ForeColor = Color.FromArgb(sred, sgreen, sblue)));

                System.Threading.Thread.Sleep(200);
                this.BeginInvoke(new Action(() => label2.ForeColor = Color.FromArgb(sgreen, sred, sblue)));
                if (ifSound == true)
                {
                    Console.Beep(VarFrequency, VarDuration);
                }
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
            this.Dispose();
        }
    }
}
