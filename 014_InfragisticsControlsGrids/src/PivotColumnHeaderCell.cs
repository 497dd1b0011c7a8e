namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// A header cell of the column axis: its Row is a header row, its Column the first data column
    /// it covers on screen; RealColumn and RealColumnSpan give the whole run of data columns of its
    /// member, including columns scrolled out of view.
    /// </summary>
    public class PivotColumnHeaderCell : PivotHeaderCell
    {
        public PivotDataColumn RealColumn
        {
            get
            {
                int span;
                return GridLayout.GetRealColumn(Member, MemberIndex, IsFake, out span);
            }
        }

        public int RealColumnSpan
        {
            get
            {
                int span;
                GridLayout.GetRealColumn(Member, MemberIndex, IsFake, out span);
                return span;
            }
        }

        protected override PivotGridCellControlBase CreateInstanceOfRecyclingElement()
        {
            return new PivotHeaderCellControl();
        }

        protected override AxisProvider AxisProvider
        {
            get { return GridLayout.ColumnHeaderCellsProvider; }
        }

        protected override int AxisSpan
        {
            get { return ColumnSpan; }
        }

        protected internal override void OnCellClick()
        {
            base.OnCellClick();
            Grid.OnColumnHeaderCellClick(this);
        }
    }

    /// <summary>
    /// A header cell of the row axis: its Row is the first data row it covers on screen, its Column
    /// a row header column; RealRow and RealRowSpan give the whole run of data rows of its member.
    /// </summary>
    public class PivotRowHeaderCell : PivotHeaderCell
    {
        public PivotDataRow RealRow
        {
            get
            {
                int span;
                return GridLayout.GetRealRow(Member, MemberIndex, IsFake && !Grid.AllowCompactLayout, IsFake && Grid.AllowCompactLayout, out span);
            }
        }

        public int RealRowSpan
        {
            get
            {
                int span;
                GridLayout.GetRealRow(Member, MemberIndex, IsFake && !Grid.AllowCompactLayout, IsFake && Grid.AllowCompactLayout, out span);
                return span;
            }
        }

        /// <summary>Gets the number of data rows that selecting or hiding this cell covers.</summary>
        public int RealRowSpanSelect
        {
            get
            {
                int span;
                GridLayout.GetRealRowSelect(Member, MemberIndex, out span);
                return span;
            }
        }

        protected override PivotGridCellControlBase CreateInstanceOfRecyclingElement()
        {
            return new PivotHeaderCellControl();
        }

        protected override AxisProvider AxisProvider
        {
            get { return GridLayout.RowHeaderCellsProvider; }
        }

        protected override int AxisSpan
        {
            get { return RowSpan; }
        }

        protected internal override void OnCellClick()
        {
            base.OnCellClick();
            Grid.OnHeaderCellClickSelect(this);
        }
    }
}
