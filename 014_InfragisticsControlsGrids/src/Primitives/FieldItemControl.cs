using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Input;
using Infragistics.Controls.Grids.AutomationPeers;
using Infragistics.Olap;
using Infragistics.Olap.Internal;
using Infragistics.Controls.Grids.AlternateRiaSupport;

namespace Infragistics.Controls.Grids.Primitives
{
	/// <summary>
    /// Represents an item that is presented in <see cref="FieldsDropAreaControl"/>.
    /// </summary>
    public class FieldItemControl : ContentControl, ICommandTarget
    {

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FieldItemControl"/> class.
        /// </summary>
        public FieldItemControl()
        {
            this.DefaultStyleKey = typeof(FieldItemControl);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (Owner != null)
            {
                // Items that are measure list view models are put into the Hidden visual state
                // when the template is applied.
                object item = Owner.ItemContainerGenerator.ItemFromContainer(this);
                if (item is IMeasureListViewModel)
                {
                    GoToState(Hidden, false);
                }
            }
        }

        /// <summary>
        /// Invoked when an unhandled <see cref="E:System.Windows.UIElement.MouseEnter"/> routed event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.Input.MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            // The base MouseEnter handling is not called. This only switches the visual state.
            GoToState(MouseOverState, false);
        }

        /// <summary>
        /// Invoked when an unhandled <see cref="E:System.Windows.UIElement.MouseLeave"/> routed event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.Input.MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            GoToState(NormalState, false);
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new FieldItemControlAutomationPeer(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set by the owning drop area when it prepares this container. It is null for an item that
        /// was not prepared by one.
        /// </summary>
        internal FieldsDropAreaControl Owner { get; set; }

        #endregion

        #region Methods

        internal bool GoToState(string state, bool transition)
        {
            return VisualStateManager.GoToState(this, state, transition);
        }

        protected virtual bool SupportsCommand(ICommand command)
        {
            // Only the remove-filter-cell command is handled by default. Subclasses can widen
            // this.
            return command is RemoveFilterCellCommand;
        }

        protected virtual object GetParameter(CommandSource source)
        {
            // fire the RemoveFilterCellCommand with itself as the parameter
            if (source.Command is RemoveFilterCellCommand)
            {
                return this;
            }

            return null;
        }
        #endregion

        #region Protected members

        /// <summary>
        /// Visual state names are virtual, so derived templates can use different state names.
        /// </summary>
        protected internal virtual string NormalState
        {
            get { return "Normal"; }
        }

        protected internal virtual string MouseOverState
        {
            get { return "MouseOver"; }
        }

        protected internal virtual string Hidden
        {
            get { return "Hidden"; }
        }
        #endregion

        #region ICommandTarget Members

        bool ICommandTarget.SupportsCommand(ICommand command)
        {
            return SupportsCommand(command);
        }

        object ICommandTarget.GetParameter(CommandSource source)
        {
            return this.GetParameter(source);
        }

        #endregion
    }
}
