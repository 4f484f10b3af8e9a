/*
 * These xUnit tests drive the mail window Form1 and the tab pages it opens, then check both the
 * controls and the rows in the mes4 and mes1 tables. Each test builds a fresh window with Window,
 * which resets TestEnv first, so every test starts from the same seed data. Actions go through
 * TestEnv.Click on named handlers or through direct public calls. Message boxes are raised inside
 * DialogCloser scopes, and their texts are then asserted. Some tests rename a table for a short
 * time so the application's queries fail, and a finally block restores the name so later tests
 * still find the table.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using vs.com.dalbero.evdalor.telrerel.dci.ped.impl;
using vs.com.dalbero.quabenex.telrerel.dci.mail;

namespace DCIMail.Tests
{
    /// <summary>What the main window does: inbox, reading, attachments, reply, forward, writing, sent box, resend.</summary>
    public class MailboxTests
    {
        /// <summary>
        /// Resets the test environment before creating the form, so the inbox is filled from known
        /// seed data. The form is also stored in MailMemoryStone.form1, the same static slot the
        /// entry-point test polls. DoEvents handles the messages queued by Show before the caller
        /// reads any control.
        /// </summary>
        static Form1 Window()
        {
            TestEnv.Reset();
            var form = new Form1();
            MailMemoryStone.form1 = form;
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Picks a mail that user E001 received with FILE_FLAG '1', meaning it has attachments.
        /// Several tests depend on the seed data holding such a row, and the cast assumes the query
        /// yields a string.
        /// </summary>
        static string MailWithAttachment()
        {
            return (string)TestEnv.Scalar("SELECT MAIL_UNICODE FROM mes4.r_mail_info WHERE MAIL_RECEIVER_EMP_NO='E001' AND FILE_FLAG='1'");
        }

        /// <summary>
        /// Each assignment both selects the matching row and deselects every other row, so the
        /// double-click handler sees only the wanted mail. The cast expects the handler to leave
        /// the new reading tab selected.
        /// </summary>
        static ReadPage Open(Form1 form, string mailId)
        {
            foreach (ListViewItem item in form.m_mail_list.Items) item.Selected = (string)item.Tag == mailId;
            TestEnv.Click(form, "m_mail_list_DoubleClick");
            return (ReadPage)form.m_tabControl.SelectedTab;
        }

        /// <summary>
        /// The send, drag-drop and formatting handlers of a writing page live on its private
        /// NewMail field "NM", so the tests reach them through this field.
        /// </summary>
        static NewMail Mail(NewPage page) { return TestEnv.Field<NewMail>(page, "NM"); }

        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, which keeps each folder name unique
        /// per call. The folder is created here so a save dialog can start inside it.
        /// </summary>
        static string TempDir()
        {
            string d = Path.Combine(Path.GetTempPath(), "dcimail-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(d);
            return d;
        }

        [Fact]
        public void Start_EntryPointShowsInboxAndStartReturnsWhenWindowCloses()
        {
            // This test runs outside TestEnv.Ui because EntryPoint creates and shows the window
            // itself. The loop below polls every 100 ms, for up to 20 seconds, until form1 is set
            // and visible.
            TestEnv.Reset();
            var app = new EntryPoint(TestEnv.Config, new DCIConsoleLog());
            app.init();
            var started = DateTime.Now;
            while ((MailMemoryStone.form1 == null || !MailMemoryStone.form1.Visible) && DateTime.Now - started < TimeSpan.FromSeconds(20))
                System.Threading.Thread.Sleep(100);
            Form1 form = MailMemoryStone.form1;
            // The row count is read through Invoke, so the control is accessed on the form's own
            // thread.
            int rows = (int)form.Invoke(new Func<int>(() => form.m_mail_list.Items.Count));
            Assert.Equal(Convert.ToInt32(TestEnv.Scalar("SELECT COUNT(*) FROM mes4.r_mail_info WHERE MAIL_RECEIVER_EMP_NO='E001'")), rows);
            // BeginInvoke only queues the close and does not wait for it. start is called
            // afterwards, and the test expects it to return true once the window has closed.
            form.BeginInvoke(new Action(form.Close));
            Assert.True(app.start());
            app.stop();
        }
        [Fact]
        public void Inbox_ListsReceivedMailAndRefreshShowsNewOnes()
        {
            TestEnv.Ui(() =>
            {
                Form1 form = Window();
                string id = MailWithAttachment();
                // Single throws if no row or more than one row carries this Tag, so the inbox must
                // hold exactly one row per mail id.
                ListViewItem item = form.m_mail_list.Items.Cast<ListViewItem>().Single(i => (string)i.Tag == id);
                // The first column shows the sender's name, looked up in mes1.c_emp through
                // MAIL_SENDER_EMP_NO.
                Assert.Equal(TestEnv.Scalar("SELECT b.EMP_NAME FROM mes4.r_mail_info a JOIN mes1.c_emp b ON a.MAIL_SENDER_EMP_NO=b.EMP_NO WHERE a.MAIL_UNICODE='" + id + "' AND a.MAIL_RECEIVER_EMP_NO='E001'"), item.Text);
                // Column 4 carries the attachment marker for a row whose FILE_FLAG is '1'.
                Assert.Equal("有附件", item.SubItems[4].Text);
                int before = form.m_mail_list.Items.Count;
                // Inserts a new row with FILE_FLAG '0' and a fixed 17-character id. After
                // refresh_mail_list the list must grow by exactly one row, and that row's column 4
                // must stay empty.
                TestEnv.Exec("INSERT INTO mes4.r_mail_info(MAIL_SENDER_EMP_NO,MAIL_RECEIVER_EMP_NO,MAIL_UNICODE,MAIL_SUBJECT,MAIL_CONTENT,FILE_FLAG,RECEIVER_TIME) VALUES('E002','E001','T0000000000000001','fresh','x','0',SYSDATE)");
                form.refresh_mail_list();
                Assert.Equal(before + 1, form.m_mail_list.Items.Count);
                Assert.Equal("", form.m_mail_list.Items.Cast<ListViewItem>().Single(i => (string)i.Tag == "T0000000000000001").SubItems[4].Text);
                form.Close();
            });
        }

        [Fact]
        public void Read_ShowsSenderEveryReceiverSubjectBodyAndAttachments()
        {
            TestEnv.Ui(() =>
            {
                Form1 form = Window();
                string id = MailWithAttachment();
                ReadPage page = Open(form, id);
                // The reader object RM holds the same tab control as the window, so it can add or
                // remove pages there.
                Assert.Same(form.m_tabControl, page.RM.m_tabControl);
                // r_mail_info holds one row per receiver of the same MAIL_UNICODE, so this query
                // lists every receiver of the mail.
                var receivers = TestEnv.Query("SELECT b.EMP_NAME FROM mes4.r_mail_info a JOIN mes1.c_emp b ON a.MAIL_RECEIVER_EMP_NO=b.EMP_NO WHERE a.MAIL_UNICODE='" + id + "'").Rows.Cast<System.Data.DataRow>().Select(r => (string)r[0]);
                // m_reviver shows the names joined by commas. Both sides are sorted, so only the
                // set of names is compared, not their order.
                Assert.Equal(receivers.OrderBy(n => n), page.RM.m_reviver.Text.Split(',').OrderBy(n => n));
                // LIMIT 1 is needed because the subject repeats on every receiver's row.
                Assert.Equal(TestEnv.Scalar("SELECT MAIL_SUBJECT FROM mes4.r_mail_info WHERE MAIL_UNICODE='" + id + "' LIMIT 1"), page.RM.m_subject.Text);
                Assert.NotEqual("", page.RM.m_sender.Text);
                Assert.NotEqual("", TestEnv.Field<RichTextBox>(page.RM, "m_rich_content").Text.Trim());
                // The reader must show one attachment row for each r_mail_file_body row of this
                // mail.
                Assert.Equal(Convert.ToInt32(TestEnv.Scalar("SELECT COUNT(*) FROM mes4.r_mail_file_body WHERE MAIL_UNICODE='" + id + "'")), TestEnv.Field<ListView>(page.RM, "m_file_list").Items.Count);
                form.Close();
            });
        }

        [Fact]
        public void Attachments_DownloadOneAndAllAskingBeforeOverwrite()
        {
            TestEnv.Ui(() =>
            {
                Form1 form = Window();
                string id = MailWithAttachment();
                ReadPage page = Open(form, id);
                var files = TestEnv.Field<ListView>(page.RM, "m_file_list");
                // Column 1 of the attachment list holds the file name, and the same name selects
                // the matching stored body.
                string name = files.Items[0].SubItems[1].Text;
                byte[] body = (byte[])TestEnv.Scalar("SELECT FILE_BODY FROM mes4.r_mail_file_body WHERE MAIL_UNICODE='" + id + "' AND FILE_NAME='" + name + "'");
                files.Items[0].Selected = true;
                // A fresh temp folder is used as the dialog's start folder, so the saved file
                // cannot collide with a file left by an earlier run.
                TestEnv.Field<SaveFileDialog>(page.RM, "m_saveFileDialog").InitialDirectory = TempDir();
                using (var d = new DialogCloser())
                {
                    TestEnv.Click(page.RM, "m_file_list_DoubleClick");
                    Assert.Contains("附件下載完畢!", d.Texts);
                }
                // The dialog's FileName after the handler runs is where the file was written. Its
                // bytes must equal the stored body exactly.
                Assert.Equal(body, File.ReadAllBytes(TestEnv.Field<SaveFileDialog>(page.RM, "m_saveFileDialog").FileName));
                TestEnv.Field<SaveFileDialog>(page.RM, "m_saveFileDialog").InitialDirectory = TempDir();
                // With the table renamed, the download query fails. The handler must then show a
                // message starting with the failure prefix and must not show the success text.
                TestEnv.Exec("RENAME TABLE mes4.R_MAIL_FILE_BODY TO mes4.R_MAIL_FILE_BODY_X");
                try
                {
                    using (var d = new DialogCloser())
                    {
                        TestEnv.Click(page.RM, "m_file_list_DoubleClick");
                        Assert.Contains(d.Texts, t => t.StartsWith("下載文件失敗﹗"));
                        Assert.DoesNotContain("附件下載完畢!", d.Texts);
                    }
                }
                finally { TestEnv.Exec("RENAME TABLE mes4.R_MAIL_FILE_BODY_X TO mes4.R_MAIL_FILE_BODY"); }

                string all = TempDir();
                // Preset folder used by the save-all button, so the test does not have to pick a
                // folder interactively.
                TestEnv.Field<FolderBrowserDialog>(page.RM, "folderSelPath").SelectedPath = all;
                // The Yes answer lets the first save-all write every attachment into the chosen
                // folder.
                using (var d = new DialogCloser(DialogResult.Yes))
                    TestEnv.Click(page.RM, "xpButton1_Click");
                // Path.GetFileName keeps only the last part of the stored name, which is where
                // save-all is expected to put the file.
                string saved = Path.Combine(all, Path.GetFileName(name));
                Assert.Equal(body, File.ReadAllBytes(saved));
                // The file is overwritten with a marker text. Answering No to the "already exists"
                // prompt must keep the marker, and answering Yes afterwards must restore the
                // stored bytes.
                File.WriteAllText(saved, "mine");
                using (var d = new DialogCloser(DialogResult.No))
                {
                    TestEnv.Click(page.RM, "xpButton1_Click");
                    Assert.Contains(d.Texts, t => t.Contains("已經存在"));
                }
                Assert.Equal("mine", File.ReadAllText(saved));
                using (var d = new DialogCloser(DialogResult.Yes))
                    TestEnv.Click(page.RM, "xpButton1_Click");
                Assert.Equal(body, File.ReadAllBytes(saved));
                form.Close();
            });
        }

        [Fact]
        public void ClearAttachments_DropsTheFilesAndTheFlag()
        {
            TestEnv.Ui(() =>
            {
                Form1 form = Window();
                string id = MailWithAttachment();
                ReadPage page = Open(form, id);
                // Clearing the attachments must remove every body row of the mail and reset
                // FILE_FLAG on all receiver rows. MAX being "0" shows that no row is left at '1'.
                TestEnv.Click(page.RM, "xpButton2_Click");
                Assert.Equal(0L, Convert.ToInt64(TestEnv.Scalar("SELECT COUNT(*) FROM mes4.r_mail_file_body WHERE MAIL_UNICODE='" + id + "'")));
                Assert.Equal("0", TestEnv.Scalar("SELECT MAX(FILE_FLAG) FROM mes4.r_mail_info WHERE MAIL_UNICODE='" + id + "'"));
                // The inbox row loses its attachment marker in column 4.
                Assert.Equal("", form.m_mail_list.Items.Cast<ListViewItem>().Single(i => (string)i.Tag == id).SubItems[4].Text);
                // The attachment list keeps its two columns after being cleared.
                Assert.Equal(2, TestEnv.Field<ListView>(page.RM, "m_file_list").Columns.Count);
                form.Close();
            });
        }

        [Fact]
        public void Delete_RemovesOnlyThisReceiversCopy()
        {
            TestEnv.Ui(() =>
            {
                Form1 form = Window();
                string id = MailWithAttachment();
                // Counts the other receivers' copies before the delete, so the test can show that
                // only E001's row goes away.
                long others = Convert.ToInt64(TestEnv.Scalar("SELECT COUNT(*) FROM mes4.r_mail_info WHERE MAIL_UNICODE='" + id + "' AND MAIL_RECEIVER_EMP_NO<>'E001'"));
                ReadPage page = Open(form, id);
                TestEnv.Click(page.RM, "onDelMailButton_Click");
                Assert.Equal(0L, Convert.ToInt64(TestEnv.Scalar("SELECT COUNT(*) FROM mes4.r_mail_info WHERE MAIL_UNICODE='" + id + "' AND MAIL_RECEIVER_EMP_NO='E001'")));
                // The total left equals the other receivers' count from before, so no other copy
                // was touched.
                Assert.Equal(others, Convert.ToInt64(TestEnv.Scalar("SELECT COUNT(*) FROM mes4.r_mail_info WHERE MAIL_UNICODE='" + id + "'")));
                // Deleting also closes the reading tab and removes the mail's row from the inbox.
                Assert.DoesNotContain(page, form.m_tabControl.TabPages.Cast<TabPage>());
                Assert.DoesNotContain(form.m_mail_list.Items.Cast<ListViewItem>(), i => (string)i.Tag == id);
                form.Close();
            });
        }

        [Fact]
        public void SaveBody_WritesRtf()
        {
            TestEnv.Ui(() =>
            {
                Form1 form = Window();
                ReadPage page = Open(form, MailWithAttachment());
                // The desktop folder is created in case it does not exist. The expected file is
                // deleted first, so a file left by an earlier run cannot pass the check.
                string desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                Directory.CreateDirectory(desktop);
                File.Delete(Path.Combine(desktop, "Quarterly report.rtf"));
                using (var d = new DialogCloser())
                    TestEnv.Click(page.RM, "xpButton3_Click");
                string file = TestEnv.Field<SaveFileDialog>(page.RM, "saveFileDialog1").FileName;
                Assert.Equal(Path.Combine(desktop, "Quarterly report.rtf"), file);
                // Every RTF document begins with "{\rtf", so this checks that the body was saved
                // as RTF and not as plain text.
                Assert.StartsWith(@"{\rtf", File.ReadAllText(file));
                form.Close();
            });
        }

        [Fact]
        public void Reply_AddressesTheSender()
        {
            TestEnv.Ui(() =>
            {
                Form1 form = Window();
                ReadPage page = Open(form, MailWithAttachment());
                TestEnv.Click(page.RM, "m_btn_res_Click");
                NewPage reply = (NewPage)form.m_tabControl.SelectedTab;
                // A reply opens a writing page whose receiver is the original sender and whose
                // subject carries the reply prefix.
                Assert.Equal(page.RM.m_sender.Text, reply.m_target.Text);
                Assert.Equal("回信﹕ " + page.RM.m_subject.Text, reply.m_subject.Text);
                form.Close();
            });
        }

        [Fact]
        public void Forward_WithAttachmentsCopiesTheOriginalsRows()
        {
            TestEnv.Ui(() =>
            {
                Form1 form = Window();
                string id = MailWithAttachment();
                ReadPage page = Open(form, id);
                NewPage fwd;
                // Answering OK to the dialog raised by forwarding keeps the attachments. Answering
                // Cancel at the end of this test leaves the attachment list empty.
                using (var d = new DialogCloser(DialogResult.OK))
                    TestEnv.Click(page.RM, "m_btn_rev_Click");
                fwd = (NewPage)form.m_tabControl.SelectedTab;
                // sDepentMailID ties the forward to the original mail. The attachment list starts
                // with the same number of items as the original.
                Assert.Equal(id, fwd.sDepentMailID);
                Assert.Contains("該郵件轉寄與:", fwd.rich_memo.Text);
                Assert.Equal(TestEnv.Field<ListView>(page.RM, "m_file_list").Items.Count, fwd.m_file_list.Items.Count);
                // A receiver name has to be set, otherwise sending would be refused.
                fwd.m_target.Text = "Bob";
                using (var d = new DialogCloser())
                    TestEnv.Click(Mail(fwd), "m_send_Click");
                string newId = Mail(fwd).eMailId;
                // Each row is turned into base64 of the body plus the file name, and both sides
                // are ordered by name. Both the names and the bytes must therefore match the
                // original's rows.
                Assert.Equal(TestEnv.Query("SELECT FILE_NAME, FILE_BODY FROM mes4.r_mail_file_body WHERE MAIL_UNICODE='" + id + "' ORDER BY FILE_NAME").Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToBase64String((byte[])r[1]) + r[0]),
                             TestEnv.Query("SELECT FILE_NAME, FILE_BODY FROM mes4.r_mail_file_body WHERE MAIL_UNICODE='" + newId + "' ORDER BY FILE_NAME").Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToBase64String((byte[])r[1]) + r[0]));

                using (var d = new DialogCloser(DialogResult.OK))
                    TestEnv.Click(page.RM, "m_btn_rev_Click");
                fwd = (NewPage)form.m_tabControl.SelectedTab;
                fwd.m_target.Text = "Bob";
                // Deleting the original's body rows before sending makes the copy step fail. The
                // page must then stay open, and no r_mail_info row may exist for the new id.
                TestEnv.Exec("DELETE FROM mes4.r_mail_file_body WHERE MAIL_UNICODE='" + id + "'");
                using (var d = new DialogCloser())
                    TestEnv.Click(Mail(fwd), "m_send_Click");
                Assert.Contains(fwd, form.m_tabControl.TabPages.Cast<TabPage>());
                Assert.Equal(0L, Convert.ToInt64(TestEnv.Scalar("SELECT COUNT(*) FROM mes4.r_mail_info WHERE MAIL_UNICODE='" + Mail(fwd).eMailId + "'")));

                using (var d = new DialogCloser(DialogResult.Cancel))
                    TestEnv.Click(page.RM, "m_btn_rev_Click");
                Assert.Equal(0, ((NewPage)form.m_tabControl.SelectedTab).m_file_list.Items.Count);
                form.Close();
            });
        }

        [Fact]
        public void Write_SendsToEachReceiverWithAttachmentsAndNotifies()
        {
            TestEnv.Ui(() =>
            {
                Form1 form = Window();
                // A blank writing page is built directly with no source mail and added to the
                // window's tabs.
                var page = new NewPage(form.m_tabControl, null);
                form.m_tabControl.Controls.Add(page);
                string file = Path.Combine(TempDir(), "note.txt");
                File.WriteAllText(file, "attached");
                page.m_target.Text = "Bob,Carol";
                page.m_subject.Text = "hello";
                page.rich_memo.Text = "body text";
                var drop = new DataObject(DataFormats.FileDrop, new[] { file });
                // Calls the drop handler with FileDrop data holding one path, as if a single file
                // were dragged onto the attachment list.
                TestEnv.Click(Mail(page), "m_file_list_DragDrop", null, new DragEventArgs(drop, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                using (var d = new DialogCloser())
                    TestEnv.Click(Mail(page), "m_send_Click");
                string id = Mail(page).eMailId;
                // Ids are 17 characters long, the same length as seed ids such as
                // T0000000000000001.
                Assert.Equal(17, id.Length);
                // The names Bob and Carol resolve to employees E002 and E003, and each receiver
                // gets its own r_mail_info row.
                Assert.Equal(new[] { "E002", "E003" }, TestEnv.Query("SELECT MAIL_RECEIVER_EMP_NO FROM mes4.r_mail_info WHERE MAIL_UNICODE='" + id + "' ORDER BY 1").Rows.Cast<System.Data.DataRow>().Select(r => (string)r[0]));
                // MIN being "1" means every receiver row is flagged as having attachments.
                Assert.Equal("1", TestEnv.Scalar("SELECT MIN(FILE_FLAG) FROM mes4.r_mail_info WHERE MAIL_UNICODE='" + id + "'"));
                // File.WriteAllText writes UTF-8 by default, so decoding the stored body as UTF-8
                // must give back the text that was written.
                Assert.Equal("attached", System.Text.Encoding.UTF8.GetString((byte[])TestEnv.Scalar("SELECT FILE_BODY FROM mes4.r_mail_file_body WHERE MAIL_UNICODE='" + id + "' AND FILE_NAME='note.txt'")));
                // The sent box keeps the receiver field exactly as typed. It also keeps one
                // attachment row for the mail, even though the mail went to two receivers.
                Assert.Equal("Bob,Carol", TestEnv.Scalar("SELECT RECEIVER_EMP_NAME FROM mes4.r_send_info WHERE MAIL_UNICODE='" + id + "'"));
                Assert.Equal(1L, Convert.ToInt64(TestEnv.Scalar("SELECT COUNT(*) FROM mes4.r_send_file_body WHERE MAIL_UNICODE='" + id + "'")));
                // One notification row is written per receiver. Its MSG is "mail", the id, "@#"
                // and the sender number, the same shape the UDP notice test sends.
                Assert.Equal(new[] { "E002", "E003" }, TestEnv.Query("SELECT EMP_NO FROM mes1.r_msg_send WHERE MSG='mail" + id + "@#E001' ORDER BY 1").Rows.Cast<System.Data.DataRow>().Select(r => (string)r[0]));
                Assert.DoesNotContain(page, form.m_tabControl.TabPages.Cast<TabPage>());
                form.Close();
            });
        }

        [Fact]
        public void Write_RefusesNoReceiverAndWarnsOfAnUnknownName()
        {
            TestEnv.Ui(() =>
            {
                Form1 form = Window();
                var page = new NewPage(form.m_tabControl, null);
                form.m_tabControl.Controls.Add(page);
                form.m_tabControl.SelectedTab = page;
                page.m_target.Focus();
                using (var d = new DialogCloser())
                {
                    // Calling sendMail with an empty receiver field returns false and shows the
                    // "choose a receiver" message.
                    Assert.False(Mail(page).sendMail("SEND", ""));
                    Assert.Contains("請選擇郵件的接收者﹐然后再發送。", d.Texts);
                    // An unknown name is only warned about and skipped. The mail still goes to
                    // Bob, so exactly one receiver row and one notification row exist, and the
                    // page closes.
                    page.m_target.Text = "Bob,Nobody";
                    TestEnv.Click(Mail(page), "m_send_Click");
                    Assert.Contains("你選擇的用戶:Nobody 不存在﹐跳過發送給該用戶﹗", d.Texts);
                }
                Assert.DoesNotContain(page, form.m_tabControl.TabPages.Cast<TabPage>());
                Assert.Equal(1L, Convert.ToInt64(TestEnv.Scalar("SELECT COUNT(*) FROM mes4.r_mail_info WHERE MAIL_UNICODE='" + Mail(page).eMailId + "' AND MAIL_RECEIVER_EMP_NO='E002'")));
                Assert.Equal(1L, Convert.ToInt64(TestEnv.Scalar("SELECT COUNT(*) FROM mes4.r_mail_info WHERE MAIL_UNICODE='" + Mail(page).eMailId + "'")));
                Assert.Equal(1L, Convert.ToInt64(TestEnv.Scalar("SELECT COUNT(*) FROM mes1.r_msg_send WHERE MSG='mail" + Mail(page).eMailId + "@#E001'")));
                form.Close();
            });
        }

        [Fact]
        public void Write_StopsWhenTheReceiversOrTheMailIdCannotBeRead()
        {
            TestEnv.Ui(() =>
            {
                Form1 form = Window();
                var page = new NewPage(form.m_tabControl, null);
                form.m_tabControl.Controls.Add(page);
                page.m_target.Text = "Bob";
                // Each table is renamed in turn, so first the receiver lookup and then the id
                // sequence read fails. Each failure must make sendMail return false after exactly
                // one message. The name is restored before the next table is tried.
                foreach (string table in new[] { "mes1.C_EMP", "mes1.MAIL_ID_SEQ" })
                {
                    TestEnv.Exec("RENAME TABLE " + table + " TO " + table + "_X");
                    try
                    {
                        using (var d = new DialogCloser())
                        {
                            Assert.False(Mail(page).sendMail("SEND", ""));
                            Assert.Single(d.Texts);
                        }
                    }
                    finally { TestEnv.Exec("RENAME TABLE " + table + "_X TO " + table); }
                }
                form.Close();
            });
        }

        [Fact]
        public void Write_FormatsAndManagesTheAttachmentList()
        {
            TestEnv.Ui(() =>
            {
                Form1 form = Window();
                var page = new NewPage(form.m_tabControl, null);
                form.m_tabControl.Controls.Add(page);
                form.m_tabControl.SelectedTab = page;
                NewMail mail = Mail(page);
                page.rich_memo.Text = "abc";
                // All three characters are selected so that the bold, underline and size controls
                // apply to the whole text.
                page.rich_memo.Select(0, 3);
                TestEnv.Click(mail, "buttonB_Click");
                Assert.True(page.rich_memo.SelectionFont.Bold);
                TestEnv.Click(mail, "buttonU_Click");
                Assert.True(page.rich_memo.SelectionFont.Underline);
                TestEnv.Field<ComboBox>(mail, "comboBoxDX").SelectedItem = "20";
                Assert.Equal(20f, page.rich_memo.SelectionFont.Size);
                var emoticons = TestEnv.Field<ComboBox>(mail, "cbEp");
                // With the caret at the end, choosing emoticon 0 appends that item's text after
                // "abc". Reselecting "abc" afterwards shows its size is still 20.
                page.rich_memo.Select(3, 0);
                emoticons.SelectedIndex = 0;
                Assert.Equal("abc" + emoticons.Items[0], page.rich_memo.Text);
                page.rich_memo.Select(0, 3);
                Assert.Equal(20f, page.rich_memo.SelectionFont.Size);
                // The colour is set first, so cancelling the dialog opened by button2 can be shown
                // to leave the selection colour unchanged.
                page.rich_memo.SelectionColor = System.Drawing.Color.Red;
                using (var d = new DialogCloser(DialogResult.Cancel))
                    TestEnv.Click(mail, "button2_Click");
                Assert.Equal(System.Drawing.Color.Red.ToArgb(), page.rich_memo.SelectionColor.ToArgb());

                string dir = TempDir();
                var files = new[] { "a.txt", "b.txt", "c.txt" }.Select(n => Path.Combine(dir, n)).ToArray();
                foreach (string f in files) File.WriteAllText(f, f);
                var drop = new DataObject(DataFormats.FileDrop, files);
                // Dropping files on the body text adds them to the attachment list instead of the
                // text, giving one item per path.
                TestEnv.Click(mail, "rich_memo_DragDrop", page.rich_memo, new DragEventArgs(drop, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                Assert.Equal(3, page.m_file_list.Items.Count);
                // Double-clicking the selected first item removes it, leaving b and c in their
                // original order, with full paths in column 1. xpButton2 then empties the list.
                page.m_file_list.Items[0].Selected = true;
                using (var d = new DialogCloser())
                    TestEnv.Click(mail, "m_file_list_DoubleClick");
                Assert.Equal(new[] { files[1], files[2] }, page.m_file_list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
                TestEnv.Click(mail, "xpButton2_Click");
                Assert.Equal(0, page.m_file_list.Items.Count);
                form.Close();
            });
        }

        [Fact]
        public void SentBox_ListsSortsSelectsDeletesAndCloses()
        {
            TestEnv.Ui(() =>
            {
                Form1 form = Window();
                // Opening the sent box disables its link, and the exit button enables it again.
                TestEnv.Click(form, "l_outbox_LinkClicked");
                SentPage page = (SentPage)form.m_tabControl.SelectedTab;
                Assert.False(form.l_outbox.Enabled);
                ListView list = page.SM.m_send_list;
                // The sent box lists only E001's rows whose SEND_FLAG is 0.
                Assert.Equal(Convert.ToInt32(TestEnv.Scalar("SELECT COUNT(*) FROM mes4.r_send_info WHERE SENDER_EMP_NO='E001' AND SEND_FLAG=0")), list.Items.Count);

                // Clicking the subject column marks its header with △ and sorts by MAIL_SUBJECT.
                // Clicking column 1 clears that mark, and clicking column 1 a second time brings
                // orderby back to orderdef.
                TestEnv.Click(page.SM, "m_send_list_ColumnClick", list, new ColumnClickEventArgs(4));
                Assert.Equal("主旨△", list.Columns[4].Text);
                Assert.Equal(" ORDER BY MAIL_SUBJECT", page.SM.orderby);
                TestEnv.Click(page.SM, "m_send_list_ColumnClick", list, new ColumnClickEventArgs(1));
                Assert.Equal("主旨", list.Columns[4].Text);
                TestEnv.Click(page.SM, "m_send_list_ColumnClick", list, new ColumnClickEventArgs(1));
                Assert.Equal(page.SM.orderdef, page.SM.orderby);

                // Setting Checked from code raises CheckedChanged but not Click, so the Click
                // handler is invoked by hand to check every row.
                TestEnv.Field<CheckBox>(page.SM, "cbAll").Checked = true;
                TestEnv.Click(page.SM, "cbAll_Click");
                Assert.All(list.Items.Cast<ListViewItem>(), i => Assert.True(i.Checked));
                // Deleting the checked rows leaves no SEND_FLAG 0 rows for E001 and empties the
                // list.
                using (var d = new DialogCloser())
                    TestEnv.Click(page.SM, "m_btn_delete_Click");
                Assert.Equal(0L, Convert.ToInt64(TestEnv.Scalar("SELECT COUNT(*) FROM mes4.r_send_info WHERE SENDER_EMP_NO='E001' AND SEND_FLAG=0")));
                Assert.Equal(0, list.Items.Count);

                TestEnv.Click(page.SM, "m_btn_exit_Click");
                Assert.True(form.l_outbox.Enabled);
                Assert.DoesNotContain(page, form.m_tabControl.TabPages.Cast<TabPage>());
                form.Close();
            });
        }

        [Fact]
        public void Resend_CopiesTheSentMailWithItsAttachments()
        {
            TestEnv.Ui(() =>
            {
                Form1 form = Window();
                // Picks one of E001's sent mails that has at least one stored attachment in
                // r_send_file_body.
                string sent = (string)TestEnv.Scalar("SELECT MAIL_UNICODE FROM mes4.r_send_file_body s WHERE EXISTS (SELECT 1 FROM mes4.r_send_info i WHERE i.MAIL_UNICODE=s.MAIL_UNICODE AND i.SENDER_EMP_NO='E001')");
                TestEnv.Click(form, "l_outbox_LinkClicked");
                SentPage box = (SentPage)form.m_tabControl.SelectedTab;
                // Selecting the row and double-clicking opens a writing page titled "重送", filled
                // with the stored receiver names.
                foreach (ListViewItem item in box.SM.m_send_list.Items) item.Selected = (string)item.Tag == sent;
                TestEnv.Click(box.SM, "m_send_list_DoubleClick");
                NewPage page = (NewPage)form.m_tabControl.SelectedTab;
                Assert.Equal("重送", page.Text);
                Assert.Equal(TestEnv.Scalar("SELECT RECEIVER_EMP_NAME FROM mes4.r_send_info WHERE MAIL_UNICODE='" + sent + "'"), page.m_target.Text);
                using (var d = new DialogCloser())
                    TestEnv.Click(Mail(page), "m_send_Click");
                string id = Mail(page).eMailId;
                // Resending creates a mail with a new id. The test then checks that the stored
                // attachment bodies are copied into r_mail_file_body for that new mail.
                Assert.NotEqual(sent, id);
                Assert.Equal(TestEnv.Query("SELECT MAIL_FILE_BODY FROM mes4.r_send_file_body WHERE MAIL_UNICODE='" + sent + "' ORDER BY MAIL_FILE_NAME").Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToBase64String((byte[])r[0])),
                             TestEnv.Query("SELECT FILE_BODY FROM mes4.r_mail_file_body WHERE MAIL_UNICODE='" + id + "' ORDER BY FILE_NAME").Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToBase64String((byte[])r[0])));
                Assert.Equal("1", TestEnv.Scalar("SELECT MIN(FILE_FLAG) FROM mes4.r_mail_info WHERE MAIL_UNICODE='" + id + "'"));
                form.Close();
            });
        }
        [Fact]
        public void Notice_MailDatagramRefreshesInboxChatOpensInvitationOthersIgnored()
        {
            TestEnv.Ui(() =>
            {
                Form1 form = Window();
                int before = form.m_mail_list.Items.Count;
                // The datagram text is "mail", the id, "@#" and the sender, sent to the loopback
                // address on the port stored in the resources.
                TestEnv.Exec("INSERT INTO mes4.r_mail_info(MAIL_SENDER_EMP_NO,MAIL_RECEIVER_EMP_NO,MAIL_UNICODE,MAIL_SUBJECT,MAIL_CONTENT,FILE_FLAG,RECEIVER_TIME) VALUES('E002','E001','T0000000000000002','ping','x','0',SYSDATE)");
                using (var udp = new System.Net.Sockets.UdpClient())
                {
                    byte[] msg = System.Text.Encoding.Default.GetBytes("mailT0000000000000002@#E002");
                    udp.Send(msg, msg.Length, "127.0.0.1", int.Parse(vs.Properties.Resources.sNotificationPort));
                }
                var until = DateTime.Now.AddSeconds(5);
                // The inbox refresh arrives asynchronously, so the loop pumps messages every 50 ms
                // for up to 5 seconds until the new row shows.
                while (form.m_mail_list.Items.Count == before && DateTime.Now < until) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
                Assert.Equal(before + 1, form.m_mail_list.Items.Count);

                // A notice with any other prefix opens no formNotice. A "chat@ip#emp" notice opens
                // exactly one, with serverip taken from the text between @ and #, userID set to
                // the signed-in user E001, and the sender's number in its label.
                form.onNotice("hello@127.0.0.1#E002");
                Assert.Empty(Application.OpenForms.Cast<Form>().OfType<formNotice>());
                form.onNotice("chat@127.0.0.2#E002");
                formNotice notice = Application.OpenForms.Cast<Form>().OfType<formNotice>().Single();
                Assert.Equal("127.0.0.2", notice.serverip);
                Assert.Equal("E001", notice.userID);
                Assert.Contains("E002", notice.label1.Text);
                form.Close();
            });
        }
    }
}
