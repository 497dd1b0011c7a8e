namespace Infragistics.Controls.Grids
{
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Represents the base class for a grid cell.
    /// </summary>
    public abstract class PivotGridCellBase : RecyclingContainer<PivotGridCellControlBase>
    {
        #region Fields

        /// <summary>
        /// Set only by the recycling callbacks and the protected setter. It is null while the cell
        /// has no realized element.
        /// </summary>
        private PivotGridCellControlBase _control;
        private Style _style;

        #endregion // Fields

        #region Properties

        /// <summary>
        /// Gets the current grid.
        /// </summary>
        public XamPivotGrid Grid
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the associated <see cref="PivotGridCellControlBase"/>.
        /// </summary>
        public PivotGridCellControlBase Control
        {
            get
            {
                return _control;
            }
            protected internal set
            {
                _control = value;
            }
        }

        /// <summary>
        /// Gets or sets the cell <see cref="Style"/>.
        /// </summary>
        public Style Style
        {
            get
            {
                return _style;
            }
            set
            {
                _style = value;
                // Setting the style takes effect at once if a control is attached. Otherwise it is
                // applied on the next attach.
                ApplyStyle();
            }
        }

        /// <summary>
        /// Gets the current grid layout.
        /// </summary>
        protected internal PivotGridLayout GridLayout
        {
            get
            {
                // Requires Grid to be set. A null Grid throws here.
                return Grid.GridLayout;
            }
        }

        /// <summary>
        /// Gets the state of the normal.
        /// </summary>
        protected internal virtual string NormalState
        {
            get
            {
                return "Normal";
            }
        }

        /// <summary>
        /// Gets the state of the mouse over.
        /// </summary>
        protected internal virtual string MouseOverState
        {
            get
            {
                return "MouseOver";
            }
        }

        #endregion // Properties

        #region Methods

        #region Protected

        #region OnElementAttached

        /// <summary>
        /// Override OnElementAttached
        /// </summary>
        /// <param name="element">The element.</param>
        protected override void OnElementAttached(PivotGridCellControlBase element)
        {
            if (element != null)
            {
                // The control must be stored before ApplyStyle, because ApplyStyle and
                // ResolveStyle read Control.
                _control = element;
                ApplyStyle();
                // The element is notified only after its style is in place.
                element.OnAttached(this);
            }
        }

        #endregion // OnElementAttached

        #region OnElementReleased

        /// <summary>
        /// Ons the element released.
        /// </summary>
        /// <param name="element">The element.</param>
        protected override void OnElementReleased(PivotGridCellControlBase element)
        {
            if (element != null)
            {
                // The element is notified while the cell still references it. Only afterwards does
                // the cell lose its control.
                element.OnReleased(this);
                _control = null;
            }
        }

        #endregion // OnElementReleased

        #region OnCellMouseDown

        /// <summary>
        /// Handles event that occurs when one of the mouse buttons is pushed down.
        /// </summary>
        /// <param name="e">Contains event data.</param>
        /// <returns>If type in return not None then control starts to drag with parameter type</returns>
        protected internal virtual PivotDragSelectType OnCellMouseDown(MouseEventArgs e)
        {
            // None means the mouse-down does not start a drag selection. Subclasses return another
            // type to start one.
            return PivotDragSelectType.None;
        }

        #endregion // OnCellMouseDown

        #region OnCellClick

        /// <summary>
        /// Called when [cell click].
        /// </summary>
        protected internal virtual void OnCellClick()
        {
        }

        #endregion // OnCellClick

        #region OnCellDoubleClick

        /// <summary>
        /// Called when [cell double click].
        /// </summary>
        protected internal virtual void OnCellDoubleClick()
        {
        }

        #endregion // OnCellDoubleClick

        #region OnCellMouseMove

        /// <summary>
        /// Handles event that occurs when a mouse pointer moves over a UIElement.
        /// </summary>
        /// <param name="e">Contains event data.</param>
        protected internal virtual void OnCellMouseMove(MouseEventArgs e)
        {
        }

        #endregion // OnCellMouseMove

        #region OnCellDragging

        /// <summary>
        /// Fires while the cell control is dragging.
        /// </summary>
        /// <param name="type">The type.</param>
        protected internal virtual void OnCellDragging(PivotDragSelectType type)
        {
        }

        #endregion // OnCellDragging

        #region EnsureCurrentState

        /// <summary>
        /// Updates visual state.
        /// </summary>
        protected internal virtual void EnsureCurrentState()
        {
        }

        #endregion // EnsureCurrentState

        #region HandleKeyDown

        /// <summary>
        /// Notifies the cell that a keydown was fired while the cell was focused.
        /// </summary>
        /// <param name="key">The key being pressed.</param>
        /// <param name="platformKey"></param>
        /// <returns>True if the input will be marked as handled and not processed further.</returns>
        protected internal virtual bool HandleKeyDown(Key key, int platformKey)
        {
            // Returning false lets the key continue to the grid's default handling.
            return false;
        }

        #endregion // HandleKeyDown

        #region ResolveContent

        /// <summary>
        /// Override for the actual content.
        /// </summary>
        /// <returns></returns>
        internal virtual object ResolveContent()
        {
            return null;
        }

        #endregion // ResolveContent

        #region ResolveStyle

        /// <summary>
        /// Resolves the style.
        /// </summary>
        /// <returns></returns>
        protected virtual Style ResolveStyle
        {
            get
            {
                // An explicitly set Style wins. Otherwise the implicit style keyed by the
                // control's type is looked up, which requires a non-null Control.
                if (this.Style != null)
                {
                    return this.Style;
                }

                return this.Control.FindResource(this.Control.GetType()) as Style;
            }
        }

        #endregion // ResolveStyle

        #region ApplyStyle

        /// <summary>
        /// Applies the style.
        /// </summary>
        protected internal void ApplyStyle()
        {
            if (this.Control != null)
            {
                Style style = this.ResolveStyle;

                // The style is reassigned only when it differs, which avoids needless template
                // reapplication.
                if (this.Control.Style != style)
                {
                    // Visual state is refreshed before the new style is assigned.
                    EnsureCurrentState();

                    this.Control.Style = style;
                }
            }
        }

        #endregion // ApplyStyle

        #endregion // Protected

        #endregion // Methods
    }
}
