using Infragistics.Olap;
using Infragistics.Olap.Data;
namespace Infragistics.Controls.Grids
{
    using System.Windows;
    using System.Windows.Media;
    using System.Collections.ObjectModel;
    using Infragistics.Olap.Data;
    using Infragistics.Controls.Grids.Primitives;
    using Infragistics.Shared;

    using CommandSourceCollection = Infragistics.CommandSourceCollection;

    /// <summary>
    /// Represents <see cref="PivotGridCellBase"/> that is associated with header element.
    /// </summary>
    public abstract class PivotHeaderCell : PivotCellBase
    {
        #region Fields

        private bool _isExpanded;
        private bool _isToggleVisible;
        private PivotHeaderCell _parentCell;

        #endregion // Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PivotHeaderCell"/> class.
        /// </summary>
        protected PivotHeaderCell()
        {
            // Spans default to one row and one column.
            this.RowSpan = 1;
            this.ColumnSpan = 1;
        }

        #endregion // Constructor

        #region Public Properties

        #region RowSpan

        /// <summary>
        /// Gets or sets the span of the row.
        /// </summary>
        /// <value>The span of the row.</value>
        public int RowSpan
        {
            get;
            set;
        }


        #endregion // RowSpan

        #region ColumnSpan

        /// <summary>
        /// Gets or sets the span of the column.
        /// </summary>
        /// <value>The span of the column.</value>
        public int ColumnSpan
        {
            get;
            set;
        }


        #endregion // ColumnSpan

        #region ParentCell

        /// <summary>
        /// Gets the parent cell.
        /// </summary>
        /// <value>The parent cell.</value>
        public PivotHeaderCell ParentCell
        {
            get
            {
                // Only a non-null parent is cached. A null result is queried again from the axis
                // provider on every access.
                if (this._parentCell != null)
                {
                    return this._parentCell;
                }
                else
                {
                    this._parentCell = this.AxisProvider.GetParentCell(this);
                    return this._parentCell;
                }
            }
        }


        #endregion // ParentCell

        #region Children

        /// <summary>
        /// Gets the children.
        /// </summary>
        /// <value>The children.</value>
        public Collection<PivotHeaderCell> Children
        {
            get
            {
                // Not cached. Each access asks the axis provider again.
                return this.AxisProvider.GetChildren(this);
            }
        }


        #endregion // Children

        #region IsExpanded

        /// <summary>
        /// Gets or sets a value indicating whether this instance is expanded.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is expanded; otherwise, <c>false</c>.
        /// </value>
        public bool IsExpanded
        {
            get
            {
                return this._isExpanded;
            }
            set
            {
                if (this._isExpanded != value)
                {
                    // A true result from OnAxisExpansionChanging cancels the change. The stored
                    // value, data source and events are then left untouched.
                    if (!this.Grid.OnAxisExpansionChanging(this))
                    {
                        // The field is set before the data source is switched and the events are
                        // raised, so handlers see the new value.
                        _isExpanded = value;

                        var olapGrid = Grid.DataSource;

                        if (olapGrid != null && Member != null)
                            olapGrid.SwitchAxisMember(Member);

                        OnPropertyChanged("IsExpanded");

                        this.Grid.OnAxisExpansionChanged(this);
                    }
                    else
                    {
                        if (this.Control != null && this.Control is PivotHeaderCellControl)
                        {
                            (Control as PivotHeaderCellControl).IsExpanded = !value;
                        }
                    }
                }
            }
        }


        #endregion // IsExpanded

        #region IsToggleVisible

        /// <summary>
        /// Gets or sets a value indicating whether this instance is toggle visible.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is toggle visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsToggleVisible
        {
            get
            {
                return this._isToggleVisible;
            }
            set
            {
                // PropertyChanged is raised even when the value does not change.
                this._isToggleVisible = value;

                this.OnPropertyChanged("IsToggleVisible");
            }
        }

        #endregion // IsToggleVisible

        #endregion // Public Properties

        #region Properties

        #region AxisProvider

        /// <summary>
        /// Gets the axis provider.
        /// </summary>
        /// <value>The axis provider.</value>
        protected abstract AxisProvider AxisProvider
        {
            get;
        }


        #endregion // AxisProvider

        #region Member

        /// <summary>
        /// Gets or sets the member.
        /// </summary>
        /// <value>The member.</value>
        public IMember Member
        {
            get;
            set;
        }

        #endregion // Member

        #region MemberIndex

        /// <summary>
        /// Gets or sets the index of the member.
        /// </summary>
        /// <value>The index of the member.</value>
        internal int MemberIndex
        {
            get;
            set;
        }

        #endregion // MemberIndex

        #region IsFake

        /// <summary>
        /// Gets or sets a value indicating whether this instance is fake.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is fake; otherwise, <c>false</c>.
        /// </value>
        internal bool IsFake
        {
            get;
            set;
        }

        #endregion // IsFake
        #region AxisSpan

        /// <summary>
        /// Gets the axis span of the cell.
        /// </summary>
        /// <value>The span that this cell has on the axis.</value>
        protected abstract int AxisSpan
        {
            get;
        }
        #endregion // AxisSpan

        #endregion // Properties

        #region Overrides

        #region ToString

        /// <summary>
        /// Returns the caption of current <see cref="Member"/>.
        /// </summary>
        /// <returns>The caption of current <see cref="Member"/>.</returns>
        public override string ToString()
        {
            if (this.Member != null)
            {
                return this.Member.Caption;
            }
            else
            {
                return string.Empty;
            }
        }

        #endregion // ToString

        #region ResolveContent

        /// <summary>
        /// Override for the actual content.
        /// </summary>
        /// <returns></returns>
        internal override object ResolveContent()
        {
            return this.Member;
        }

        #endregion // ResolveContent

        #region EnsureCurrentState

        /// <summary>
        /// Updates visual state.
        /// </summary>
        protected internal override void EnsureCurrentState()
        {
            if (this.Control != null)
            {
                // Two independent state groups are set: indicator visibility, and summary total
                // versus value.
                if (this.IsToggleVisible)
                {
                    VisualStateManager.GoToState(this.Control,
                        "IndicatorVisible", false);
                }
                else
                {
                    VisualStateManager.GoToState(this.Control,
                        "IndicatorCollapsed", false);
                }

                // A cell spanning more than one axis slot with no toggle is shown as a summary
                // total.
                if (this.AxisSpan > 1 && !this.IsToggleVisible)
                {
                    VisualStateManager.GoToState(this.Control,
                        "SummaryTotal", false);
                }
                else
                {
                    VisualStateManager.GoToState(this.Control,
                        "SummaryValue", false);
                }
            }
        }

        #endregion // EnsureCurrentState

        #region OnCellClick

        /// <summary>
        /// Called when [cell click].
        /// </summary>
        protected internal override void OnCellClick()
        {
            this.Grid.OnHeaderCellClicked(this);
        }

        #endregion // OnCellClick

        #endregion // Overrides

        #region Methods

        #region Internal

        #region SetIsExpanded

        internal void SetIsExpandedSilence(bool value)
        {
	        // Sets the flag without the cancellable event, the data source switch or change
	        // notification.
	        _isExpanded = value;
        }

        #endregion // SetIsExpanded

        #region OnMouseEnter

        /// <summary>
        /// Called when [mouse enter].
        /// </summary>
        protected internal virtual void OnMouseEnter()
        {
            this.EnsureMouseOverState();
        }

        #endregion // OnMouseEnter

        #region EnsureMouseOverState

        internal void EnsureMouseOverState()
        {
            if (this.Control != null)
            {
                PivotHeaderCellControl control = (PivotHeaderCellControl)this.Control;
                // Mouse-over shows only when the control does not allow user resizing and no
                // column resize is in progress.
                if (!control.AllowUserResizing && control.IsMouseOverInternal && !this.Grid.IsColumnResizing)
                {
                    Control.GoToState(MouseOverState, true);
                }
                else
                {
                    Control.GoToState(NormalState, true);
                }
            }
        }

        #endregion // EnsureMouseOverState

        #region OnMouseLeave

        /// <summary>
        /// Called when [mouse leave].
        /// </summary>
        protected internal virtual void OnMouseLeave()
        {
            // Requires an attached Control.
            this.Control.GoToState(NormalState, false);
        }

        #endregion // OnMouseLeave

        #region IsObjectFromHeadeCell

        internal static bool IsObjectFromHeadeCell(DependencyObject root, object originalSource)
        {
            // Same upward walk as the editor's check: visual parent first, logical parent when
            // there is none.
            var dObject = originalSource as DependencyObject;

            while (dObject != null)
            {
                if (ReferenceEquals(dObject, root))
                {
                    return true;
                }

                var parentDo = VisualTreeHelper.GetParent(dObject);

                if (parentDo == null)
                {
                    var fe = dObject as FrameworkElement;

                    if (fe != null)
                    {
                        parentDo = fe.Parent;
                    }
                }

                dObject = parentDo;
            }

            return false;
        }

        #endregion // IsObjectFromHeadeCell

        #region IsObjectAttachedSelectCommand

        /// <summary>
        /// Searches the descendants depth first, not originalSource itself. It returns on the first
        /// element whose single command or command collection holds a PivotSelectHeaderCommand.
        /// </summary>
        internal static bool IsObjectAttachedSelectCommand(DependencyObject originalSource)
        {
            if (originalSource == null)
                return false;
            int count = VisualTreeHelper.GetChildrenCount(originalSource);

            for (int i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(originalSource, i);

                if (CheckForSelectCommand(child as FrameworkElement))
                    return true;

                if (VisualTreeHelper.GetChildrenCount(child) > 0 && IsObjectAttachedSelectCommand(child))
                {
                    return true;
                }
            }

            return false;
        }

        static bool CheckForSelectCommand(FrameworkElement source)
        {
            if (source != null)
            {
                var commandSource = Commanding.GetCommand(source);

                if (commandSource != null &&
                    commandSource.Command is PivotSelectHeaderCommand)
                {
                    return true;
                }

                CommandSourceCollection commandSources = Commanding.GetCommands(source);

                if (commandSources != null)
                {
                    foreach (var item in commandSources)
                    {
                        if (item.Command is PivotSelectHeaderCommand)
                            return true;
                    }
                }
            }
            return false;
        }

        #endregion // IsObjectAttachedSelectCommand

        #endregion // Internal

        #endregion // Methods
    }
}
