// 替代品：商业表格控件 C1.Win.C1FlexGrid 的最小替身，基于 DataGridView，只含本程序用到的成员。
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    /// <summary>
    /// Imitates C1FlexGrid on a read-only DataGridView, relaying list changes and cell formatting
    /// as its own events.
    /// </summary>
    public enum DrawModeEnum { Normal, OwnerDraw }

    public class OwnerDrawCellEventArgs : EventArgs
    {
        public OwnerDrawCellEventArgs(int row, int col, DataGridViewCellStyle style)
        {
            Row = row;
            Col = col;
            Style = style;
        }

        public int Row { get; }
        public int Col { get; }
        public DataGridViewCellStyle Style { get; }
    }

    public class C1FlexGrid : DataGridView
    {
        private IBindingList _list;

        public C1FlexGrid()
        {
            AllowUserToAddRows = false;
            ReadOnly = true;
        }

        public DrawModeEnum DrawMode { get; set; }

        public bool ExtendLastCol
        {
            get { return AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.Fill; }
            // Fill widens all columns, unlike C1FlexGrid, where only the last column stretches.
            set { AutoSizeColumnsMode = value ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None; }
        }

        public event EventHandler<OwnerDrawCellEventArgs> OwnerDrawCell;

        /// <summary>数据源的行增删改之后</summary>
        public event EventHandler<ListChangedEventArgs> AfterDataRefresh;

        protected override void OnDataSourceChanged(EventArgs e)
        {
            base.OnDataSourceChanged(e);
            if (_list != null)
            {
                _list.ListChanged -= ListChanged;
            }
            _list = DataSource as IBindingList;
            if (_list != null)
            {
                _list.ListChanged += ListChanged;
            }
        }

        private void ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType != ListChangedType.Reset)
            {
                AfterDataRefresh?.Invoke(this, e);
            }
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            if (DrawMode == DrawModeEnum.OwnerDraw)
            {
                OwnerDrawCell?.Invoke(this, new OwnerDrawCellEventArgs(e.RowIndex, e.ColumnIndex, e.CellStyle));
            }
        }
    }
}
