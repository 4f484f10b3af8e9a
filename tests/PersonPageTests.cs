/*
 * Drives the personal page of the main window. Run resets the environment, writes the four ini
 * files the page shows and opens Form1. It then fires the lklbperson link handler and passes the
 * PersonPanel of the newly selected tab to the test body, closing the window in the end. Edit
 * clicks a new or edit handler, fills the textBox1..n of the last Personedit opened and clicks
 * save. Delete clicks a delete handler while a DialogCloser confirms with OK. The tests compare
 * ListView rows, flattened by Rows into pipe-joined texts, and the exact ini text after each
 * change.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using vs.com.dalbero.quabenex.telrerel.dci.mail;

namespace DCIMail.Tests
{
    /// <summary>The personal page (Form1's lklbperson → Person → PersonPanel, Personedit, INIReader) and its ini files.</summary>
    public class PersonPageTests
    {
        /// <summary>
        /// Default Telephone.ini content; the refusal test checks that the file still equals this
        /// string exactly afterwards.
        /// </summary>
        const string Contacts = "[陳大文★02-1234★台北市]\r\n[李四★03-5555★新竹市]\r\n[王五★04-7777★台中市]";
        const string Links = "[DCI★dci.example/home★E001]\r\n[範例★http://example.com★guest]";
        /// <summary>
        /// The to-do entries are not in date order, so the sort test can tell the sorted order
        /// apart from the file order.
        /// </summary>
        const string ToDos = "[2024/01/05★交報告]\r\n[2024/01/02★開會]\r\n[2024/01/09★Call Bob]";
        /// <summary>
        /// Three short entries for the Format tests, where the whole file text is compared after
        /// each change.
        /// </summary>
        const string Three = "[甲★1★x]\r\n[乙★2★y]\r\n[丙★3★z]";
        /// <summary>
        /// Set by Run and read by the test bodies; xUnit runs the tests of one class one after
        /// another, so each Run overwrites it before its body reads it.
        /// </summary>
        static Form1 form;

        static string Cfg(string name) { return MailMemoryStone.ConfigPath + name; }

        /// <summary>Opens the main window, clicks 個人頁面 and runs the body with the page, then closes the window.</summary>
        static void Run(Action<PersonPanel> body, string tel = Contacts)
        {
            TestEnv.Ui(() =>
            {
                TestEnv.Reset();
                // Written before the window opens, because the page loads their contents when the
                // link handler builds it.
                File.WriteAllText(Cfg("Telephone.ini"), tel);
                File.WriteAllText(Cfg("Web.ini"), Links);
                File.WriteAllText(Cfg("ToDoList.ini"), ToDos);
                File.WriteAllText(Cfg("Txt.ini"), "記事\r\nnotes");
                form = new Form1();
                MailMemoryStone.form1 = form;
                form.Show();
                Application.DoEvents();
                // Click passes EventArgs.Empty only when a handler's second parameter is exactly
                // EventArgs; for a more specific args type it passes null.
                TestEnv.Click(form, "lklbperson_LinkClicked");
                Application.DoEvents();
                // PP is read from the selected tab, so the link handler must select the page it
                // adds; the finally closes the window even when an assertion fails.
                try { body(TestEnv.Field<PersonPanel>(form.m_tabControl.SelectedTab, "PP")); }
                finally { form.Close(); }
            });
        }

        static ListView List(PersonPanel pp, string name) { return TestEnv.Field<ListView>(pp, name); }

        static string[] Rows(ListView lv)
        {
            // Each row becomes the texts of all its subitems joined with "|", the first being the
            // item text, e.g. name|phone|city for a contact.
            return lv.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
        }

        /// <summary>Clicks a new/edit button of the page, fills the Personedit it opens and clicks 保存.</summary>
        static Personedit Edit(PersonPanel pp, string handler, params string[] values)
        {
            TestEnv.Click(pp, handler);
            // Last() takes the newest Personedit, in case an earlier one is still open after a
            // refused save.
            Personedit fi = Application.OpenForms.OfType<Personedit>().Last();
            // Values fill textBox1, textBox2 and so on in order; boxes beyond the given values
            // keep their text.
            for (int i = 0; i < values.Length; i++) TestEnv.Field<TextBox>(fi, "textBox" + (i + 1)).Text = values[i];
            // The editor is returned so callers can check whether save closed it (IsDisposed) or
            // refused and left it open.
            TestEnv.Click(fi, "btsave_Click");
            return fi;
        }

        static void Delete(PersonPanel pp, string handler)
        {
            // The delete confirmation is answered OK so the delete goes through.
            using (new DialogCloser(DialogResult.OK)) TestEnv.Click(pp, handler);
        }

        [Fact]
        public void Open_LoadsContactsLinksToDosAndNotes()
        {
            Run(pp =>
            {
                Assert.Equal("個人頁面", form.m_tabControl.SelectedTab.Text);
                // The link is disabled while the page is open; the Exit test checks it is enabled
                // again.
                Assert.False(form.lklbperson.Enabled);
                Assert.Equal(new[] { "陳大文|02-1234|台北市", "李四|03-5555|新竹市", "王五|04-7777|台中市" }, Rows(List(pp, "listViewcontect")));
                Assert.Equal(new[] { "DCI|dci.example/home|E001", "範例|http://example.com|guest" }, Rows(List(pp, "listViewweb")));
                Assert.Equal(3, List(pp, "listViewtodolist").Items.Count);
                Assert.Equal("記事\r\nnotes", pp.textBox1.Text);
            });
        }

        [Fact]
        public void Contacts_AddEditAndDeleteOneAmongSeveral()
        {
            Run(pp =>
            {
                ListView lv = List(pp, "listViewcontect");
                // A successful save disposes the editor.
                Assert.True(Edit(pp, "btcnew_Click", "趙六", "05-8888", "高雄市").IsDisposed);
                // Checked, not Selected, marks the row that edit and delete work on.
                lv.Items[1].Checked = true;
                Edit(pp, "btcedit_Click", "李四", "03-6666", "新竹市");
                Assert.Equal("李四|03-6666|新竹市", Rows(lv)[1]);
                lv.Items[1].Checked = true;
                Delete(pp, "btcdelete_Click");
                // Deleting the middle row closes the gap, and the added contact stays last, so new
                // entries are appended.
                Assert.Equal(new[] { "陳大文|02-1234|台北市", "王五|04-7777|台中市", "趙六|05-8888|高雄市" }, Rows(lv));
            });
        }

        [Fact]
        public void Links_AddEditAndDeleteAll()
        {
            Run(pp =>
            {
                ListView lv = List(pp, "listViewweb");
                Edit(pp, "btwebnew_Click", "Mono", "www.mono-project.com", "me");
                lv.Items[2].Checked = true;
                Edit(pp, "btwebupdate_Click", "Mono", "www.mono-project.com", "guest");
                Assert.Equal("Mono|www.mono-project.com|guest", Rows(lv)[2]);
                // Two rows that are not next to each other are checked and deleted in one go.
                lv.Items[0].Checked = lv.Items[2].Checked = true;
                Delete(pp, "btwebdelete_Click");
                Assert.Equal(new[] { "範例|http://example.com|guest" }, Rows(lv));
                // Deleting with every row checked must leave an empty list.
                foreach (ListViewItem li in lv.Items) li.Checked = true;
                Delete(pp, "btwebdelete_Click");
                Assert.Empty(lv.Items);
            });
        }

        [Fact]
        public void ToDos_AddEditAndDelete()
        {
            Run(pp =>
            {
                ListView lv = List(pp, "listViewtodolist");
                Edit(pp, "bttnew_Click", "2024/01/07", "午餐");
                // Row 3 is the entry just added; editing its date keeps it in the same position.
                lv.Items[3].Checked = true;
                Edit(pp, "bttupdate_Click", "2024/01/08", "午餐");
                lv.Items[0].Checked = true;
                Delete(pp, "bttdelete_Click");
                Assert.Equal(new[] { "2024/01/02|開會", "2024/01/09|Call Bob", "2024/01/08|午餐" }, Rows(lv));
                lv.Items[0].Checked = lv.Items[2].Checked = true;
                Delete(pp, "bttdelete_Click");
                Assert.Equal(new[] { "2024/01/09|Call Bob" }, Rows(lv));
            });
        }

        [Fact]
        public void Refusals_NothingCheckedTwoCheckedAndEmptyField()
        {
            Run(pp =>
            {
                ListView lv = List(pp, "listViewcontect");
                // One DialogCloser covers all three refusals, so Texts collects their messages in
                // the order they appear.
                using (var d = new DialogCloser(DialogResult.OK))
                {
                    // With nothing checked, edit refuses with the first message; with two checked,
                    // it refuses with the second, and neither opens an editor.
                    TestEnv.Click(pp, "btcedit_Click");
                    lv.Items[0].Checked = lv.Items[2].Checked = true;
                    TestEnv.Click(pp, "btcedit_Click");
                    Assert.Empty(Application.OpenForms.OfType<Personedit>());
                    // A phone made of one space counts as empty: save is refused, the editor stays
                    // open, and it must be closed by hand.
                    Personedit fi = Edit(pp, "btcnew_Click", "趙六", " ", "高雄市");
                    Assert.False(fi.IsDisposed);
                    Assert.Equal(new[] { "請選中一項", "本功能不支持多選", "電話不能為空！" }, d.Texts);
                    fi.Close();
                }
                // No refusal may have touched the file.
                Assert.Equal(Contacts, File.ReadAllText(Cfg("Telephone.ini")));
            });
        }

        [Fact]
        public void Notes_EditAndSave()
        {
            Run(pp =>
            {
                pp.textBox1.Text = "明天 9:00 開會\r\nbring slides";
                using (var d = new DialogCloser(DialogResult.OK))
                {
                    TestEnv.Click(pp, "bttxtsave_Click");
                    Assert.Equal(new[] { "保存成功！" }, d.Texts);
                }
                // Trim makes the check ignore any line break or spaces that the save adds around
                // the text.
                Assert.Equal("明天 9:00 開會\r\nbring slides", File.ReadAllText(Cfg("Txt.ini")).Trim());
            });
        }

        [Fact]
        public void Link_DoubleClickOpensTheAddressWithHttp()
        {
            // Mono 6.8 never hands a URL to xdg-open (mono/mono#19836): Process.Start(url) only runs
            // a program found under the URL's own name on PATH, so the stand-in browser is put there.
            string bin = Path.Combine(Path.GetTempPath(), "dcimail-browser-" + Guid.NewGuid().ToString("N"));
            // Nesting the script as http: / dci.example / home under bin gives it the path that
            // bin plus the URL resolves to, since POSIX path lookup treats the double slash as one
            // separator.
            string browser = Path.Combine(bin, "http:", "dci.example", "home");
            string seen = Path.Combine(bin, "seen");
            Directory.CreateDirectory(Path.GetDirectoryName(browser));
            // The script writes $0, the path it was started under, to the seen file.
            File.WriteAllText(browser, "#!/bin/sh\necho \"$0\" > '" + seen + "'\n");
            // The script must be executable before the page runs it; WaitForExit makes sure chmod
            // has finished.
            Process.Start("chmod", "+x \"" + browser + "\"").WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // bin goes first in PATH so the script is found before anything else; the finally puts
            // the old PATH back.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                Run(pp =>
                {
                    List(pp, "listViewweb").Items[0].Selected = true;
                    TestEnv.Click(pp, "listViewweb_DoubleClick");
                });
            }
            finally { Environment.SetEnvironmentVariable("PATH", path); }
            // The script runs in its own process, so this waits for the seen file, polling up to
            // 100 times at 100 ms (10 seconds).
            for (int i = 0; i < 100 && !File.Exists(seen); i++) Thread.Sleep(100);
            // EndsWith because $0 holds the whole path the script was found under, which ends with
            // the URL.
            Assert.EndsWith("http://dci.example/home", File.ReadAllText(seen).Trim());
        }

        [Fact]
        public void Enlarge_EachPanelAndRestore()
        {
            Run(pp =>
            {
                // Each row pairs a picture box with the panel its click should hide: the first and
                // third hide the right panel, the second and fourth the left.
                string[,] hides = { { "pictureBox1", "panelright" }, { "pictureBox2", "panelleft" }, { "pictureBox3", "panelright" }, { "pictureBox4", "panelleft" } };
                for (int i = 0; i < 4; i++)
                {
                    Panel other = TestEnv.Field<Panel>(pp, hides[i, 1]);
                    TestEnv.Click(pp, hides[i, 0] + "_Click");
                    Assert.False(other.Visible, hides[i, 0]);
                    // A second click on the same box must show the other panel again.
                    TestEnv.Click(pp, hides[i, 0] + "_Click");
                    Assert.True(other.Visible, hides[i, 0]);
                }
            });
        }

        [Fact]
        public void ToDos_SortByColumnClickAndBack()
        {
            Run(pp =>
            {
                ListView lv = List(pp, "listViewtodolist");
                // OnColumnClick is protected; invoking it raises ColumnClick as a header click
                // would, so the page's own sort handler runs.
                MethodInfo columnClick = typeof(ListView).GetMethod("OnColumnClick", BindingFlags.Instance | BindingFlags.NonPublic);
                columnClick.Invoke(lv, new object[] { new ColumnClickEventArgs(0) });
                // The first click on the date column sorts newest first.
                Assert.Equal(new[] { "2024/01/09", "2024/01/05", "2024/01/02" }, lv.Items.Cast<ListViewItem>().Select(i => i.Text));
                columnClick.Invoke(lv, new object[] { new ColumnClickEventArgs(0) });
                // The second click returns the list to the file's order rather than sorting oldest
                // first.
                Assert.Equal(new[] { "2024/01/05", "2024/01/02", "2024/01/09" }, lv.Items.Cast<ListViewItem>().Select(i => i.Text));
            });
        }

        [Fact]
        public void Refresh_ReloadsTheFiles()
        {
            Run(pp =>
            {
                // The file changes after the page has loaded, so the third link appears only if
                // refresh reads the file again.
                File.WriteAllText(Cfg("Web.ini"), Links + "\r\n[新站★new.example★me]");
                TestEnv.Click(pp, "btnRefresh_Click");
                Assert.Equal("新站|new.example|me", Rows(List(pp, "listViewweb"))[2]);
            });
        }

        [Fact]
        public void Exit_ClosesThePageAndEnablesTheLink()
        {
            Run(pp =>
            {
                TabPage page = form.m_tabControl.SelectedTab;
                TestEnv.Field<Button>(pp, "xpButton1").Select();   // the click on 退出 puts the focus in the page
                TestEnv.Click(pp, "xpButton1_Click");
                // Exit must remove its tab and enable the link again.
                Assert.DoesNotContain(page, form.m_tabControl.TabPages.Cast<TabPage>());
                Assert.True(form.lklbperson.Enabled);
            });
        }

        // The file format: entries "[a★b★c]" joined by "\r\n", no trailing line break.

        [Fact]
        public void Format_AppendJoinsWithCrLfAndNoTrailingBreak()
        {
            Run(pp =>
            {
                // Run starts with an empty Telephone.ini here, so the first entry is written with
                // no line break before or after it.
                Edit(pp, "btcnew_Click", "甲", "1", "x");
                Assert.Equal("[甲★1★x]", File.ReadAllText(Cfg("Telephone.ini")));
                Edit(pp, "btcnew_Click", "乙", "2", "y");
                Assert.Equal("[甲★1★x]\r\n[乙★2★y]", File.ReadAllText(Cfg("Telephone.ini")));
            }, "");
        }

        [Fact]
        public void Format_ReplaceChangesOnlyTheCheckedEntry()
        {
            Run(pp =>
            {
                List(pp, "listViewcontect").Items[1].Checked = true;
                // Only the middle line may change; its neighbours and the CRLFs between them stay
                // as they were.
                Edit(pp, "btcedit_Click", "乙", "22", "yy");
                Assert.Equal("[甲★1★x]\r\n[乙★22★yy]\r\n[丙★3★z]", File.ReadAllText(Cfg("Telephone.ini")));
            }, Three);
        }

        /// <summary>
        /// Each case checks the given rows and deletes them. Removing the first entry also drops
        /// the CRLF after it, removing the last drops the one before it, and removing all leaves an
        /// empty file.
        /// </summary>
        [Theory]
        [InlineData(new[] { 0 }, "[乙★2★y]\r\n[丙★3★z]")]
        [InlineData(new[] { 1 }, "[甲★1★x]\r\n[丙★3★z]")]
        [InlineData(new[] { 2 }, "[甲★1★x]\r\n[乙★2★y]")]
        [InlineData(new[] { 0, 2 }, "[乙★2★y]")]
        [InlineData(new[] { 0, 1, 2 }, "")]
        public void Format_DeleteRemovesTheEntryAndOneLineBreak(int[] rows, string expected)
        {
            Run(pp =>
            {
                foreach (int r in rows) List(pp, "listViewcontect").Items[r].Checked = true;
                Delete(pp, "btcdelete_Click");
                Assert.Equal(expected, File.ReadAllText(Cfg("Telephone.ini")));
            }, Three);
        }
    }
}
