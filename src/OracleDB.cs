/*
 * Holds a single Oracle connection, command and data adapter in public static fields, each
 * starting as null.
 */
using System.Data.OracleClient;

namespace vs.com.dalbero.quabenex.telrerel.dci.mail
{
    public static class OracleDBservice
    {
        #region Static Variables
        public static OracleConnection conn = null;
        public static OracleCommand comm = null;
        public static OracleDataAdapter adp = null;
        #endregion
    }
}
