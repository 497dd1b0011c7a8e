/*
 * The frame subscribes to its owner's mouse and key events when it is constructed and talks to the
 * owner through IResizable, so the owner is expected to implement that interface. When idle, a
 * mouse move asks the owner to set the cursor and falls back to the frame's own size cursor. A
 * left press in the grip zone is either a double click passed to DoubleClick or, if
 * ResizingStarting agrees, the start of a drag that captures the mouse and records a start point
 * and value. A release applies the dragged value, while Escape or lost capture cancel and report
 * the start value. Unload removes every handler the constructor added.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Lets the user drag an edge of an <see cref="IResizable"/> element: near the edge named by
    /// <see cref="ResizingDirection"/> the size cursor shows, a press starts resizing, moves report the
    /// new size (the start value plus the distance dragged), the release or Escape ends it.
    /// </summary>
    public class ResizingFrame
    {
        /// <summary>
        /// Width in pixels of the grip zone at an edge: for a 100-wide owner resized at its right
        /// edge, X from 95 counts.
        /// </summary>
        internal const double GripWidth = 5;

        private readonly FrameworkElement _owner;
        private readonly IResizable _resizable;
        private bool _isResizing;
        /// <summary>
        /// Taken against the root element, like the positions read during the drag, so the distance
        /// does not depend on the owner's own coordinates.
        /// </summary>
        private Point _startPoint;
        /// <summary>
        /// The owner's size at the press, reported back on cancel.
        /// </summary>
        private double _startValue;
        /// <summary>
        /// The latest dragged size, reported to ResizeStoped when a drag ends normally.
        /// </summary>
        private double _value;

        public ResizingFrame(FrameworkElement owner)
        {
            _owner = owner;
            _resizable = owner as IResizable;
            _owner.MouseMove += Owner_MouseMove;
            // The preview event lets the frame see the press before the owner's own handlers do,
            // and mark it handled.
            _owner.PreviewMouseLeftButtonDown += Owner_MouseLeftButtonDown;
            _owner.MouseLeftButtonUp += Owner_MouseLeftButtonUp;
            _owner.LostMouseCapture += Owner_LostMouseCapture;
            _owner.KeyDown += Owner_KeyDown;
        }

        public ResizingDirection ResizingDirection { get; set; }

        /// <summary>The panel the resizing affects (the grid's data area).</summary>
        public Panel ResizingPanel { get; set; }

        public PivotColumnResizingSettings Settings { get; set; }

        public void Unload()
        {
            _owner.MouseMove -= Owner_MouseMove;
            _owner.PreviewMouseLeftButtonDown -= Owner_MouseLeftButtonDown;
            _owner.MouseLeftButtonUp -= Owner_MouseLeftButtonUp;
            _owner.LostMouseCapture -= Owner_LostMouseCapture;
            _owner.KeyDown -= Owner_KeyDown;
        }

        private bool IsAtEdge(Point p)
        {
            switch (ResizingDirection)
            {
                case ResizingDirection.Right:
                    return p.X >= _owner.ActualWidth - GripWidth;
                case ResizingDirection.Left:
                    return p.X <= GripWidth;
                case ResizingDirection.Bottom:
                    return p.Y >= _owner.ActualHeight - GripWidth;
                case ResizingDirection.Top:
                    return p.Y <= GripWidth;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Signed so that dragging outward grows the size: for Left and Top, moving toward smaller
        /// coordinates gives a positive distance.
        /// </summary>
        private double Distance(Point p)
        {
            switch (ResizingDirection)
            {
                case ResizingDirection.Right:
                    return p.X - _startPoint.X;
                case ResizingDirection.Left:
                    return _startPoint.X - p.X;
                case ResizingDirection.Bottom:
                    return p.Y - _startPoint.Y;
                case ResizingDirection.Top:
                    return _startPoint.Y - p.Y;
                default:
                    return 0;
            }
        }

        private void Owner_MouseMove(object sender, MouseEventArgs e)
        {
            if (_isResizing)
            {
                // Clamped at 0: a start value of 80 dragged 100 pixels inward ends at 0 rather
                // than -20.
                _value = System.Math.Max(0, _startValue + Distance(e.GetPosition(null)));
                _resizable.Resizing(_value);
                return;
            }

            var position = e.GetPosition(_owner);
            // The owner sets the cursor when DeterminateCursor returns true; only when it returns
            // false does the frame choose one by direction.
            if (!_resizable.DeterminateCursor(position))
            {
                bool horizontal = ResizingDirection == ResizingDirection.Left || ResizingDirection == ResizingDirection.Right;
                _owner.Cursor = IsAtEdge(position) ? (horizontal ? Cursors.SizeWE : Cursors.SizeNS) : null;
            }
        }

        private void Owner_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Presses away from the grip, or during a drag, go on to the owner untouched.
            if (_isResizing || !IsAtEdge(e.GetPosition(_owner)))
            {
                return;
            }

            if (e.ClickCount == 2)
            {
                // A double click at the grip is passed on instead of starting a drag.
                _resizable.DoubleClick(_resizable.ResizingStartValue);
                e.Handled = true;
                return;
            }

            // The owner can veto the drag, and the press then continues to the owner unhandled.
            if (!_resizable.ResizingStarting())
            {
                return;
            }

            _isResizing = true;
            _startPoint = e.GetPosition(null);
            _startValue = _value = _resizable.ResizingStartValue;
            _owner.CaptureMouse();
            _resizable.ResizeStarted();
            e.Handled = true;
        }

        private void Owner_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_isResizing)
            {
                _value = System.Math.Max(0, _startValue + Distance(e.GetPosition(null)));
                Finish(false);
                e.Handled = true;
            }
        }

        private void Owner_LostMouseCapture(object sender, MouseEventArgs e)
        {
            if (_isResizing)
            {
                // Losing capture to anything else ends the drag as a cancel.
                Finish(true);
            }
        }

        private void Owner_KeyDown(object sender, KeyEventArgs e)
        {
            if (_isResizing && e.Key == Key.Escape)
            {
                Finish(true);
                e.Handled = true;
            }
        }

        private void Finish(bool canceled)
        {
            // Cleared before releasing capture: ReleaseMouseCapture raises LostMouseCapture, and
            // with the flag still set that handler would finish the drag again as a cancel.
            _isResizing = false;
            _owner.ReleaseMouseCapture();
            // A cancel reports the start value; a normal end reports the last dragged value.
            _resizable.ResizeStoped(canceled ? _startValue : _value, canceled);
        }
    }
}
