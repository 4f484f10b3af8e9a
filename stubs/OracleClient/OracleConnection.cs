// Stand-in for System.Data.OracleClient.OracleConnection (the framework's needs Oracle's native client):
// hands on to a MySqlConnector connection to MariaDB in Oracle mode.
using System.Data;
using MySqlConnector;

namespace System.Data.OracleClient
{
    public sealed class OracleConnection : IDisposable
    {
        internal readonly MySqlConnection Inner;

        /// <param name="connectionString">a MySqlConnector connection string, e.g.
        /// Server=127.0.0.1;Port=3307;User ID=dcimail;Password=dcimail;Database=mes1;CharacterSet=utf8mb4</param>
        public OracleConnection(string connectionString)
        {
            MySqlConnectionStringBuilder csb = new MySqlConnectionStringBuilder(connectionString);
            csb.IgnoreCommandTransaction = true;   // a command still holding a finished transaction runs, as with Oracle
            csb.AllowUserVariables = true;         // '@' in SQL text that is not one of our parameters passes through
            csb.GuidFormat = MySqlGuidFormat.None; // CHAR(36) stays a string
            csb.TreatTinyAsBoolean = false;        // NUMBER(1) stays a number
            Inner = new MySqlConnection(csb.ConnectionString);
        }

        public ConnectionState State { get { return Inner.State; } }

        public void Open() { Inner.Open(); }

        public void Close() { Inner.Close(); }

        public OracleTransaction BeginTransaction() { return new OracleTransaction(Inner.BeginTransaction()); }

        public void Dispose() { Inner.Dispose(); }
    }
}
