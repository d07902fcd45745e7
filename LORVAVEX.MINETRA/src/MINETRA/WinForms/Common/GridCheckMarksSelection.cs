using System.Collections;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace LORVAVEX.MINETRA.WinForms.Common
{
    /// <summary>
    /// Adds a check-box column at the left of a GridView; the checked rows are the selection.
    /// The selection holds the row objects (a DataRowView for a table) in the order they were
    /// checked, so it survives sorting. Rebinding the grid keeps the column; the old rows stay
    /// selected until ClearSelection is called.
    /// </summary>
    public class GridCheckMarksSelection
    {
        protected GridView _view;
        protected ArrayList selection = new ArrayList();
        private GridColumn column;

        public GridCheckMarksSelection(GridView view)
        {
            View = view;
        }

        public GridView View
        {
            get { return _view; }
            set
            {
                if (_view == value) return;
                Detach();
                _view = value;
                Attach();
            }
        }

        public GridColumn CheckMarkColumn
        {
            get { return column; }
        }

        public int SelectedCount
        {
            get { return selection.Count; }
        }

        public object GetSelectedRow(int index)
        {
            return selection[index];
        }

        public void ClearSelection()
        {
            selection.Clear();
            Invalidate();
        }

        public bool IsRowSelected(int rowHandle)
        {
            object row = _view == null ? null : _view.GetRow(rowHandle);
            return row != null && selection.Contains(row);
        }

        public void SelectRow(int rowHandle, bool select)
        {
            if (_view == null) return;
            SelectRowObject(_view.GetRow(rowHandle), select);
            Invalidate();
        }

        private void SelectRowObject(object row, bool select)
        {
            if (row == null) return;
            if (select && !selection.Contains(row)) selection.Add(row);
            if (!select) selection.Remove(row);
        }

        private void Attach()
        {
            if (_view == null) return;
            selection.Clear();
            column = new GridColumn();
            column.Name = "CheckMarkSelection";
            column.FieldName = "CheckMarkSelection";
            column.Caption = "Selección";
            column.UnboundType = UnboundColumnType.Boolean;
            column.Width = 60;
            column.OptionsColumn.AllowEdit = true;
            _view.Columns.Insert(0, column);
            column.VisibleIndex = 0;
            _view.CustomUnboundColumnData += View_CustomUnboundColumnData;
        }

        private void Detach()
        {
            if (_view == null) return;
            _view.CustomUnboundColumnData -= View_CustomUnboundColumnData;
            if (column != null) _view.Columns.Remove(column);
            column = null;
        }

        private void View_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            if (e.Column != column) return;
            if (e.IsGetData)
                e.Value = selection.Contains(e.Row);
            else
                SelectRowObject(e.Row, e.Value is bool && (bool)e.Value);
        }

        private void Invalidate()
        {
            if (_view != null) _view.RefreshData();
        }
    }
}
