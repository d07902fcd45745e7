// Stand-in for the DevExpress WinForms controls used by AuditaNET (see Utils.cs): the grid, shown by
// a DataGridView bound through a BindingSource (DataTable, DataView or any list).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridSummaryItem
    {
        public SummaryItemType SummaryType { get; set; }
        public string FieldName { get; set; } = "";
        public string DisplayFormat { get; set; } = "";
    }

    public class GridColumnSummaryItem : GridSummaryItem
    {
        public GridColumnSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat)
        {
            SummaryType = summaryType; FieldName = fieldName; DisplayFormat = displayFormat;
        }
    }

    /// <summary>Hosts the DataGridView that shows MainView (a GridView) over DataSource.</summary>
    public class GridControl : Control, ISupportInitialize
    {
        object dataSource;
        BaseView mainView;
        internal readonly DataGridView Grid = new DataGridView
        {
            Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false,
            AllowUserToDeleteRows = false, VirtualMode = true, RowHeadersWidth = 24,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, BackgroundColor = System.Drawing.SystemColors.Window
        };

        public GridControl()
        {
            Controls.Add(Grid);
            Grid.DataError += (s, e) => e.ThrowException = false;
        }

        public BaseView MainView
        {
            get => mainView;
            set { mainView = value; if (value != null) value.GridControl = this; }
        }
        public OwnedCollection<BaseView> ViewCollection { get; } = new OwnedCollection<BaseView>();
        public OwnedCollection<RepositoryItem> RepositoryItems { get; } = new OwnedCollection<RepositoryItem>();
        public IDXMenuManager MenuManager { get; set; }

        public object DataSource
        {
            get => dataSource;
            set { dataSource = value; (MainView as GridView)?.Bind(); }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        internal Action Changed;
        bool allowEdit = true;
        public bool AllowEdit { get => allowEdit; set { allowEdit = value; Changed?.Invoke(); } }
    }

    /// <summary>A grid column: FieldName names the data field; Visible/VisibleIndex place it.</summary>
    public class GridColumn
    {
        string caption = "", fieldName = "";
        bool visible;
        int visibleIndex = -1, width = 75;
        RepositoryItem columnEdit;
        UnboundColumnType unboundType;

        public GridColumn() { OptionsColumn.Changed = Changed; }

        public GridView View { get; internal set; }
        public string Name { get; set; } = "";
        public string Caption { get => caption; set { caption = value ?? ""; Changed(); } }
        public string FieldName { get => fieldName; set { fieldName = value ?? ""; Changed(); } }
        public int Width { get => width; set { width = value; Changed(); } }
        public RepositoryItem ColumnEdit { get => columnEdit; set { columnEdit = value; Changed(); } }
        public UnboundColumnType UnboundType { get => unboundType; set { unboundType = value; Changed(); } }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OwnedCollection<GridSummaryItem> Summary { get; } = new OwnedCollection<GridSummaryItem>();

        public bool Visible
        {
            get => visible;
            set
            {
                visible = value;
                if (!value) visibleIndex = -1;
                else if (visibleIndex < 0) visibleIndex = View == null ? 0 : View.Columns.Max(c => c.visibleIndex) + 1;
                Changed();
            }
        }

        public int VisibleIndex
        {
            get => visibleIndex;
            set { visibleIndex = value; visible = value >= 0; Changed(); }
        }

        internal void SetWidthSilently(int value) => width = value;
        void Changed() => View?.LayoutColumns();
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
        public GridColumn Column { get; }
        public ColumnSortOrder SortOrder { get; }
    }

    /// <summary>Columns of a view; the string indexer finds a column by FieldName, then by Name.</summary>
    public class GridColumnCollection : OwnedCollection<GridColumn>
    {
        public GridColumn this[string fieldName] =>
            this.FirstOrDefault(c => string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase))
            ?? this.FirstOrDefault(c => c.Name == fieldName);
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; } = "";
        public virtual GridControl GridControl { get; set; }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() => OnEndInit();
        protected virtual void OnEndInit() { }
    }

    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);

    /// <summary>Asks for (IsGetData) or hands over (IsSetData) the value of an unbound column cell.</summary>
    public class CustomColumnDataEventArgs : EventArgs
    {
        internal CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object row, bool isGet, object value)
        {
            Column = column; ListSourceRowIndex = listSourceRowIndex; Row = row; IsGetData = isGet; Value = value;
        }
        public GridColumn Column { get; }
        public int ListSourceRowIndex { get; }
        public object Row { get; }
        public bool IsGetData { get; }
        public bool IsSetData => !IsGetData;
        public object Value { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsView
    {
        internal Action Changed;
        bool columnAutoWidth = true;
        public bool ColumnAutoWidth { get => columnAutoWidth; set { columnAutoWidth = value; Changed?.Invoke(); } }
        public bool ShowFooter { get; set; }
    }

    public class GridOptionsBehavior
    {
        bool autoPopulateColumns = true;
        internal bool AutoPopulateSet;
        /// <summary>Default true: fills an empty column list from the data. Set in code, it also adds
        /// columns for the data fields that no column shows.</summary>
        public bool AutoPopulateColumns { get => autoPopulateColumns; set { autoPopulateColumns = value; AutoPopulateSet = true; } }
    }

    public class GridOptionsPrint
    {
        public bool AutoWidth { get; set; } = true;
    }

    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);
    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

    public class RowStyleEventArgs : EventArgs
    {
        public RowStyleEventArgs(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class RowCellStyleEventArgs : RowStyleEventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column, object cellValue) : base(rowHandle)
        {
            Column = column; CellValue = cellValue;
        }
        public GridColumn Column { get; }
        public object CellValue { get; }
    }

    /// <summary>
    /// The table view. Row handles are the positions of the rows as shown (0 .. RowCount-1); there
    /// are no group rows (GroupCount is kept; SortInfo sorts the rows of a DataTable or DataView).
    /// RowStyle and RowCellStyle are raised for every painted cell and their Appearance is applied.
    /// </summary>
    public class GridView : BaseView
    {
        BindingSource binding;
        bool building;

        public GridView()
        {
            Columns.Added = c => c.View = this;
            Columns.Changed = LayoutColumns;
            OptionsView.Changed = LayoutColumns;
        }

        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsPrint OptionsPrint { get; } = new GridOptionsPrint();
        public OwnedCollection<GridColumnSortInfo> SortInfo { get; } = new OwnedCollection<GridColumnSortInfo>();
        public int GroupCount { get; set; }

        public event RowStyleEventHandler RowStyle;
        public event RowCellStyleEventHandler RowCellStyle;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;

        GridControl gridControl;
        public override GridControl GridControl
        {
            get => gridControl;
            set
            {
                if (gridControl == value) return;
                gridControl = value;
                if (value == null) return;
                var grid = value.Grid;
                grid.CellFormatting += OnCellFormatting;
                grid.CellValueNeeded += (s, e) => e.Value = GetUnbound(e.RowIndex, ColumnAt(e.ColumnIndex));
                grid.CellContentClick += (s, e) => ToggleUnbound(e.RowIndex, e.ColumnIndex);
                grid.KeyDown += (s, e) =>
                {
                    if (e.KeyCode == Keys.Space && grid.CurrentCell != null && ToggleUnbound(grid.CurrentCell.RowIndex, grid.CurrentCell.ColumnIndex))
                        e.Handled = true;
                };
                grid.CurrentCellDirtyStateChanged += (s, e) =>
                {
                    if (grid.CurrentCell is DataGridViewCheckBoxCell) grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
                };
                if (value.MainView == null) value.MainView = this;
                Bind();
            }
        }

        public int RowCount => binding?.Count ?? 0;
        public bool IsDataRow(int rowHandle) => rowHandle >= 0 && rowHandle < RowCount;
        public object GetRow(int rowHandle) => IsDataRow(rowHandle) ? binding[rowHandle] : null;
        public DataRow GetDataRow(int rowHandle) => (GetRow(rowHandle) as DataRowView)?.Row;

        /// <summary>Handle of the current row; int.MinValue when there is none.</summary>
        public int FocusedRowHandle
        {
            get => gridControl?.Grid.CurrentCell?.RowIndex ?? int.MinValue;
            set
            {
                var grid = gridControl?.Grid;
                if (grid == null || !IsDataRow(value)) return;
                var cell = grid.Rows[value].Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
                if (cell != null) grid.CurrentCell = cell;
            }
        }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            if (column == null || !IsDataRow(rowHandle)) return null;
            if (column.UnboundType != UnboundColumnType.Bound) return GetUnbound(rowHandle, column);
            var row = GetRow(rowHandle);
            if (row is DataRowView view)
                return view.Row.Table.Columns.Contains(column.FieldName) ? view.Row[column.FieldName] : null;
            return Field(column.FieldName)?.GetValue(row);
        }

        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            if (column == null || !IsDataRow(rowHandle)) return;
            if (column.UnboundType != UnboundColumnType.Bound) SetUnbound(rowHandle, column, value);
            else if (GetRow(rowHandle) is DataRowView view) view.Row[column.FieldName] = value ?? DBNull.Value;
            else Field(column.FieldName)?.SetValue(GetRow(rowHandle), value);
            gridControl?.Grid.InvalidateRow(rowHandle);
        }

        /// <summary>Repaints the rows, asking again for unbound values and styles.</summary>
        public void RefreshData() => gridControl?.Grid.Invalidate();

        public void BestFitColumns()
        {
            var grid = gridControl?.Grid;
            if (grid == null || OptionsView.ColumnAutoWidth) return;
            grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            foreach (DataGridViewColumn c in grid.Columns) ((GridColumn)c.Tag).SetWidthSilently(c.Width);
        }

        PropertyDescriptor Field(string name) => binding?.GetItemProperties(null).Find(name, true);

        GridColumn ColumnAt(int index) =>
            gridControl != null && index >= 0 && index < gridControl.Grid.Columns.Count ? gridControl.Grid.Columns[index].Tag as GridColumn : null;

        object GetUnbound(int rowHandle, GridColumn column)
        {
            if (column == null || !IsDataRow(rowHandle)) return null;
            var e = new CustomColumnDataEventArgs(column, rowHandle, GetRow(rowHandle), true, null);
            CustomUnboundColumnData?.Invoke(this, e);
            return e.Value;
        }

        /// <summary>A click (or Space) on an editable unbound check-box cell flips its value.</summary>
        bool ToggleUnbound(int rowHandle, int columnIndex)
        {
            var column = ColumnAt(columnIndex);
            if (column == null || column.UnboundType != UnboundColumnType.Boolean || !column.OptionsColumn.AllowEdit || !IsDataRow(rowHandle)) return false;
            SetUnbound(rowHandle, column, !(GetUnbound(rowHandle, column) is bool value && value));
            gridControl.Grid.InvalidateCell(columnIndex, rowHandle);
            return true;
        }

        void SetUnbound(int rowHandle, GridColumn column, object value)
        {
            if (column == null || !IsDataRow(rowHandle)) return;
            CustomUnboundColumnData?.Invoke(this, new CustomColumnDataEventArgs(column, rowHandle, GetRow(rowHandle), false, value));
        }

        internal void Bind()
        {
            var grid = gridControl?.Grid;
            if (grid == null) return;
            var source = gridControl.DataSource;
            grid.DataSource = null;
            binding = source == null ? null : new BindingSource { DataSource = source };
            if (binding != null)
            {
                var fields = binding.GetItemProperties(null);
                if (OptionsBehavior.AutoPopulateColumns && (Columns.Count == 0 || OptionsBehavior.AutoPopulateSet))
                    foreach (PropertyDescriptor field in fields)
                        if (Columns.All(c => !string.Equals(c.FieldName, field.Name, StringComparison.OrdinalIgnoreCase)))
                        {
                            var column = new GridColumn { FieldName = field.Name, Caption = field.Name, Name = "col" + field.Name };
                            Columns.Add(column);
                            column.Visible = true;
                        }
                var sort = SortInfo.Where(s => s.SortOrder != ColumnSortOrder.None && fields.Find(s.Column.FieldName, true) != null)
                    .Select(s => fields.Find(s.Column.FieldName, true).Name + (s.SortOrder == ColumnSortOrder.Descending ? " DESC" : " ASC")).ToList();
                if (sort.Count > 0 && binding.SupportsAdvancedSorting) binding.Sort = string.Join(", ", sort);
            }
            LayoutColumns();
            grid.DataSource = binding;
        }

        internal void LayoutColumns()
        {
            var grid = gridControl?.Grid;
            if (grid == null || building) return;
            building = true;
            try
            {
                var fields = binding?.GetItemProperties(null);
                grid.Columns.Clear();
                foreach (var column in Columns)
                {
                    var field = column.UnboundType == UnboundColumnType.Bound ? fields?.Find(column.FieldName, true) : null;
                    bool check = column.UnboundType == UnboundColumnType.Boolean
                        || (field != null && (field.PropertyType == typeof(bool) || field.PropertyType == typeof(bool?)));
                    DataGridViewColumn view = check ? new DataGridViewCheckBoxColumn() : (DataGridViewColumn)new DataGridViewTextBoxColumn();
                    view.Tag = column;
                    view.Name = column.Name.Length > 0 ? column.Name : column.FieldName;
                    view.DataPropertyName = field?.Name ?? "";
                    view.HeaderText = column.Caption.Length > 0 ? column.Caption : column.FieldName;
                    view.Width = Math.Max(column.Width, 5);
                    view.ReadOnly = !column.OptionsColumn.AllowEdit || column.UnboundType != UnboundColumnType.Bound;
                    view.SortMode = field != null ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
                    if (column.DisplayFormat.FormatType != FormatType.None) view.DefaultCellStyle.Format = column.DisplayFormat.FormatString;
                    grid.Columns.Add(view);
                }
                int index = 0;
                foreach (var column in Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList())
                    grid.Columns[Columns.IndexOf(column)].DisplayIndex = index++;
                for (int i = 0; i < Columns.Count; i++) grid.Columns[i].Visible = Columns[i].Visible;
                grid.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            }
            finally { building = false; }
        }

        void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var column = ColumnAt(e.ColumnIndex);
            if (column == null || !IsDataRow(e.RowIndex)) return;
            var rowArgs = new RowStyleEventArgs(e.RowIndex);
            RowStyle?.Invoke(this, rowArgs);
            Apply(rowArgs.Appearance, e.CellStyle);
            var cellArgs = new RowCellStyleEventArgs(e.RowIndex, column, e.Value);
            RowCellStyle?.Invoke(this, cellArgs);
            Apply(cellArgs.Appearance, e.CellStyle);
            if (column.ColumnEdit is RepositoryItemTextEdit text && text.PasswordChar != '\0' && e.Value != null && !(e.Value is DBNull))
            {
                e.Value = new string(text.PasswordChar, e.Value.ToString().Length);
                e.FormattingApplied = true;
            }
        }

        static void Apply(AppearanceObject appearance, DataGridViewCellStyle style)
        {
            if (appearance.BackColor != System.Drawing.Color.Empty) style.BackColor = appearance.BackColor;
            if (appearance.ForeColor != System.Drawing.Color.Empty) style.ForeColor = appearance.ForeColor;
            if (appearance.Font != null) style.Font = appearance.Font;
        }
    }
}
