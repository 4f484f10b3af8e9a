// Stand-in for the SocketClient chat program, whose Form1 formNotice opens when a chat invitation is accepted
// (another program, not had here). Only what formNotice uses: usernameBox, serverIP and connectButton_Click,
// which connects for real over TCP to serverIP on the appSettings key "SocketClient.Port" of the program's .config
// (default 8000), sends the user name (UTF-8, one line), and shows what the server sends back, or why it could not connect.
using System;
using System.Configuration;
using System.Drawing;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace SocketClient
{
    public class Form1 : Form
    {
        public TextBox usernameBox;
        private Button connectButton;
        private TextBox messagesBox;
        private Label label1;
        public string serverIP = string.Empty;

        private TcpClient client;
        private System.ComponentModel.IContainer components = null;

        public Form1()
        {
            InitializeComponent();
        }

        private static int Port
        {
            get { return int.Parse(ConfigurationManager.AppSettings["SocketClient.Port"] ?? "8000"); }
        }

        public void connectButton_Click(object sender, EventArgs e)
        {
            try
            {
                client = new TcpClient();
                client.Connect(serverIP, Port);
                NetworkStream stream = client.GetStream();
                byte[] name = Encoding.UTF8.GetBytes(usernameBox.Text + "\n");
                stream.Write(name, 0, name.Length);
                messagesBox.AppendText("已連接到 " + serverIP + ":" + Port + "\r\n");
                connectButton.Enabled = false;

                Thread reader = new Thread(receive);
                reader.IsBackground = true;
                reader.Start(stream);
            }
            catch (Exception ex)
            {
                messagesBox.AppendText("無法連接到 " + serverIP + ":" + Port + ": " + ex.Message + "\r\n");
            }
        }

        private void receive(object oStream)
        {
            NetworkStream stream = (NetworkStream)oStream;
            Decoder decoder = Encoding.UTF8.GetDecoder();
            byte[] buffer = new byte[4096];
            char[] chars = new char[4096];
            string sEnd;
            try
            {
                int n;
                while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    string s = new string(chars, 0, decoder.GetChars(buffer, 0, n, chars, 0));
                    this.BeginInvoke(new Action<string>(messagesBox.AppendText), s);
                }
                sEnd = "伺服器已斷開連接\r\n";
            }
            catch (Exception ex)
            {
                sEnd = "連接中斷: " + ex.Message + "\r\n";
            }
            try
            {
                this.BeginInvoke(new Action<string>(messagesBox.AppendText), sEnd);
            }
            catch (Exception)
            {
                // 窗體已關閉
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (client != null) client.Close();
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.usernameBox = new TextBox();
            this.connectButton = new Button();
            this.messagesBox = new TextBox();
            this.SuspendLayout();
            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "用戶名:";
            // usernameBox
            this.usernameBox.Location = new Point(70, 12);
            this.usernameBox.Name = "usernameBox";
            this.usernameBox.Size = new Size(150, 21);
            this.usernameBox.TabIndex = 1;
            // connectButton
            this.connectButton.Location = new Point(230, 10);
            this.connectButton.Name = "connectButton";
            this.connectButton.Size = new Size(75, 23);
            this.connectButton.TabIndex = 2;
            this.connectButton.Text = "連接";
            this.connectButton.UseVisualStyleBackColor = true;
            this.connectButton.Click += new EventHandler(this.connectButton_Click);
            // messagesBox
            this.messagesBox.Location = new Point(12, 42);
            this.messagesBox.Multiline = true;
            this.messagesBox.Name = "messagesBox";
            this.messagesBox.ReadOnly = true;
            this.messagesBox.ScrollBars = ScrollBars.Vertical;
            this.messagesBox.Size = new Size(360, 210);
            this.messagesBox.TabIndex = 3;
            // Form1
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(384, 264);
            this.Controls.Add(this.messagesBox);
            this.Controls.Add(this.connectButton);
            this.Controls.Add(this.usernameBox);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "會話";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
