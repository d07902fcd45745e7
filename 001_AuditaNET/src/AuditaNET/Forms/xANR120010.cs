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

    public xANR120010()
    {
      ResultGridControl.MainView = new GridView();
      Controls.Add(ResultGridControl);
      ClientSize = new System.Drawing.Size(800, 450);
      StartPosition = FormStartPosition.CenterScreen;
    }

    public void setDatasource(DataTable Table)
    {
      ResultGridControl.DataSource = Table;
    }
  }
}
