// Stand-in for System.Data.OracleClient.OracleDataAdapter: fills a DataTable from its SelectCommand.
using System.Data;

namespace System.Data.OracleClient
{
    public sealed class OracleDataAdapter
    {
        public OracleDataAdapter() { }

        public OracleCommand SelectCommand { get; set; }

        /// <summary>Adds the rows (and any missing columns) to the table; returns how many rows were added.</summary>
        public int Fill(DataTable dataTable)
        {
            DataTable rows = SelectCommand.ReadAll();
            foreach (DataColumn col in rows.Columns)
                if (!dataTable.Columns.Contains(col.ColumnName)) dataTable.Columns.Add(col.ColumnName, col.DataType);
            dataTable.BeginLoadData();
            foreach (DataRow src in rows.Rows)
            {
                DataRow row = dataTable.NewRow();
                foreach (DataColumn col in rows.Columns) row[col.ColumnName] = src[col];
                dataTable.Rows.Add(row);
                row.AcceptChanges();
            }
            dataTable.EndLoadData();
            return rows.Rows.Count;
        }
    }
}
