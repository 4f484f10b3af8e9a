/*
 * Shows the rows of a given DataTable as a checkbox list and turns the checked rows into one
 * return string. The Load handler builds the list from dt, and OK or a double click reads the
 * checked items back; on success strRetureValue holds the comma-joined first data column, a '#',
 * then the comma-joined second data column, and DialogResult becomes OK.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace vs.com.dalbero.quabenex.telrerel.dci.mail
{
    public partial class MultiSelect : Form
    {
        /// <summary>
        /// Compared case-insensitively with "SINGLE"; any other value allows several checked rows.
        /// </summary>
        private string strSelectMode = string.Empty;
        private string strTitle = string.Empty;
        private string strSql = string.Empty;
        private System.Data.DataTable dt;
        public string strRetureValue = string.Empty;

        private string strReturnCode = string.Empty;
        private string strReturnName = string.Empty;

        public MultiSelect(System.Data.DataTable _dt, string _strSelectMode, string _strTitle)
        {
            dt = _dt;
            this.strSelectMode = _strSelectMode;
            this.strTitle = _strTitle;

            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {

            int iCount = 0;
            strReturnCode = strReturnName = string.Empty;
            foreach (ListViewItem item in listView1.CheckedItems)
            {
                iCount++;
                // SubItems[0] is the row number, so 1 and 2 are the first two DataTable columns.
                strReturnCode += item.SubItems[1].Text.ToString() + ",";
                strReturnName += item.SubItems[2].Text.ToString() + ",";
            }
            if (iCount == 0)
            {
                MessageBox.Show("請選擇一條數據");
                return;
            } else if (strSelectMode.ToUpper() == "SINGLE" && iCount > 1)
            {
                MessageBox.Show("只能選擇一條數據");
                return;
            }

            // Drops the trailing comma: checked rows (A01, X) and (A02, Y) give "A01,A02#X,Y".
            if (strReturnCode != "") strReturnCode = strReturnCode.Substring(0, strReturnCode.Length - 1);
            if (strReturnName != "") strReturnName = strReturnName.Substring(0, strReturnName.Length - 1);

            strRetureValue = strReturnCode + "#" + strReturnName;
            this.DialogResult = DialogResult.OK;
        }

        private void MultiSelect_Load(object sender, EventArgs e)
        {
            toolStripLabel1.Text = strTitle;

            // Clearing removes the empty item the designer adds before the real rows go in.
            listView1.Items.Clear();
            listView1.Columns.Clear();

            listView1.Columns.Add("項次");
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                listView1.Columns.Add(dt.Columns[i].ColumnName);
            }

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                ListViewItem item = listView1.Items.Add((i + 1).ToString());
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    item.SubItems.Add(dt.Rows[i][j].ToString());
                }

                // Hides the first data column, which is still returned as the code; these widths
                // are set only when dt has at least one row.
                listView1.Columns[1].Width = 0;
                listView1.Columns[2].Width = 150;
            }

        }

        private void List_Item_DoubleClick(object sender, EventArgs e)
        {
            // Double click runs the same checks on the whole checked set, not just on the clicked
            // row.
            this.btnOK_Click(sender, e);
        }
    }
}
