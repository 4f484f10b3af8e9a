using System;
using System.Windows.Forms;

namespace SocketClient
{
    public class Form1 : Form
    {
        public TextBox usernameBox = new TextBox();
        public string serverIP = string.Empty;

        public void connectButton_Click(object sender, EventArgs e)
        {
        }
    }
}
