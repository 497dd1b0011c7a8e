/*
 * Shows one grid cell at a time and is recycled: OnAttached binds a cell and takes its content,
 * and OnReleased drops both. Visual states are chosen by the bound cell's EnsureCurrentState and
 * re-run when the template is applied. Mouse input goes back to the cell, the cell's data row
 * hover flag and the enclosing panel. A click needs a left-button press and release on the same
 * control without leaving it. PivotCellControl can also hold the grid's text editor in place of
 * the value and keeps it there while its cell is editing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// The control that shows a cell (recycled between cells): content from the cell, visual
    /// states set by the cell, mouse input handed to the cell and its panel.
    /// </summary>
    public abstract class PivotGridCellControlBase : ContentControl
    {
        /// <summary>
        /// Set on left-button down and cleared on leave or on the release that raises the click.
        /// </summary>
        private bool _isPressed;

        public PivotGridCellBase Cell { get; private set; }

        protected internal virtual void OnAttached(PivotGridCellBase cell)
        {
            Cell = cell;
            EnsureContent();
        }

        protected internal virtual void OnReleased(PivotGridCellBase cell)
        {
            Cell = null;
            // Clearing the content keeps a recycled control from showing the previous cell's
            // value.
            Content = null;
        }

        protected internal virtual void EnsureContent()
        {
            Content = Cell == null ? null : Cell.ResolveContent();
        }

        internal bool GoToState(string state, bool useTransitions)
        {
            // VisualStateManager returns false when the template defines no such state, for
            // example before a template is applied.
            return VisualStateManager.GoToState(this, state, useTransitions);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (Cell != null)
            {
                // States set before the template existed had nothing to act on, so the cell
                // reapplies them now.
                Cell.EnsureCurrentState();
            }
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            SetRowMouseOver(true);
            // With the left button held and a drag mode set by the earlier mouse down, entering
            // this cell extends the drag selection to it.
            if (Cell != null && Cell.Grid != null && e.LeftButton == MouseButtonState.Pressed && Cell.Grid.DragSelectType != PivotDragSelectType.None)
            {
                Cell.OnCellDragging(Cell.Grid.DragSelectType);
            }

            var panel = OwnerPanel;
            if (Cell != null && panel != null)
            {
                panel.InternalCellMouseEnter(Cell);
            }
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            // Leaving cancels a pending click, so a press here followed by a release elsewhere
            // clicks nothing.
            _isPressed = false;
            SetRowMouseOver(false);
            var panel = OwnerPanel;
            if (Cell != null && panel != null)
            {
                panel.InternalCellMouseLeave(Cell);
            }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // Events already handled by the base or a child are left alone.
            if (Cell == null || e.Handled)
            {
                return;
            }

            if (e.ClickCount == 2)
            {
                // A double click does not record a press, so the release that follows raises no
                // single click.
                Cell.OnCellDoubleClick();
                return;
            }

            _isPressed = true;
            if (Cell.Grid != null)
            {
                // The cell's answer becomes the grid's drag mode; a data cell answers Cell, and
                // OnMouseEnter of other controls reads this mode.
                Cell.Grid.DragSelectType = Cell.OnCellMouseDown(e);
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (_isPressed && Cell != null && !e.Handled)
            {
                _isPressed = false;
                Cell.OnCellClick();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (Cell != null)
            {
                Cell.OnCellMouseMove(e);
            }
        }

        private void SetRowMouseOver(bool isMouseOver)
        {
            // Only data cells with a data row drive the row hover flag that Row hover mode reads.
            var cell = Cell as PivotCell;
            if (cell != null && cell.DataRow != null)
            {
                cell.DataRow.IsMouseOver = isMouseOver;
            }
        }

        private PivotPanelBase OwnerPanel
        {
            get
            {
                DependencyObject parent = VisualTreeHelper.GetParent(this);
                // Walks up the visual tree to the nearest PivotPanelBase; null when the control is
                // not inside one.
                while (parent != null && !(parent is PivotPanelBase))
                {
                    parent = VisualTreeHelper.GetParent(parent);
                }

                return parent as PivotPanelBase;
            }
        }
    }

    /// <summary>Shows a data cell; holds the grid's shared editor while the cell is edited.</summary>
    [TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "MouseOver", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "NotSelected", GroupName = "SelectedStates")]
    [TemplateVisualState(Name = "Selected", GroupName = "SelectedStates")]
    [TemplateVisualState(Name = "Inactive", GroupName = "ActiveStates")]
    [TemplateVisualState(Name = "Active", GroupName = "ActiveStates")]
    [TemplateVisualState(Name = "Value", GroupName = "TotalStates")]
    [TemplateVisualState(Name = "Total", GroupName = "TotalStates")]
    public class PivotCellControl : PivotGridCellControlBase
    {
        public PivotCellControl()
        {
            // Ties the control to its default template and style.
            DefaultStyleKey = typeof(PivotCellControl);
        }

        internal void AttachEditor(TextBox editor)
        {
            // A visual element can have only one parent, so the shared editor is first taken out
            // of the control that held it.
            var oldOwner = editor.Parent as ContentControl;
            if (oldOwner != null)
            {
                oldOwner.Content = null;
            }

            var cell = Cell as PivotCell;
            var data = cell == null ? null : cell.Data as Infragistics.Olap.Data.ICell;
            // The editor starts with the raw value, not the formatted text; a missing cell or null
            // value gives an empty box.
            editor.Text = data == null || data.Value == null ? string.Empty : data.Value.ToString();
            Content = editor;
        }

        internal void DettachEditor()
        {
            // The editor is replaced only once the cell's IsEditing is false; while it is true,
            // EnsureContent keeps the editor.
            EnsureContent();
        }

        protected internal override void EnsureContent()
        {
            var cell = Cell as PivotCell;
            // While editing, refreshes such as the Data setter's would otherwise overwrite the
            // editor with the value.
            if (cell != null && cell.IsEditing && ReferenceEquals(Content, PivotCellEditController.TextEditor))
            {
                return;
            }

            base.EnsureContent();
        }
    }
}
