// Stand-in for System.Data.OracleClient.OracleTransaction: hands on to a MySqlConnector transaction.
using MySqlConnector;

namespace System.Data.OracleClient
{
    public sealed class OracleTransaction
    {
        internal readonly MySqlTransaction Inner;

        internal OracleTransaction(MySqlTransaction inner) { Inner = inner; }

        public void Commit() { Inner.Commit(); }

        public void Rollback() { Inner.Rollback(); }
    }
}
