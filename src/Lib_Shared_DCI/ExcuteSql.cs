/*
 * Runs one SQL statement that returns no rows, using the connection and command shared through
 * OracleDBservice. It opens the connection only for the call and closes it afterwards.
 */
using System.Data;
using System.Data.OracleClient;
using vs.com.dalbero.quabenex.telrerel.dci.mail;

namespace Lib_Shared_DCI
{
    /// <summary>
    /// 在郵件程序的共用連接上執行一條 SQL 語句
    /// </summary>
    public class ExcuteSql
    {
        private OracleConnection conn;
        private OracleCommand comm;

        /// <summary>
        /// The shared objects are captured at construction, so create this after Form1.init has
        /// assigned them.
        /// </summary>
        public ExcuteSql()
        {
            conn = OracleDBservice.conn;
            comm = OracleDBservice.comm;
        }

        /// <summary>
        /// 執行 SQL 語句 (出錯時由調用者處理)
        /// </summary>
        /// <param name="sql">SQL 語句</param>
        public void excuteSql(string sql)
        {
            // Clears any parameters a previous user of the shared command may have left.
            comm.Parameters.Clear();
            if (conn.State == ConnectionState.Closed)
            {
                conn.Open();
            }
            comm.Connection = conn;
            // There is no catch, so errors reach the caller, while finally still closes the
            // connection.
            try
            {
                comm.CommandType = CommandType.Text;
                comm.CommandText = sql;
                comm.ExecuteNonQuery();
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }
    }
}
