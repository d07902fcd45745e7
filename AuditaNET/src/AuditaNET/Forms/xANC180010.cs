using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using LORVAVEX.MINETRA.WinForms.Common;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace AuditaNET.Forms
{
    /// <summary>
    /// Review of the clients, suppliers or employees that the last portal import found and their book
    /// (the table named by HeaderTable) does not hold: Agregar adds the checked rows to the book. With
    /// the configured automatic import the rows start checked.
    /// </summary>
    public class xANC180010 : Form
    {
        GridControl ReviewGridControl = new GridControl { Dock = DockStyle.Fill };
        GridView ReviewGridView = new GridView();
        public GridCheckMarksSelection Selection;
        DataTable HeaderTable;
        bool ImportFlag;

        public xANC180010(DataTable headerTable, bool importFlag)
        {
            HeaderTable = headerTable;
            ImportFlag = importFlag;
            ReviewGridControl.MainView = ReviewGridView;
            Button Agregar = new Button { Text = "Agregar seleccionados", Dock = DockStyle.Bottom };
            Agregar.Click += Agregar_Click;
            Controls.Add(ReviewGridControl);
            Controls.Add(Agregar);
            ClientSize = new System.Drawing.Size(700, 400);
            StartPosition = FormStartPosition.CenterScreen;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Selection = new GridCheckMarksSelection(ReviewGridView);
            ReviewGridControl.DataSource = HeaderTable;
            for (int i = 0; ImportFlag && i < ReviewGridView.RowCount; i++)
                Selection.SelectRow(i, true);
        }

        /// <summary>
        /// Inserts the checked rows into the book (every column but Id) and takes them off the list;
        /// returns how many were added.
        /// </summary>
        public int Agregar()
        {
            DataRow[] Rows = Enumerable.Range(0, Selection.SelectedCount).Select(i => ((DataRowView)Selection.GetSelectedRow(i)).Row).ToArray();
            string[] Columns = HeaderTable.Columns.Cast<DataColumn>().Select(x => x.ColumnName).Where(x => x != "Id").ToArray();
            string Query = string.Format("INSERT INTO {0} ({1}) VALUES ({2})", HeaderTable.TableName, string.Join(", ", Columns), string.Join(", ", Columns.Select((x, i) => "@p" + i)));
            foreach (DataRow Row in Rows)
            {
                SqlHelper.ExecuteNonQuery(Query, CONFIG.CONN_STRING_BOOK, Columns.Select((x, i) => new SqlParameter("@p" + i, Row[x])).ToArray());
                HeaderTable.Rows.Remove(Row);
            }
            Selection.ClearSelection();
            return Rows.Length;
        }

        void Agregar_Click(object sender, EventArgs e)
        {
            try
            {
                MessageBox.Show(string.Format("Se agregaron {0} registros a {1}.", Agregar(), Text), "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Agregar: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
    }
}
