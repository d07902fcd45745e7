using System.Data;
using System.Windows.Forms;

namespace LORVAVEX.MINETRA.WinForms
{
    /// <summary>
    /// Shows the rows of a progress table while a long step runs on the same thread.
    /// </summary>
    public class xFrmProgress : Form
    {
        private readonly DataGridView gridProgress = new DataGridView();

        public xFrmProgress(DataTable ProgressTable)
        {
            Text = "Progreso";
            Width = 600;
            Height = 400;
            StartPosition = FormStartPosition.CenterScreen;
            gridProgress.Dock = DockStyle.Fill;
            gridProgress.ReadOnly = true;
            gridProgress.AllowUserToAddRows = false;
            gridProgress.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            gridProgress.DataSource = ProgressTable;
            Controls.Add(gridProgress);
            ProgressTable.RowChanged += (sender, e) => RefreshProgress();
        }

        private void RefreshProgress()
        {
            if (!Visible)
                return;
            if (gridProgress.RowCount > 0)
                gridProgress.FirstDisplayedScrollingRowIndex = gridProgress.RowCount - 1;
            Refresh();
            Application.DoEvents();
        }
    }
}
