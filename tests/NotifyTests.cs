/*
 * Tests that a sent mail leaves a single .eml file in the mail drop folder, and that the chat
 * invitation's accept and refuse buttons work. SendToNotes resets the environment and empties the
 * drop folder. On an STA thread it then builds the main window and a new page, reaches the page's
 * private NewMail by reflection, attaches one file and calls sendMail while a DialogCloser answers
 * any dialog. The mail tests read that one .eml and the database rows. The chat tests open a
 * prepared formNotice and click its private handlers; for accept, a TcpListener plays the server.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using vs.com.dalbero.quabenex.telrerel.dci.mail;

namespace DCIMail.Tests
{
    /// <summary>The copy to Notes (同時發送給NOTES) and the chat invitation's accept and refuse.</summary>
    public class NotifyTests
    {
        /// <summary>
        /// Resolved once, relative to the test binary's base directory, from the
        /// LotusNotes.MailDrop app setting; every send is checked by reading .eml files out of this
        /// folder.
        /// </summary>
        static readonly string MailDrop = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["LotusNotes.MailDrop"]);

        /// <summary>Sends a mail with 同時發送給NOTES checked and one attachment, from a new page of the main window.</summary>
        static void SendToNotes(string receivers, string attachment)
        {
            TestEnv.Reset();
            // Emptying the folder first lets the later Single() see only the file from this send;
            // a leftover .eml from an earlier test would make Single() throw.
            if (Directory.Exists(MailDrop)) Directory.Delete(MailDrop, true);
            TestEnv.Ui(() =>
            {
                var form = new Form1();
                var page = new NewPage(form.m_tabControl, null);
                // NM is a field of the page; Field reads it by name through reflection, including
                // non-public fields.
                NewMail nm = TestEnv.Field<NewMail>(page, "NM");
                // addAttachmentFiles is non-public, so it is invoked by reflection; the outer
                // object[] is the argument list, and the inner string[] is the one argument, the
                // list of files.
                typeof(NewMail).GetMethod("addAttachmentFiles", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(nm, new object[] { new[] { attachment } });
                // sendMail may raise message boxes; DialogCloser answers them with OK so the call
                // does not block this thread, and its timer stops when the using block ends.
                using (new DialogCloser())
                    Assert.True(nm.sendMail("SEND", string.Empty, receivers, true, "Notes copy", "Hello Notes", @"{\rtf1 Hello Notes}"));
                form.Dispose();
            });
        }

        static string Attachment()
        {
            // A GUID in the name gives each test its own attachment, so the filename check cannot
            // match a file from another run.
            string file = Path.Combine(Path.GetTempPath(), "notes-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, "attachment for notes");
            return file;
        }

        [Fact]
        public void Notes_CopyLandsInMailDropWithItsAttachment()
        {
            string file = Attachment();
            SendToNotes("Bob", file);
            // Single() both reads the file and asserts that exactly one .eml was written for the
            // send.
            string eml = File.ReadAllText(Directory.GetFiles(MailDrop, "*.eml").Single());
            Assert.Contains("To: bob@notes.dci.example", eml);
            Assert.Contains("filename=" + Path.GetFileName(file), eml);
            // The attachment body is expected Base64-encoded from its UTF-8 bytes, so the test
            // encodes the same text that Attachment wrote and looks for it.
            Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("attachment for notes")), eml);
        }

        [Fact]
        public void Notes_RecipientWithoutNotesAddressIsSkipped()
        {
            // Three receivers are given, yet the test expects one .eml naming the first receiver
            // and three r_mail_info rows, so a receiver left out of the drop copy still gets its
            // database row.
            SendToNotes("Bob,Dave,王小明", Attachment());
            string eml = File.ReadAllText(Directory.GetFiles(MailDrop, "*.eml").Single());
            Assert.Contains("To: bob@notes.dci.example", eml);
            Assert.Equal(3, Convert.ToInt32(TestEnv.Scalar("SELECT COUNT(*) FROM mes4.r_mail_info WHERE MAIL_SUBJECT='Notes copy'")));
        }

        static formNotice Notice()
        {
            var notice = new formNotice();
            notice.userID = "E001";
            notice.serverip = "127.0.0.1";
            notice.label1.Text = "Bob 邀請您會話";
            notice.Show();
            // One DoEvents pass after Show lets the window create its handle and process its
            // pending load messages before a handler is clicked.
            Application.DoEvents();
            return notice;
        }

        [Fact]
        public void Chat_AcceptOpensChatWindowConnectedToInviter()
        {
            // The listener acts as the chat server on loopback at the SocketClient.Port setting.
            // It starts before accept is clicked so the chat window's connection has somewhere to
            // go, and it starts outside Ui so the finally can always stop it.
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(ConfigurationManager.AppSettings["SocketClient.Port"]));
            listener.Start();
            try
            {
                TestEnv.Ui(() =>
                {
                    formNotice notice = Notice();
                    // Accept is expected to dispose the invitation and leave exactly one
                    // SocketClient.Form1 open.
                    TestEnv.Click(notice, "button1_Click");
                    Assert.True(notice.IsDisposed);
                    SocketClient.Form1 chat = Application.OpenForms.OfType<SocketClient.Form1>().Single();
                    // AcceptTcpClient blocks this UI thread until the chat window's connection
                    // arrives.
                    using (TcpClient server = listener.AcceptTcpClient())
                    {
                        // The first line the chat client sends is expected to be the userID set in
                        // Notice.
                        Assert.Equal("E001", new StreamReader(server.GetStream()).ReadLine());
                        byte[] hello = Encoding.UTF8.GetBytes("welcome E001");
                        server.GetStream().Write(hello, 0, hello.Length);
                        TextBox messages = TestEnv.Field<TextBox>(chat, "messagesBox");
                        DateTime until = DateTime.Now.AddSeconds(10);
                        // The reply reaches the text box asynchronously, so messages are pumped
                        // every 20 ms for at most 10 seconds; if time runs out, the assert below
                        // fails and shows the box's content.
                        while (!messages.Text.Contains("welcome E001") && DateTime.Now < until)
                        {
                            Application.DoEvents();
                            Thread.Sleep(20);
                        }
                        Assert.Contains("welcome E001", messages.Text);
                    }
                    chat.Close();
                });
            }
            finally
            {
                // Stopping in finally frees the port for later tests even when an assertion or the
                // UI thread fails.
                listener.Stop();
            }
        }

        [Fact]
        public void Chat_RefuseClosesInvitation()
        {
            TestEnv.Ui(() =>
            {
                formNotice notice = Notice();
                TestEnv.Click(notice, "button2_Click");
                Assert.True(notice.IsDisposed);
                // Refuse must also end the invitation's worker thread, which is read from its
                // thread field.
                Assert.False(TestEnv.Field<Thread>(notice, "thread").IsAlive);
                new formNotice().Dispose();
                // After refuse, neither the invitation nor any chat window may remain among the
                // open forms.
                Assert.DoesNotContain(notice, Application.OpenForms.Cast<Form>());
                Assert.Empty(Application.OpenForms.OfType<SocketClient.Form1>());
            });
        }
    }
}
