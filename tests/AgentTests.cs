/*
 * Exercises the proxy-setting windows, the MultiSelect picker and user registration by driving
 * real forms inside TestEnv.Ui. Windows are opened through Form1's link handlers, private controls
 * are reached with TestEnv.Field and handlers are called with TestEnv.Click, both by member name,
 * so renaming a control or handler in a form breaks these tests only at run time. A DialogCloser
 * covers the dialogs raised in its using block: its Texts are compared in order with the expected
 * messages, and an optional callback gets each opened form. Database tests start with
 * TestEnv.Reset and check tables through TestEnv.Scalar.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using vs.com.dalbero.evdalor.telrerel.dci.ped.impl;
using vs.com.dalbero.quabenex.telrerel.dci.mail;
using Xunit;

namespace DCIMail.Tests
{
    // Proxy settings (AgentMain, AgentSetUp, MultiSelect) and registration (adduser).
    public class AgentTests
    {
        [Fact]
        public void ProxyListShowsAllFourBelongTypes()
        {
            TestEnv.Ui(() =>
            {
                TestEnv.Reset();
                AgentMain am = OpenAgentMain();
                // Subitems 2, 8, 6, 10 and 12 are read as unit, role, proxy, level and validity,
                // per the expected strings, so a column added to agent_list shifts these indexes.
                var rows = TestEnv.Field<ListView>(am, "agent_list").Items.Cast<ListViewItem>()
                    .Select(i => string.Join("/", i.Text, i.SubItems[2].Text, i.SubItems[8].Text, i.SubItems[6].Text, i.SubItems[10].Text, i.SubItems[12].Text));
                // The order counts: the four belong types must appear in this order, and Erin's
                // invalid proxy is still listed.
                Assert.Equal(new[] {
                    "部門/Sales/Manager/Bob/第一代理人/有效", "業務/Purchasing/Approver/Carol/第二代理人/有效",
                    "專案/Alpha/Manager/Erin/第三代理人/無效", "專案區/Alpha North/Reviewer/Dave/第四代理人/有效" }, rows);
                am.Close();
            });
        }

        [Fact]
        public void AddProxyThroughSetUpAndMultiSelect()
        {
            TestEnv.Ui(() =>
            {
                TestEnv.Reset();
                AgentMain am = OpenAgentMain();
                ListView list = TestEnv.Field<ListView>(am, "agent_list");
                int before = list.Items.Count;
                TestEnv.Field<Button>(am, "btnNew").PerformClick();
                AgentSetUp setup = TestEnv.Field<AgentSetUp>(am, "agentsetup");
                using (var d = new DialogCloser())
                {
                    // Saving with nothing chosen must show one message and leave the dialog open,
                    // since setup is used again below.
                    TestEnv.Click(setup, "btnSave_Click");
                    Assert.Equal(new[] { "請選擇所屬單位、行政角色和代理人" }, d.Texts);
                }
                TestEnv.Field<ComboBox>(setup, "cboBelongType").SelectedIndex = 1;
                // Each of the three buttons below opens a MultiSelect, and the callback dequeues
                // one name per dialog, so the queue order must follow the click order.
                var picks = new Queue<string>(new[] { "Shipping", "Reviewer", "Bob" });
                using (new DialogCloser(DialogResult.OK, f => Pick((MultiSelect)f, picks.Dequeue())))
                {
                    TestEnv.Click(setup, "btnBelong_Click");
                    TestEnv.Click(setup, "btnRole_Click");
                    TestEnv.Click(setup, "btnProxyEmp_Click");
                }
                // The asserted row expects the picks stored as B02, R03 and E002 under emp_no
                // E001, level index 2 as proxy_level 2, and valid flag 1.
                TestEnv.Field<ComboBox>(setup, "cboLevel").SelectedIndex = 2;
                TestEnv.Click(setup, "btnSave_Click");
                Assert.True(setup.IsDisposed);
                Assert.Equal(before + 1, list.Items.Count);
                Assert.Equal(1, Convert.ToInt32(TestEnv.Scalar("select count(*) from mes1.c_eit_role_proxy where (emp_no,belong_type_unicode,eit_role_unicode,proxy_emp_no,proxy_level,proxy_valid_flag)=('E001','B02','R03','E002',2,1)")));
                am.Close();
            });
        }

        [Fact]
        public void MultiSelectStaysOpenAfterARefusedOkAndTakesADoubleClickedRow()
        {
            TestEnv.Ui(() =>
            {
                TestEnv.Reset();
                AgentMain am = OpenAgentMain();
                TestEnv.Field<Button>(am, "btnNew").PerformClick();
                AgentSetUp setup = TestEnv.Field<AgentSetUp>(am, "agentsetup");
                var seen = new List<string>();
                using (var d = new DialogCloser(DialogResult.OK, f =>
                {
                    f.FormClosed += delegate { seen.Add("closed " + f.DialogResult); };
                    ListView lv = TestEnv.Field<ListView>(f, "listView1");
                    // Three attempts in one dialog: OK with nothing checked, a double-click with
                    // two rows checked, then a double-click with only row 1 checked; the first two
                    // must leave DialogResult at None.
                    TestEnv.Field<Button>(f, "btnOK").PerformClick();
                    seen.Add(f.DialogResult.ToString());
                    lv.Items[0].Checked = lv.Items[1].Checked = true;
                    TestEnv.Click(f, "List_Item_DoubleClick");
                    seen.Add(f.DialogResult.ToString());
                    lv.Items[0].Checked = false;
                    TestEnv.Click(f, "List_Item_DoubleClick");
                }))
                {
                    TestEnv.Click(setup, "btnProxyEmp_Click");
                    Assert.Equal(new[] { "請選擇一條數據", "只能選擇一條數據" }, d.Texts);
                }
                // FormClosed records the close, so the dialog must close once, with OK, only after
                // the third attempt, and row 1 must hold E002.
                Assert.Equal(new[] { "None", "None", "closed OK" }, seen);
                Assert.Equal("E002", TestEnv.Field<Lib_Shared_DCI.CodeTextBox>(setup, "txtProxyEmp").Code);
                am.Close();
            });
        }

        [Fact]
        public void DeleteCheckedProxies()
        {
            TestEnv.Ui(() =>
            {
                TestEnv.Reset();
                AgentMain am = OpenAgentMain();
                ListView list = TestEnv.Field<ListView>(am, "agent_list");
                int before = list.Items.Count;
                using (var d = new DialogCloser())
                {
                    TestEnv.Field<Button>(am, "btnDelete").PerformClick();
                    Assert.Equal(new[] { "請選擇一條數據" }, d.Texts);
                }
                // The table count equals before - 1 only if the list showed every E001 row, so the
                // list and the table must agree.
                list.Items[0].Checked = true;
                TestEnv.Field<Button>(am, "btnDelete").PerformClick();
                Assert.Equal(before - 1, list.Items.Count);
                Assert.Equal(before - 1, Convert.ToInt32(TestEnv.Scalar("select count(*) from mes1.c_eit_role_proxy where emp_no='E001'")));
                am.Close();
            });
        }

        [Fact]
        public void RefreshShowsNewRows()
        {
            TestEnv.Ui(() =>
            {
                TestEnv.Reset();
                AgentMain am = OpenAgentMain();
                ListView list = TestEnv.Field<ListView>(am, "agent_list");
                int before = list.Items.Count;
                // The values follow the column order of the tuple asserted in
                // AddProxyThroughSetUpAndMultiSelect; flag 0 makes this an invalid proxy, which
                // Refresh must still list.
                TestEnv.Exec("insert into mes1.c_eit_role_proxy values ('E001', 'D300', 'R02', 'E006', 1, 0)");
                TestEnv.Field<Button>(am, "btnRefresh").PerformClick();
                Assert.Equal(before + 1, list.Items.Count);
                am.Close();
            });
        }

        [Fact]
        public void RegisteredUserOpensInboxAndSends()
        {
            TestEnv.Ui(() =>
            {
                TestEnv.Reset();
                // The callback fills the adduser dialog with matching passwords and clicks 新增.
                using (new DialogCloser(DialogResult.OK, f => Fill((adduser)f, "王新人", "E900", "pw", "pw")))
                    TestEnv.Click(new Form1(), "l_adduser_LinkClicked");
                Assert.Equal("王新人", TestEnv.Scalar("select emp_name from mes1.c_emp where emp_no='E900'"));
                Assert.Equal(1, Convert.ToInt32(TestEnv.Scalar("select count(*) from mes1.c_emp_detail where emp_no='E900'")));
                // emp_pwd must be Base64 of a 16-byte salt followed by the 20-byte
                // Rfc2898DeriveBytes key (10000 iterations), 36 bytes in all; the key is derived
                // again from "pw" and that salt.
                byte[] stored = Convert.FromBase64String((string)TestEnv.Scalar("select emp_pwd from mes1.c_emp where emp_no='E900'"));
                Assert.Equal(stored.Skip(16), new System.Security.Cryptography.Rfc2898DeriveBytes("pw", stored.Take(16).ToArray(), 10000).GetBytes(20));

                // With E900 as EmpNo, the new user's Form1 must show an empty inbox.
                Form1.init(new DCIConfiguration(new Dictionary<string, string> { { "ConnectionString", TestEnv.ConnStr },
                    { "EmpNo", "E900" }, { "ConfigPath", TestEnv.Config.getProperty("ConfigPath") } }), (level, msg) => { });
                Form1 main = new Form1();
                main.Show();
                Assert.Empty(main.m_mail_list.Items);
                TestEnv.Click(main, "l_newmail_LinkClicked");
                NewPage page = (NewPage)main.m_tabControl.SelectedTab;
                // "Alice" must resolve to E001, the receiver the final count looks for; any
                // message the send raises is taken by the DialogCloser.
                page.m_target.Text = "Alice";
                page.m_subject.Text = "hello";
                using (var d = new DialogCloser())
                    TestEnv.Click(TestEnv.Field<NewMail>(page, "NM"), "m_send_Click");
                Assert.Equal(1, Convert.ToInt32(TestEnv.Scalar("select count(*) from mes4.r_mail_info where mail_sender_emp_no='E900' and mail_receiver_emp_no='E001'")));
                main.Close();
            });
        }

        [Fact]
        public void MultiSelectSingleTakesOneMultiJoinsAll()
        {
            TestEnv.Ui(() =>
            {
                // The table is built by hand, so this test needs no Reset.
                var dt = new DataTable();
                dt.Columns.Add("代碼");
                dt.Columns.Add("名稱");
                dt.Rows.Add("A1", "甲");
                dt.Rows.Add("B2", "乙");
                using (var d = new DialogCloser())
                {
                    // SINGLE with two rows checked and MULTI with none checked are both refused
                    // and return "", with these two messages in this order.
                    Assert.Equal("", Choose(dt, "SINGLE", 0, 1));
                    Assert.Equal("", Choose(dt, "MULTI"));
                    Assert.Equal(new[] { "只能選擇一條數據", "請選擇一條數據" }, d.Texts);
                }
                // MULTI joins the codes, then '#', then the names: rows A1/甲 and B2/乙 give
                // "A1,B2#甲,乙".
                Assert.Equal("A1,B2#甲,乙", Choose(dt, "MULTI", 0, 1));
            });
        }

        [Fact]
        public void AddUserRefusals()
        {
            TestEnv.Ui(() =>
            {
                TestEnv.Reset();
                var dlg = new adduser();
                using (var d = new DialogCloser())
                {
                    // The third attempt differs from the registration accepted in
                    // RegisteredUserOpensInboxAndSends only by the number E001, so an existing
                    // number alone is refused.
                    Fill(dlg, "王新人", "E900", "pw", "");
                    Fill(dlg, "王新人", "E900", "pw", "px");
                    Fill(dlg, "王新人", "E001", "pw", "pw");
                    Assert.Equal(new[] { "你必須要輸入全部要求的信息﹗", "你輸入的密碼必須要一致﹗", "你注冊的用戶已經存在﹐請選擇其他的名字﹗" }, d.Texts);
                }
                Assert.Equal(0, dlg.flag);
                Assert.Equal(0, Convert.ToInt32(TestEnv.Scalar("select count(*) from mes1.c_emp where emp_name='王新人'")));
            });
        }

        // Clicks Form1's 代理人設置 link; returns the window it opened.
        static AgentMain OpenAgentMain()
        {
            TestEnv.Click(new Form1(), "l_agent_LinkClicked");
            // Last takes the newest AgentMain if earlier windows are still open.
            return Application.OpenForms.Cast<Form>().OfType<AgentMain>().Last();
        }

        // Fills adduser's fields and clicks 新增.
        static void Fill(adduser dlg, string name, string no, string pwd, string rpwd)
        {
            TestEnv.Field<TextBox>(dlg, "m_txt_user").Text = name;
            TestEnv.Field<TextBox>(dlg, "m_txt_id").Text = no;
            TestEnv.Field<TextBox>(dlg, "m_txt_pwd").Text = pwd;
            TestEnv.Field<TextBox>(dlg, "m_txt_rpwd").Text = rpwd;
            TestEnv.Click(dlg, "m_btn_new_Click");
        }

        // Checks the row named `name` in an open MultiSelect and clicks OK.
        static void Pick(MultiSelect ms, string name)
        {
            foreach (ListViewItem i in TestEnv.Field<ListView>(ms, "listView1").Items)
                i.Checked = i.SubItems[2].Text == name;
            TestEnv.Field<Button>(ms, "btnOK").PerformClick();
        }

        static string Choose(DataTable dt, string mode, params int[] rows)
        {
            var ms = new MultiSelect(dt, mode, "選擇");
            ms.Show();
            foreach (int r in rows) TestEnv.Field<ListView>(ms, "listView1").Items[r].Checked = true;
            // The OK handler is called directly on a modeless form, and strRetureValue is read
            // after Close.
            TestEnv.Click(ms, "btnOK_Click");
            ms.Close();
            return ms.strRetureValue;
        }
    }
}
