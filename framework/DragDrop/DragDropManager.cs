using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Infragistics.DragDrop
{
    /// <summary>
    /// Runs drag and drop between elements carrying a <see cref="DragSource"/> and elements carrying
    /// a <see cref="DropTarget"/>: a left-button press and a move past the system drag distance
    /// start the drag, the mouse is captured, the drop target under the pointer is found by hit
    /// testing, and releasing the button drops (or cancels when no target is under it).
    /// </summary>
    public static class DragDropManager
    {
        /// <summary>
        /// Identifies the DragSource attached property.
        /// </summary>
        public static readonly DependencyProperty DragSourceProperty =
            DependencyProperty.RegisterAttached("DragSource", typeof(DragSource), typeof(DragDropManager),
                new PropertyMetadata(null, OnDragSourceChanged));

        /// <summary>
        /// Identifies the DropTarget attached property.
        /// </summary>
        public static readonly DependencyProperty DropTargetProperty =
            DependencyProperty.RegisterAttached("DropTarget", typeof(DropTarget), typeof(DragDropManager),
                new PropertyMetadata(null));

        private static UIElement _pressedElement;
        private static Point _pressPoint;
        private static UIElement _dragged;
        private static UIElement _currentTarget;
        private static object _data;

        /// <summary>
        /// Gets whether a drag is in progress.
        /// </summary>
        public static bool IsDragging
        {
            get { return _dragged != null; }
        }

        public static DragSource GetDragSource(DependencyObject element)
        {
            return (DragSource)element.GetValue(DragSourceProperty);
        }

        public static void SetDragSource(DependencyObject element, DragSource value)
        {
            element.SetValue(DragSourceProperty, value);
        }

        public static DropTarget GetDropTarget(DependencyObject element)
        {
            return (DropTarget)element.GetValue(DropTargetProperty);
        }

        public static void SetDropTarget(DependencyObject element, DropTarget value)
        {
            element.SetValue(DropTargetProperty, value);
        }

        private static void OnDragSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UIElement element = d as UIElement;
            if (element == null)
                return;

            element.PreviewMouseLeftButtonDown -= Element_MouseLeftButtonDown;
            element.MouseMove -= Element_MouseMove;
            element.MouseLeftButtonUp -= Element_MouseLeftButtonUp;
            element.LostMouseCapture -= Element_LostMouseCapture;

            if (e.NewValue != null)
            {
                element.PreviewMouseLeftButtonDown += Element_MouseLeftButtonDown;
                element.MouseMove += Element_MouseMove;
                element.MouseLeftButtonUp += Element_MouseLeftButtonUp;
                element.LostMouseCapture += Element_LostMouseCapture;
            }
        }

        private static void Element_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _pressedElement = (UIElement)sender;
            _pressPoint = e.GetPosition(null);
        }

        private static void Element_MouseMove(object sender, MouseEventArgs e)
        {
            UIElement element = (UIElement)sender;

            if (_dragged == null)
            {
                if (_pressedElement != element || e.LeftButton != MouseButtonState.Pressed)
                    return;

                Vector moved = e.GetPosition(null) - _pressPoint;
                if (System.Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance &&
                    System.Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
                    return;

                DragSource source = GetDragSource(element);
                if (source == null || !source.IsDraggable)
                    return;

                FrameworkElement fe = element as FrameworkElement;
                DragDropStartEventArgs start = new DragDropStartEventArgs();
                start.DragSource = element;
                start.Data = source.DataObject ?? (fe != null ? fe.DataContext : null);
                source.OnDragStart(start);
                if (start.Cancel)
                {
                    _pressedElement = null;
                    return;
                }

                _dragged = element;
                _data = start.Data;
                _currentTarget = null;
                element.CaptureMouse();
                e.Handled = true;
            }

            if (_dragged != element)
                return;

            UIElement target = FindDropTarget(element, e);
            if (target != _currentTarget)
            {
                if (_currentTarget != null)
                {
                    DragDropEventArgs leave = CreateArgs<DragDropEventArgs>(_currentTarget);
                    GetDragSource(element).OnDragLeave(leave);
                    GetDropTarget(_currentTarget).OnDragLeave(leave);
                }

                _currentTarget = target;

                if (_currentTarget != null)
                {
                    DragDropEventArgs enter = CreateArgs<DragDropEventArgs>(_currentTarget);
                    GetDragSource(element).OnDragEnter(enter);
                    GetDropTarget(_currentTarget).OnDragEnter(enter);
                }
            }

            if (_currentTarget != null)
            {
                DragDropEventArgs over = CreateArgs<DragDropEventArgs>(_currentTarget);
                GetDragSource(element).OnDragOver(over);
                GetDropTarget(_currentTarget).OnDragOver(over);
            }
        }

        private static void Element_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _pressedElement = null;
            if (_dragged != sender)
                return;

            UIElement element = _dragged;
            DragSource source = GetDragSource(element);
            UIElement target = _currentTarget;

            EndDrag();

            if (source == null)
                return;

            if (target != null)
            {
                DropEventArgs drop = CreateArgs<DropEventArgs>(element, target);
                GetDropTarget(target).OnDrop(drop);
                source.OnDrop(drop);
            }
            else
            {
                source.OnDragCancel(CreateArgs<DragDropEventArgs>(element, null));
            }

            source.OnDragEnd(CreateArgs<DragDropEventArgs>(element, target));
            e.Handled = true;
        }

        private static void Element_LostMouseCapture(object sender, MouseEventArgs e)
        {
            if (_dragged != sender)
                return;

            UIElement element = _dragged;
            DragSource source = GetDragSource(element);
            EndDrag();

            if (source != null)
            {
                source.OnDragCancel(CreateArgs<DragDropEventArgs>(element, null));
                source.OnDragEnd(CreateArgs<DragDropEventArgs>(element, null));
            }
        }

        private static void EndDrag()
        {
            UIElement element = _dragged;
            _dragged = null;
            _currentTarget = null;
            if (element != null && element.IsMouseCaptured)
                element.ReleaseMouseCapture();
        }

        private static T CreateArgs<T>(UIElement target) where T : DragDropEventArgs, new()
        {
            return CreateArgs<T>(_dragged, target);
        }

        private static T CreateArgs<T>(UIElement dragged, UIElement target) where T : DragDropEventArgs, new()
        {
            T args = new T();
            args.DragSource = dragged;
            args.DropTarget = target;
            args.Data = _data;
            return args;
        }

        /// <summary>
        /// Finds the topmost element under the pointer, outside the dragged element, that carries an
        /// accepting <see cref="DropTarget"/>, or one of its ancestors that does.
        /// </summary>
        private static UIElement FindDropTarget(UIElement dragged, MouseEventArgs e)
        {
            Visual root = dragged;
            for (DependencyObject parent = VisualTreeHelper.GetParent(dragged); parent is Visual; parent = VisualTreeHelper.GetParent(parent))
                root = (Visual)parent;

            UIElement rootElement = root as UIElement;
            if (rootElement == null)
                return null;

            UIElement found = null;
            Point point = e.GetPosition(rootElement);
            VisualTreeHelper.HitTest(root,
                candidate => IsInside(candidate, dragged) ? HitTestFilterBehavior.ContinueSkipSelfAndChildren : HitTestFilterBehavior.Continue,
                result =>
                {
                    for (DependencyObject current = result.VisualHit; current != null; current = GetParent(current))
                    {
                        UIElement element = current as UIElement;
                        DropTarget target = element != null ? GetDropTarget(element) : null;
                        if (target != null && target.IsDropTarget)
                        {
                            found = element;
                            return HitTestResultBehavior.Stop;
                        }
                    }

                    return HitTestResultBehavior.Continue;
                },
                new PointHitTestParameters(point));

            return found;
        }

        private static bool IsInside(DependencyObject candidate, UIElement dragged)
        {
            for (DependencyObject current = candidate; current != null; current = GetParent(current))
            {
                if (current == dragged)
                    return true;
            }

            return false;
        }

        private static DependencyObject GetParent(DependencyObject current)
        {
            DependencyObject parent = current is Visual ? VisualTreeHelper.GetParent(current) : null;
            return parent ?? LogicalTreeHelper.GetParent(current);
        }
    }
}
