// Stand-in for System.Data.OracleClient.OracleParameter and OracleParameterCollection:
// a named value, bound by name (case-insensitively, with or without a leading ':') when a command runs.
using System.Collections.Generic;
using System.Data;

namespace System.Data.OracleClient
{
    public sealed class OracleParameter
    {
        public OracleParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
            Direction = ParameterDirection.Input;
            OracleType = OracleType.VarChar;
        }

        public OracleParameter(string name, OracleType oracleType, int size, ParameterDirection direction, bool isNullable,
            byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, object value)
        {
            ParameterName = name;
            OracleType = oracleType;
            Direction = direction;
            Value = value;
        }

        public string ParameterName { get; set; }
        public object Value { get; set; }
        public ParameterDirection Direction { get; set; }
        public OracleType OracleType { get; set; }
    }

    public sealed class OracleParameterCollection
    {
        private readonly List<OracleParameter> m_list = new List<OracleParameter>();

        public int Count { get { return m_list.Count; } }

        public void Clear() { m_list.Clear(); }

        public OracleParameter Add(OracleParameter param)
        {
            m_list.Add(param);
            return param;
        }

        public OracleParameter Add(string name, object value) { return Add(new OracleParameter(name, value)); }

        /// <summary>The parameter named so (the last one added, as a later Add replaces an earlier one), or null.</summary>
        internal OracleParameter Find(string name)
        {
            for (int i = m_list.Count - 1; i >= 0; i--)
                if (string.Equals(m_list[i].ParameterName.TrimStart(':'), name, StringComparison.OrdinalIgnoreCase))
                    return m_list[i];
            return null;
        }
    }
}
