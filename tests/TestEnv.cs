/*
 * Shared setup and reflection helpers for the test classes. Reset reloads the MySQL sample data
 * from db/sample.sql, copies src/config into a new temp folder, clears Log and calls Form1.init
 * with a DCIConfiguration built from the connection string, employee number and that folder. Exec,
 * Query and Scalar open a new connection for each call. Ui runs a body on its own STA thread and
 * rethrows its failure; Click and Field reach members by name. DialogCloser polls the thread's
 * open forms on a WinForms timer and answers modal windows, or runs a step on them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using MySqlConnector;
using vs.com.dalbero.evdalor.telrerel.dci.ped.impl;
using vs.com.dalbero.quabenex.telrerel.dci.mail;

namespace DCIMail.Tests
{
    /// <summary>Puts the sample database and a fresh config folder in place and sets the program up as DDS_Main does.</summary>
    public static class TestEnv
    {
        /// <summary>
        /// CallerFilePath supplies this file's compile-time path, and two GetDirectoryName calls go
        /// up past tests/, e.g. /src/repo/tests/TestEnv.cs gives /src/repo.
        /// </summary>
        public static readonly string Root = findRoot();
        /// <summary>
        /// The DCIMAIL_DB_PORT environment variable overrides the default port 3307.
        /// </summary>
        public static string Port { get { return Environment.GetEnvironmentVariable("DCIMAIL_DB_PORT") ?? "3307"; } }
        public static string ConnStr { get { return "Server=127.0.0.1;Port=" + Port + ";User ID=dcimail;Password=dcimail;Database=mes1;CharacterSet=utf8mb4"; } }
        /// <summary>
        /// Filled by the logging callback given to Form1.init; cleared on each Reset.
        /// </summary>
        public static readonly List<string> Log = new List<string>();
        public static DCIConfiguration Config;

        static string findRoot([CallerFilePath] string self = "")
        {
            return Path.GetDirectoryName(Path.GetDirectoryName(self));
        }

        /// <summary>Resets the data to db/sample.sql, copies src/config to a new folder, and runs Form1.init for E001.</summary>
        public static void Reset(string empNo = "E001")
        {
            // The whole script is sent as one command text, so all its statements run in one
            // ExecuteNonQuery.
            Exec(File.ReadAllText(Path.Combine(Root, "db", "sample.sql")));
            // A GUID-named folder gives each reset fresh copies of the config files.
            string config = Path.Combine(Path.GetTempPath(), "dcimail-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(config);
            foreach (string f in Directory.GetFiles(Path.Combine(Root, "src", "config")))
                File.Copy(f, Path.Combine(config, Path.GetFileName(f)));
            Log.Clear();
            // Cleared so that no window from an earlier test is left in this static.
            MailMemoryStone.form1 = null;
            Config = new DCIConfiguration(new Dictionary<string, string> {
                { "ConnectionString", ConnStr }, { "EmpNo", empNo }, { "ConfigPath", config } });
            // The logger keeps only the message and ignores the level.
            Form1.init(Config, (level, msg) => Log.Add(msg));
        }

        public static int Exec(string sql)
        {
            using (var c = new MySqlConnection(ConnStr))
            {
                c.Open();
                using (var cmd = new MySqlCommand(sql, c)) return cmd.ExecuteNonQuery();
            }
        }

        public static DataTable Query(string sql)
        {
            using (var c = new MySqlConnection(ConnStr))
            {
                c.Open();
                var dt = new DataTable();
                using (var cmd = new MySqlCommand(sql, c))
                using (var r = cmd.ExecuteReader()) dt.Load(r);
                return dt;
            }
        }

        public static object Scalar(string sql)
        {
            DataTable dt = Query(sql);
            // Returns null when there are no rows; a SQL NULL in the first cell comes back as
            // DBNull.
            return dt.Rows.Count == 0 ? null : dt.Rows[0][0];
        }

        /// <summary>Runs a test body on its own STA thread, as the program's window thread runs.</summary>
        public static void Ui(Action body)
        {
            Exception error = null;
            // The exception is caught on the thread, because an unhandled one there would end the
            // process instead of failing the test; after Join it is rethrown with the original as
            // InnerException.
            var t = new Thread(() => { try { body(); } catch (Exception e) { error = e; } });
            // The apartment state must be set before Start; WinForms expects an STA thread for its
            // windows.
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            t.Join();
            if (error != null) throw new Exception("UI thread: " + error.Message, error);
        }

        /// <summary>Calls a control's private event handler, as a click (or the given event) does.</summary>
        public static void Click(object control, string handler, object sender = null, EventArgs e = null)
        {
            MethodInfo m = control.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            // With no args given, a handler whose second parameter is exactly EventArgs gets
            // EventArgs.Empty and any other gets null. The handler must take two parameters, and
            // exceptions it throws arrive wrapped in TargetInvocationException.
            m.Invoke(control, new object[] { sender, e ?? (m.GetParameters()[1].ParameterType == typeof(EventArgs) ? EventArgs.Empty : null) });
        }

        public static T Field<T>(object o, string name)
        {
            // GetType().GetField finds public and non-public instance fields of the runtime type,
            // but not private fields declared in a base class.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }
    }

    /// <summary>
    /// Answers every modal dialog (MessageBox, ShowDialog) opened on this thread, and keeps their texts.
    /// With a step, each modal window that is not a message box gets the step run on it once instead.
    /// </summary>
    public sealed class DialogCloser : IDisposable
    {
        public readonly List<string> Texts = new List<string>();
        public DialogResult Answer;
        /// <summary>
        /// Tracks forms already given the step, so a form still open on later ticks is not stepped
        /// again.
        /// </summary>
        private readonly HashSet<Form> m_stepped = new HashSet<Form>();
        /// <summary>
        /// A WinForms timer ticks on the thread that created it and only while that thread pumps
        /// messages, for example inside a modal loop.
        /// </summary>
        private readonly System.Windows.Forms.Timer m_timer = new System.Windows.Forms.Timer();

        public DialogCloser(DialogResult answer = DialogResult.OK, Action<Form> step = null)
        {
            Answer = answer;
            m_timer.Interval = 50;
            m_timer.Tick += delegate
            {
                // OpenForms is copied first, because clicking or closing a form changes the
                // collection during the loop.
                foreach (Form f in new List<Form>(Application.OpenForms.Cast<Form>()))
                {
                    if (!f.Modal) continue;
                    // A form with a private msgbox_text field is treated as a message box and its
                    // text read from it; other modal forms record their title instead.
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (text == null && step != null)
                    {
                        // BeginInvoke queues the step to run after this tick returns, inside the
                        // modal loop; HashSet.Add returns false for forms already stepped.
                        if (m_stepped.Add(f)) f.BeginInvoke(step, f);
                        continue;
                    }
                    Texts.Add(text != null ? (string)text.GetValue(f) : f.Text);
                    // For OK or Yes, a modal form that is not a message box has its accept button
                    // clicked so its own handler runs; otherwise setting DialogResult closes the
                    // modal.
                    if (text == null && f.AcceptButton != null && (Answer == DialogResult.OK || Answer == DialogResult.Yes))
                        f.AcceptButton.PerformClick();
                    else
                        f.DialogResult = Answer;
                }
            };
            m_timer.Start();
        }

        public void Dispose()
        {
            m_timer.Stop();
            m_timer.Dispose();
        }
    }
}
