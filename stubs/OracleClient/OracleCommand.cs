// Stand-in for System.Data.OracleClient.OracleCommand: runs its text through MySqlConnector,
// Oracle's ':NAME' placeholders turned into '@NAME' and bound by name from Parameters.
// What a statement returns is read whole and its MySqlConnector reader closed at once,
// so that several readers may stay open on one connection, as with Oracle's client.
using System.Collections.Generic;
using System.Data;
using System.Text;
using MySqlConnector;

namespace System.Data.OracleClient
{
    public sealed class OracleCommand
    {
        private readonly OracleParameterCollection m_params = new OracleParameterCollection();

        public OracleCommand() { CommandType = CommandType.Text; }

        public OracleConnection Connection { get; set; }
        public string CommandText { get; set; }
        public CommandType CommandType { get; set; }
        /// <summary>
        /// Stored, but Prepare never passes it to the MySqlCommand in this stub, whereas the public
        /// class runs the command within the given transaction.
        /// </summary>
        public OracleTransaction Transaction { get; set; }
        public OracleParameterCollection Parameters { get { return m_params; } }

        public int ExecuteNonQuery()
        {
            using (MySqlCommand cmd = Prepare())
                return cmd.ExecuteNonQuery();
        }

        public OracleDataReader ExecuteReader() { return new OracleDataReader(ReadAll()); }

        /// <summary>Runs the statement and returns all it returned (no columns for a statement that returns no rows).</summary>
        internal DataTable ReadAll()
        {
            DataTable dt = new DataTable();
            using (MySqlCommand cmd = Prepare())
            using (MySqlDataReader r = cmd.ExecuteReader())
            {
                for (int i = 0; i < r.FieldCount; i++)
                {
                    string name = r.GetName(i);
                    for (int n = 1; dt.Columns.Contains(name); n++) name = r.GetName(i) + n;
                    dt.Columns.Add(name, r.GetFieldType(i));
                }
                object[] values = new object[r.FieldCount];
                while (r.Read())
                {
                    r.GetValues(values);
                    dt.Rows.Add(values);
                }
            }
            return dt;
        }

        private MySqlCommand Prepare()
        {
            if (Connection == null) throw new InvalidOperationException("OracleCommand.Connection is not set.");
            // Only text commands run in this stub; the public class also accepts
            // CommandType.StoredProcedure.
            if (CommandType != CommandType.Text) throw new NotSupportedException("Only CommandType.Text is supported.");
            List<string> names = new List<string>();
            MySqlCommand cmd = new MySqlCommand(Rewrite(CommandText, names), Connection.Inner);
            foreach (string name in names)
            {
                OracleParameter p = m_params.Find(name);
                if (p == null) throw new InvalidOperationException("ORA-01008: not all variables bound (:" + name + ")");
                cmd.Parameters.AddWithValue("@" + name, p.Value ?? DBNull.Value);
            }
            return cmd;
        }

        /// <summary>
        /// Turns each ':NAME' outside quoted text ('...', "...") and comments into '@NAME',
        /// and lists the distinct names in <paramref name="names"/>.
        /// </summary>
        internal static string Rewrite(string sql, List<string> names)
        {
            StringBuilder sb = new StringBuilder(sql.Length);
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                if (c == '\'' || c == '"')
                {
                    int end = sql.IndexOf(c, i + 1);
                    if (end < 0) end = sql.Length - 1;
                    sb.Append(sql, i, end - i + 1);
                    i = end + 1;
                }
                else if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
                {
                    int end = sql.IndexOf('\n', i);
                    if (end < 0) end = sql.Length - 1;
                    sb.Append(sql, i, end - i + 1);
                    i = end + 1;
                }
                else if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
                {
                    int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    end = end < 0 ? sql.Length - 1 : end + 1;
                    sb.Append(sql, i, end - i + 1);
                    i = end + 1;
                }
                else if (c == ':' && i + 1 < sql.Length && (char.IsLetter(sql[i + 1]) || sql[i + 1] == '_'))
                {
                    int start = i + 1, end = start;
                    while (end < sql.Length && (char.IsLetterOrDigit(sql[end]) || sql[end] == '_')) end++;
                    string name = sql.Substring(start, end - start);
                    string known = names.Find(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
                    if (known == null) names.Add(known = name);
                    sb.Append('@').Append(known);
                    i = end;
                }
                else
                {
                    sb.Append(c);
                    i++;
                }
            }
            return sb.ToString();
        }
    }
}
