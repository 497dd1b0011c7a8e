using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Base class of row.
    /// </summary>
    public abstract class PivotRowBase : RecyclingContainer<PivotCellsPanel>
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PivotRowBase"/> class.
        /// </summary>
        /// <param name="gridLayout">Grid layout manager.</param>
        protected internal PivotRowBase(PivotGridLayout gridLayout)
        {
            GridLayout = gridLayout;
            IsHeightSetFromUser = false;
        }

        #endregion

        #region Fields

        private double _heightInternal;
		/// <summary>
		/// -1 means no height has been set yet; the setter rejects negatives, so a user value is
		/// never -1.
		/// </summary>
		private double _height = -1;

        #endregion

        #region Public methods

		/// <summary>
		/// Gets a value indicating whether it is possible to select row in row panel or not.
		/// </summary>
		/// <remarks>
		/// This property should be overrited in dived class and return true or false whether it is possible to select row in row panel or not.
		/// </remarks>
		public virtual bool AllowSelection
        {
            get { return false; }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the <see cref="PivotGridLayout"/> associated with this instance.
        /// </summary>
        public PivotGridLayout GridLayout { get; private set; }

        /// <summary>
        /// Gets mouse over state.
        /// </summary>
        /// <remarks>
        /// This property is not supported and reserved for internal usage.
        /// </remarks>
        public bool IsMouseOver { get; protected internal set; }

        /// <summary>
        /// Gets active state.
        /// This property indicates selected state for row axis in PivotGrid.
        /// </summary>
        /// <remarks>
        /// This property is not supported and reserved for internal usage.
        /// </remarks>      
        public bool IsActive { get; protected internal set; }

        /// <summary>
        /// Gets the <see cref="PivotCellsPanel"/> associated with this instance.
        /// </summary>
        /// <remarks>
        /// This property is not supported and reserved for internal usage.
        /// </remarks>
        public PivotCellsPanel Control { get; protected set; }

		/// <summary>
		/// Gets or sets the height of row.
		/// </summary>
		/// <remarks>
		/// Height should be a positive double value.
		/// </remarks>
		public double Height
		{
			get
			{
				return HeightInternal;
			}
			set
			{
				// Negative values are ignored with no exception.
				if (value >= 0.0)
				{
                    // Setting the same value again raises no notification and does not mark the
                    // height as user-set.
                    if (_height != value)
                    {
                        // From here on HeightInternal returns this value instead of the measured
                        // height.
                        IsHeightSetFromUser = true;
                        _height = value;

                        OnPropertyChanged("Height");
                        GridLayout.Grid.InvalidateScrollPanel();
                    }
				}
			}
		}

        /// <summary>
        /// Gets the visible cells of the row.
        /// </summary>
        /// <remarks>
        /// This property is not supported and reserved for internal usage.
        /// </remarks>
        protected internal virtual PivotCellCollection VisibleCells
        {
            get { return null; }
        }

        /// <summary>
        /// This property is not supported and reserved for internal usage.
        /// </summary>
        protected internal virtual PivotRowHoverType ResolveRowHover
        {
            get { return PivotRowHoverType.None; }
        }

        #endregion

        #region Internal Methods
        
		internal virtual bool IsHeightSetFromUser
		{
			get;
			set;
		}

        internal virtual double HeightInternal
        {
            get
            {
                // The measured height is used until a user height is set; after that the user
                // value always wins.
                var returnValue = IsHeightSetFromUser == false ? _heightInternal : _height;

                return returnValue;
            }
            set
            {
                // Writes to the measured height still notify as "Height" even when a user value is
                // the one being returned.
                if (_heightInternal != value)
                {
                    _heightInternal = value;
                    OnPropertyChanged("Height");
                }
            }
        }

        internal int Index { get; set; }
        #endregion

        #region Methods
		/// <summary>
		/// Creates new instance of the <see cref="PivotCellsPanel"/> class.
		/// </summary>
		/// <returns>An instance of the <see cref="PivotCellsPanel"/> class.</returns>
		protected override PivotCellsPanel CreateInstanceOfRecyclingElement()
		{
			return new PivotCellsPanel();
		}
	    #endregion
	}

	/// <summary>
	/// Data row in XamPivotGrid.
	/// </summary>
	public class PivotDataRow : PivotRowBase, IPivotSelectableItem, IDisposable
	{
		#region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PivotDataRow"/> class.
        /// </summary>
        /// <param name="gridLayout">Grid layout manager.</param>
        protected internal PivotDataRow(PivotGridLayout gridLayout)
            : base(gridLayout)
        {
            _isVisible = true;
        }

		#endregion

        #region Fields

        private PivotCellCollection _cells;
        private bool _isSelected;
        private bool _isVisible;
        private bool _isTotalSet;
        private bool _isTotal;

        #endregion

        #region Properties

		/// <summary>
		/// Gets a value indicating whether it is possible to select row in row panel or not.
		/// </summary>
		/// <remarks>
		/// This property should be overrited in dived class and return true or false whether it is possible to select row in row panel or not.
		/// </remarks>
		public override bool AllowSelection
        {
            get { return true; }
        }

        /// <summary>
        /// Gets the collection of <see cref="PivotCell"/>s.
        /// </summary>
        public virtual PivotCellCollection Cells
        {
            // Created on first use against the layout's columns; Dispose only disposes the
            // collection if it was created.
            get { return _cells ?? (_cells = new PivotCellCollection(this, GridLayout.Columns)); }
        }

        /// <summary>
        /// Gets read-only data collection for this row.
        /// </summary>
        public System.Collections.ObjectModel.Collection<Infragistics.Olap.Data.ICell> Data
        {
            get
            {
                // A new collection is built on every read, so changes to it do not reach the
                // result.
                var result = new System.Collections.ObjectModel.Collection<Infragistics.Olap.Data.ICell>();
                // With no column axis the collection comes back empty.
                if (GridLayout.Result.ColumnAxis != null)
                {
                    var cells = GridLayout.Result.Cells;
                    for (var i = 0; i < GridLayout.Result.ColumnAxis.Tuples.Count; i++)
                    {
                        // Cells are addressed as [row Index, column i], so Index must match this
                        // row's position on the row axis.
                        var cell = cells[Index, i];
                        result.Add(cell);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this row is a total row.
        /// </summary>
        public bool IsTotal
        {
            get
            {
                // Worked out once and cached; a later change in the layout's totals is not picked
                // up by this row.
                if (_isTotalSet == false)
                {
                    _isTotalSet = true;
                    _isTotal = GridLayout.RowHeaderCellsProvider.IsTotal(GridLayout.Grid.DataRows.IndexOf(this));
                }
                return _isTotal;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the row is selected in PivotGrid.
        /// </summary>
        public virtual bool IsSelected
        {
            get { return _isSelected; }
            set 
            {
                // Setting true or false goes through the grid's selection logic instead of setting
                // the field; the field changes through SetSelected.
                if (value)
                {
                    GridLayout.Grid.SelectRow(this, PivotInvokeAction.Code, 1);
                }
                else
                {
                    GridLayout.Grid.UnselectRow(this);
                }
            }
        }

		/// <summary>
		/// Gets or sets a value indicating whether the row is visible in PivotGrid.
		/// </summary>
		/// <remarks>
		/// Hidden rows are kept in the grid layout's collection of hidden rows.
		/// </remarks> 
		public bool IsVisible
		{
			get
			{
				return _isVisible;
			}
			set
			{
				if (_isVisible != value)
				{
					// The change goes ahead only when OnRowVisibilityChanging returns false; true
					// blocks it and no event is raised.
					if (GridLayout.Grid.OnRowVisibilityChanging(this) == false)
					{
                        _isVisible = value;

						OnPropertyChanged("IsVisible");
						GridLayout.Grid.OnRowVisibilityChanged(this);

						// Scroll indexes are rebuilt before the panel is invalidated, because
						// scroll positions depend on which rows are hidden.
						GridLayout.UpdateRowRealScollIndexies();
						GridLayout.Grid.InvalidateScrollPanel();

						// HiddenRows is updated last, after the changed event, so handlers still
						// see the old hidden list.
						if (value)
						{
							GridLayout.HiddenRows.Remove(this);
						}
						else
						{
							GridLayout.HiddenRows.Add(this);
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets the ITuple associated with this instance.
		/// </summary>
		public Infragistics.Olap.Data.ITuple Tuple
		{
			get;
			internal set;
		}

        /// <summary>
        /// Gets the header text.
        /// </summary>
        public string HeaderText
        {
            get
            {
                var headerText = string.Empty;

                if (Tuple != null)
                {
                    foreach (var member in Tuple.Members)
                    {
                        headerText += member.Caption + "/";
                    }
                    // Drops the trailing slash; captions "2010" and "Q1" give "2010/Q1".
                    if (headerText != string.Empty)
                    {
                        headerText = headerText.Substring(0, headerText.Length - 1);
                    }
                }

                return headerText;
            }
        }

        #endregion

        #region Overridden Properties

        /// <summary>
        /// Gets the visible cells of the row.
        /// </summary>
        /// <remarks>
        /// This property is not supported and reserved for internal usage.
        /// </remarks>
        protected internal override PivotCellCollection VisibleCells
        {
            get
            {
                return Cells;
            }
        }

        /// <summary>
        /// This property is not supported and reserved for internal usage.
        /// </summary>
        protected internal override PivotRowHoverType ResolveRowHover
        {
            get
            {
                return GridLayout.Grid.RowHover;
            }
        }

        #endregion

        #region Private Methods

        internal override bool IsHeightSetFromUser
		{
			get
			{
				// A hidden row is always treated as user-sized, so the base getter takes the
				// stored user height.
				if (IsVisible == false)
					return true;
				return base.IsHeightSetFromUser;
			}
			set { base.IsHeightSetFromUser = value; }
		}

		internal override double HeightInternal
		{
			get
			{
				if (IsVisible == false)
				{
					PivotDataRow parentRow = null;
					// Row 0 has no parent, so a hidden first row is 1 high unless the DoNotExpand
					// setting is used.
					if (Index > 0)
						parentRow = GridLayout.Rows[Index - 1];
                    // A hidden row is 0 high with DoNotExpand or when the row before it is hidden
                    // too; otherwise it is 1 high.
                    if (GridLayout.Grid.HiddenAxisSettings.HiddenAxis == PivotHiddenAxis.DoNotExpand || (parentRow != null && !parentRow.IsVisible))
						return 0;
					return 1;
				}
				return base.HeightInternal;
			}
			set { base.HeightInternal = value; }
		}

		/// <summary>
		/// Is called when element attached.
		/// </summary>
		/// <param name="element">Arrached element.</param>
		protected override void OnElementAttached(PivotCellsPanel element)
		{
			Control = element;
			Control.OnAttached(this);
		}

		/// <summary>
		/// Is called when element releasing.
		/// </summary>
		/// <param name="element">Releasing element</param>
		protected override bool OnElementReleasing(PivotCellsPanel element)
		{
			// The panel of a row whose cell is being edited is kept and not recycled, so the
			// editor is not lost.
			if (PivotCellEditController.CurrentEditCell != null && PivotCellEditController.CurrentEditCell.IsEditing && ReferenceEquals(element.Row, PivotCellEditController.CurrentEditCell.DataRow))
			{
				return false;
			}

			return base.OnElementReleasing(element);
		}

		/// <summary>
		/// Is called when element released.
		/// </summary>
		/// <param name="element">Released element.</param>
		protected override void OnElementReleased(PivotCellsPanel element)
		{
			if (element != null)
			{
				Control = null;
				element.OnReleased();
			}
		}

        internal void SetIsVisibleSilent(bool value)
        {
            // Changes visibility with no events, no HiddenRows update and no scroll refresh.
            _isVisible = value;
        }

		#endregion

		#region Internal Methods

        internal Infragistics.Olap.Data.ICell GetDataCell(int index)
        {
            // Same [row, column] addressing as Data; the index is the column position.
            return GridLayout.Result.Cells[Index, index];
        }

		#endregion

		#region IPivotSelectableItem	Members

		/// <summary>
		/// Sets selection state in the simplest sense.
		/// </summary>
		/// <param name="isSelected">Boolean value that indicates whether the item is being selected or not.</param>
		/// <remarks>
		/// Unlike the IsSelected property, this method does not run the grid's selection logic.
		/// </remarks>
		protected internal virtual void SetSelected(bool isSelected)
		{
			// Sets only the flag and repaints, with no selection events.
			_isSelected = isSelected;
			GridLayout.Grid.InvalidateScrollPanel();
		}

		bool IPivotSelectableItem.IsSelected
		{
			get
			{
				return IsSelected;
			}
			set
			{
				IsSelected = value;
			}
		}

		void IPivotSelectableItem.SetSelected(bool isSelected)
		{
			SetSelected(isSelected);
		}

		#endregion

		#region IDisposable implementation

		/// <summary>
		/// Releases all resources used by this instance.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (_cells != null)
			{
				_cells.Dispose();
			}
		}

		/// <summary>
		/// Releases all resources used by this instance.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion
	}

    /// <summary>
    /// Represents a collection of <see cref="PivotDataRow"/> objects.
    /// </summary>
    public class PivotDataRowCollection : Infragistics.Collections.CollectionBase<PivotDataRow>
    {
	    private readonly PivotGridLayout _owner;

        /// <summary>
        /// Initializes a new instance of the <see cref="PivotDataRowCollection"/> class.
        /// </summary>
        /// <param name="owner">Grid layout.</param>
        public PivotDataRowCollection(PivotGridLayout owner)
        {
	        _owner = owner;
        }

        /// <summary>
        /// Removes all elements from the collection. Reserved for internal usage.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void Clear()
        {
            base.Clear();
        }
        #region Base class overrides

        /// <summary>
        /// Gets a <see cref="PivotDataRow"/> at specified index
        /// </summary>
        /// <param name="index">Index the element is requested for.</param>
        /// <returns>The object</returns>
        protected override PivotDataRow GetItem(int index)
        {
            var returnValue = base.GetItem(index);
            if (returnValue == null)
            {
                // Rows are created on first access and stored silently, so reading the collection
                // raises no change events.
                returnValue = new PivotDataRow(_owner){Index = index};
                if (_owner.Result != null)
                {
                    // Assumes RowAxis is not null whenever Result is set; GetCount checks both.
                    returnValue.Tuple = _owner.Result.RowAxis.Tuples[index];
                }
                AddItemSilently(index, returnValue);
                return returnValue;
            }
            
            return returnValue;
        }

        /// <summary>
        /// Gets the number of elements contained in the collection.
        /// </summary>
        /// <returns>The number of elements in the collection as an integer.</returns>
        protected override int GetCount()
        {
	        // No result or no row axis means an empty collection.
	        if (_owner.Result == null || _owner.Result.RowAxis == null)
	        {
		        return 0;
	        }
		    return _owner.Result.RowAxis.Tuples.Count;
        }

        #endregion //Base class overrides
    }
}
