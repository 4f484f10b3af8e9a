/*
 * Tests the recipient picker and the group editor it opens, driving both through private handlers
 * and fields with TestEnv's reflection helpers imported by using static. Groups live in
 * DCIMail.ini as a "[.Name]" section with a comma-separated MailGroup line. The picker tests open
 * it modally from a mail page through m_pupo_Click while a DialogCloser step works it. They then
 * check the names written back to the page's target box and, once, the employee numbers stored on
 * send. EditGroups shows a picker, opens EditGroup from it under a DialogCloser step and collects
 * the message texts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using vs.com.dalbero.quabenex.telrerel.dci.mail;
using static DCIMail.Tests.TestEnv;

namespace DCIMail.Tests
{
    /// <summary>The recipient picker (selectuser) and the custom groups (EditGroup) it opens.</summary>
    public class SelectUserTests
    {
        static string Ini { get { return MailMemoryStone.ConfigPath + "DCIMail.ini"; } }

        static T F<T>(object o, string name) { return Field<T>(o, name); }

        /// <summary>
        /// Find with searchAllChildren matches node keys at any depth; [0] takes the first match
        /// and throws if there is none.
        /// </summary>
        static void Pick(TreeView tree, string key) { tree.SelectedNode = tree.Nodes.Find(key, true)[0]; }

        static string[] Items(ListBox list) { return list.Items.Cast<object>().Select(o => o.ToString()).ToArray(); }

        /// <summary>Shows a picker and clicks its 編輯群組, which opens EditGroup (stu = picker); runs the step on EditGroup.</summary>
        static selectuser EditGroups(Action<Form> step, List<string> texts)
        {
            var picker = new selectuser();
            picker.Show();
            // The step runs once on the modal EditGroup; message boxes it raises are answered OK
            // and their texts are kept.
            using (var modal = new DialogCloser(DialogResult.OK, step))
            {
                // This call blocks in the modal loop until the step or the answers close
                // EditGroup; only then are the texts copied.
                Click(picker, "btnEdit_Click");
                texts.AddRange(modal.Texts);
            }
            // The picker is returned still open so the test can read its group list before closing
            // it.
            return picker;
        }

        [Fact]
        public void Pick_ByPersonAndByGroup_NamesLandInReceiversAndAreSentTo()
        {
            Reset();
            File.WriteAllText(Ini, "[.Team]\r\nMailGroup=Bob,Carol\r\n");
            Ui(() =>
            {
                var form = new Form1();
                form.Show();
                var page = new NewPage(form.m_tabControl, null);
                form.m_tabControl.Controls.Add(page);
                // The target box starts with one receiver, who is expected to appear in the
                // picker's m_sel_list so the step can remove it.
                page.m_target.Text = "Dave";
                NewMail mail = F<NewMail>(page, "NM");
                string[] chosen = null;
                // The step removes the preset receiver, adds one person from the tree, switches to
                // the group tab and adds the group twice. The expected list holds each member
                // once, so the second add must not duplicate anyone.
                using (new DialogCloser(DialogResult.OK, p =>
                {
                    ListBox sel = ((selectuser)p).m_sel_list;
                    sel.SelectedItem = "Dave";
                    Click(p, "btnRemove_Click");
                    Pick(F<TreeView>(p, "treeView1"), "Erin");
                    Click(p, "btnAdd_Click");
                    F<TabControl>(p, "tabControl1").SelectedIndex = 1;
                    F<ListBox>(p, "lbGroup").SelectedItem = "Team";
                    Click(p, "btnAdd_Click");
                    Click(p, "btnAdd_Click");
                    chosen = Items(sel);
                    // OK closes the modal picker, and m_pupo_Click then writes the chosen names,
                    // comma-joined, into the target box.
                    F<Button>(p, "btnOK").PerformClick();
                }))
                    Click(mail, "m_pupo_Click");
                Assert.Equal(new[] { "Erin", "Bob", "Carol" }, chosen);
                Assert.Equal("Erin,Bob,Carol", page.m_target.Text);
                Click(mail, "m_send_Click");
                // Rows are found by the mail's eMailId; ORDER BY 1 sorts by employee number so the
                // check does not depend on insert order.
                var to = Query("SELECT MAIL_RECEIVER_EMP_NO FROM mes4.r_mail_info WHERE MAIL_UNICODE='" + mail.eMailId + "' ORDER BY 1");
                Assert.Equal(new[] { "E002", "E003", "E005" }, to.Rows.Cast<DataRow>().Select(r => r[0].ToString()));
                form.Close();
            });
        }

        [Fact]
        public void Pick_KeepsANameThatIsPartOfAnotherReceiver()
        {
            Reset();
            // This employee's name is a prefix of the receiver already in the box; the test
            // expects it to be added after that receiver, not taken as already present.
            Exec("INSERT INTO mes1.C_EMP (EMP_NO, EMP_NAME, DEPART_UNICODE) VALUES ('E007', 'Bo', 'D100')");
            Ui(() =>
            {
                var form = new Form1();
                form.Show();
                var page = new NewPage(form.m_tabControl, null);
                form.m_tabControl.Controls.Add(page);
                page.m_target.Text = "Bob";
                using (new DialogCloser(DialogResult.OK, p =>
                {
                    Pick(F<TreeView>(p, "treeView1"), "Bo");
                    Click(p, "btnAdd_Click");
                    F<Button>(p, "btnOK").PerformClick();
                }))
                    Click(F<NewMail>(page, "NM"), "m_pupo_Click");
                Assert.Equal("Bob,Bo", page.m_target.Text);
                form.Close();
            });
        }

        [Fact]
        public void EditGroup_New_WritesGroupAndPickerShowsIt()
        {
            Reset();
            Exec("INSERT INTO mes1.C_DEPART (DEPART_UNICODE, DEPART_NAME, PRE_DEPART_UNICODE, DEPART_LAYER, DEPART_SORT) VALUES ('D110', 'Sales East', 'D100', '2', 1)");
            var texts = new List<string>();
            Ui(() =>
            {
                selectuser picker = EditGroups(g =>
                {
                    F<TextBox>(g, "textBox1").Text = "Team";
                    // A department node is picked and pictureBox1 adds its members; pictureBox5
                    // saves, and the file is expected to hold the department's two members.
                    Pick(F<TreeView>(g, "treeView1"), "D100");
                    Click(g, "pictureBox1_Click");
                    Click(g, "pictureBox5_Click");
                }, texts);
                // The picker must list the new group once EditGroup has closed, so it reloads
                // groups after the editor returns.
                Assert.Equal(new[] { "Team" }, Items(F<ListBox>(picker, "lbGroup")));
                picker.Close();
            });
            Assert.Equal(new[] { "新增成功!" }, texts);
            Assert.Equal("[.Team]\r\nMailGroup=Alice,Bob", File.ReadAllText(Ini).Trim());
        }

        [Fact]
        public void EditGroup_Change_RewritesMembersAndPickerAddsTheNewOnes()
        {
            Reset();
            // Two groups: only the first is changed, and the second must come through the rewrite
            // unchanged.
            File.WriteAllText(Ini, "[.Team]\r\nMailGroup=Bob,Carol\r\n[.All]\r\nMailGroup=Bob,Carol,Dave\r\n");
            var texts = new List<string>();
            Ui(() =>
            {
                selectuser picker = EditGroups(g =>
                {
                    // Tab 1 is the change tab; the first group is chosen, pictureBox3 removes the
                    // selected member, pictureBox1 adds the picked person and pictureBox5 saves.
                    F<TabControl>(g, "tabControl1").SelectedIndex = 1;
                    F<ComboBox>(g, "GroupEdit").SelectedIndex = 0;
                    F<ListBox>(g, "grouplist").SelectedItem = "Carol";
                    Click(g, "pictureBox3_Click");
                    Pick(F<TreeView>(g, "treeView1"), "Alice");
                    Click(g, "pictureBox1_Click");
                    Click(g, "pictureBox5_Click");
                }, texts);
                F<TabControl>(picker, "tabControl1").SelectedIndex = 1;
                F<ListBox>(picker, "lbGroup").SelectedItem = "Team";
                Click(picker, "btnAdd_Click");
                // Adding the changed group in the picker yields its new members in stored order,
                // so the picker re-read the file.
                Assert.Equal(new[] { "Bob", "Alice" }, Items(picker.m_sel_list));
                picker.Close();
            });
            Assert.Equal(new[] { "修改成功!" }, texts);
            Assert.Equal("[.Team]\r\nMailGroup=Bob,Alice\r\n[.All]\r\nMailGroup=Bob,Carol,Dave", File.ReadAllText(Ini).Trim());
        }

        [Fact]
        public void EditGroup_Delete_AfterConfirmRemovesGroupFromIniAndPicker_EvenTheLastOne()
        {
            Reset();
            File.WriteAllText(Ini, "[.Team]\r\nMailGroup=Bob,Carol\r\n[.Pair]\r\nMailGroup=Alice,Dave\r\n");
            var texts = new List<string>();
            // The same step is reused: tab 2 is the delete tab, the first group is chosen and
            // saved; DialogCloser answers the confirmation with OK and records it with the success
            // message.
            Action<Form> deleteFirst = g =>
            {
                F<TabControl>(g, "tabControl1").SelectedIndex = 2;
                F<ComboBox>(g, "GroupDelete").SelectedIndex = 0;
                Click(g, "pictureBox5_Click");
            };
            Ui(() =>
            {
                selectuser picker = EditGroups(deleteFirst, texts);
                Assert.Equal(new[] { "Pair" }, Items(F<ListBox>(picker, "lbGroup")));
                Assert.Equal("[.Pair]\r\nMailGroup=Alice,Dave", File.ReadAllText(Ini).Trim());
                picker.Close();
                // The second run deletes the one group left, leaving the picker's list empty.
                picker = EditGroups(deleteFirst, texts);
                Assert.Empty(F<ListBox>(picker, "lbGroup").Items);
                picker.Close();
                int left = -1; // EditGroup opens again once the last group is gone
                // A third opening records how many groups the delete box offers and closes the
                // editor; the editor still opens with no groups left and offers none.
                EditGroups(g => { left = F<ComboBox>(g, "GroupDelete").Items.Count; g.Close(); }, texts).Close();
                Assert.Equal(0, left);
            });
            Assert.Equal(new[] { "您確定要刪除嗎？", "刪除成功!", "您確定要刪除嗎？", "刪除成功!" }, texts);
            Assert.Equal("", File.ReadAllText(Ini).Trim());
        }

        [Fact]
        public void EditGroup_Refusals_NoMembersNameUsedNothingChosen()
        {
            Reset();
            // The file is compared exactly, not trimmed, so any rewrite at all fails the test.
            string before = "[.Team]\r\nMailGroup=Bob,Carol\r\n";
            File.WriteAllText(Ini, before);
            var texts = new List<string>();
            Ui(() =>
            {
                EditGroups(g =>
                {
                    var tabs = F<TabControl>(g, "tabControl1");
                    F<TextBox>(g, "textBox1").Text = "Team";
                    // Saving a name with no members gives the first message; after a member is
                    // added, the existing name gives the second.
                    Click(g, "pictureBox5_Click");
                    Pick(F<TreeView>(g, "treeView1"), "Alice");
                    Click(g, "pictureBox1_Click");
                    Click(g, "pictureBox5_Click");
                    tabs.SelectedIndex = 1;
                    // On the change tab, saving with no group chosen gives the third message;
                    // after a group is chosen, pictureBox4 and then save give the fourth, about
                    // missing members.
                    Click(g, "pictureBox5_Click");
                    F<ComboBox>(g, "GroupEdit").SelectedIndex = 0;
                    Click(g, "pictureBox4_Click");
                    Click(g, "pictureBox5_Click");
                    tabs.SelectedIndex = 2;
                    // On the delete tab, saving with nothing chosen gives the fifth message.
                    Click(g, "pictureBox5_Click");
                    g.Close();
                }, texts).Close();
            });
            Assert.Equal(new[] { "請添加群組名稱和成員!", "該群組名已存在!", "請選擇要修改的群組!", "請添加小組成員!", "請選擇要刪除的群組!" }, texts);
            Assert.Equal(before, File.ReadAllText(Ini));
        }
    }
}
