// Stand-in for the DCI platform's IDCIDBAccess implementation (the host's library, which can't be had here),
// over the System.Data.OracleClient stand-in. Parameters are bound by name, kept by reference and read when
// a statement runs; those a statement doesn't name are ignored. Outside beginTX/commit each statement runs
// on its own (autocommit) and the connection is closed after it; inside, one connection holds the transaction.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Text;
using vs.com.dalbero.evdalor.telrerel.dci.ped.itf;

namespace vs.com.dalbero.evdalor.telrerel.dci.ped.impl
{
    public class DCIDBAccess : IDCIDBAccess
    {
        private readonly OracleConnection m_conn;
        private readonly List<OracleParameter> m_params = new List<OracleParameter>();
        private OracleTransaction m_tx;

        public DCIDBAccess(string sConnectionString)
        {
            m_conn = new OracleConnection(sConnectionString);
        }

        public void clearParameters() { m_params.Clear(); }

        public void addParameter(string sName, DbType dbType, object oValue)
        {
            m_params.Add(new OracleParameter(sName, oValue ?? DBNull.Value));
        }

        public void addParameter(OracleParameter oParam) { m_params.Add(oParam); }

        public DataSet executeQuery(string sSql) { return executeQuery(sSql, null); }

        public DataSet executeQuery(string sSql, OracleParameter[] oParams)
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(run(sSql, oParams, cmd => cmd.ReadAll()));
            return ds;
        }

        /// <summary>The first column of the first row; null when there is no row or the value is NULL.</summary>
        public object executeScalar(string sSql, OracleParameter[] oParams)
        {
            DataTable dt = executeQuery(sSql, oParams).Tables[0];
            if (dt.Rows.Count == 0 || dt.Columns.Count == 0 || dt.Rows[0][0] == DBNull.Value) return null;
            return dt.Rows[0][0];
        }

        public int executeUpdate(string sSql, OracleParameter[] oParams)
        {
            return run(sSql, oParams, cmd => cmd.ExecuteNonQuery());
        }

        public bool isExisted(string sSql, OracleParameter[] oParams)
        {
            return executeQuery(sSql, oParams).Tables[0].Rows.Count > 0;
        }

        /// <summary>
        /// SELECT sFunction(:P0, :P1, ...) FROM DUAL with the Input parameters in order; the result goes into the
        /// Output (or ReturnValue) parameter's Value and is returned. iTimeout and iRetry are not used.
        /// </summary>
        public object executeFunction(string sFunction, int iTimeout, int iRetry, OracleParameter[] oParams)
        {
            List<OracleParameter> args = new List<OracleParameter>();
            OracleParameter oResult = null;
            StringBuilder sb = new StringBuilder("SELECT ").Append(sFunction).Append('(');
            foreach (OracleParameter p in oParams ?? new OracleParameter[0])
            {
                if (p.Direction == ParameterDirection.Input)
                {
                    if (args.Count > 0) sb.Append(", ");
                    sb.Append(":P").Append(args.Count);
                    args.Add(new OracleParameter("P" + args.Count, p.Value));
                }
                else if (oResult == null)
                {
                    oResult = p;
                }
            }
            sb.Append(") FROM DUAL");

            object oValue = run(sb.ToString(), null, cmd =>
            {
                cmd.Parameters.Clear();   // only the function's own arguments
                foreach (OracleParameter a in args) cmd.Parameters.Add(a);
                DataTable dt = cmd.ReadAll();
                return dt.Rows.Count > 0 ? dt.Rows[0][0] : DBNull.Value;
            });
            if (oResult != null) oResult.Value = oValue;
            return oValue;
        }

        public void beginTX()
        {
            if (m_tx != null) return;
            if (m_conn.State != ConnectionState.Open) m_conn.Open();
            m_tx = m_conn.BeginTransaction();
        }

        public void commit()
        {
            if (m_tx == null) return;
            try { m_tx.Commit(); }
            finally { m_tx = null; m_conn.Close(); }
        }

        public void rollback()
        {
            if (m_tx == null) return;
            try { m_tx.Rollback(); }
            finally { m_tx = null; m_conn.Close(); }
        }

        /// <summary>Closes the connection (an unfinished transaction is rolled back); the object stays usable.</summary>
        public void release()
        {
            if (m_tx != null)
            {
                try { m_tx.Rollback(); } catch (Exception) { }
                m_tx = null;
            }
            m_conn.Close();
        }

        private T run<T>(string sSql, OracleParameter[] oParams, Func<OracleCommand, T> action)
        {
            OracleCommand cmd = new OracleCommand();
            cmd.Connection = m_conn;
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = sSql;
            cmd.Transaction = m_tx;
            foreach (OracleParameter p in m_params) cmd.Parameters.Add(p);
            if (oParams != null) foreach (OracleParameter p in oParams) cmd.Parameters.Add(p);

            if (m_conn.State != ConnectionState.Open) m_conn.Open();
            try
            {
                return action(cmd);
            }
            finally
            {
                if (m_tx == null) m_conn.Close();
            }
        }
    }
}
