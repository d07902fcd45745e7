using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace AuditaNET.Forms
{
    /// <summary>
    /// Plain table viewer: the caller sets the title (Text) and the table (setDatasource). It shows a
    /// download's summary or errors, a SAT job's result and the figures of the cancelled check.
    /// </summary>
    public class xANR120010 : Form
    {
        GridControl ResultGridControl = new GridControl { Dock = DockStyle.Fill };
        GridView ResultGridView = new GridView();

        public xANR120010()
        {
            ResultGridView.OptionsView.ColumnAutoWidth = false;
            ResultGridControl.MainView = ResultGridView;
            Controls.Add(ResultGridControl);
            ClientSize = new System.Drawing.Size(800, 450);
            StartPosition = FormStartPosition.CenterScreen;
        }

        public void setDatasource(DataTable Table)
        {
            ResultGridControl.DataSource = Table;
        }

        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);
            ResultGridView.BestFitColumns();
        }
    }
}
