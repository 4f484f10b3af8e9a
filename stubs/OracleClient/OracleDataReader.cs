// Stand-in for System.Data.OracleClient.OracleDataReader: reads forward through the rows
// that OracleCommand.ExecuteReader has already fetched whole.
using System.Data;

namespace System.Data.OracleClient
{
    public sealed class OracleDataReader : IDisposable
    {
        private DataTable m_rows;
        private int m_row = -1;

        internal OracleDataReader(DataTable rows) { m_rows = rows; }

        public bool Read()
        {
            if (m_rows == null) throw new InvalidOperationException("The reader is closed.");
            if (m_row < m_rows.Rows.Count) m_row++;
            return m_row < m_rows.Rows.Count;
        }

        /// <summary>As ADO.NET: with a null buffer, the field's length; else copies up to length bytes and returns how many.</summary>
        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferOffset, int length)
        {
            if (m_rows == null || m_row < 0 || m_row >= m_rows.Rows.Count) throw new InvalidOperationException("No current row.");
            byte[] data = (byte[])m_rows.Rows[m_row][i];
            if (buffer == null) return data.Length;
            int count = (int)Math.Max(0, Math.Min(length, data.Length - fieldOffset));
            Array.Copy(data, fieldOffset, buffer, bufferOffset, count);
            return count;
        }

        public void Close() { m_rows = null; }

        public void Dispose() { Close(); }
    }
}
