using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Infragistics.Controls
{
    /// <summary>
    /// The visible part of a zoomable range, as fractions of the whole: Minimum and Maximum run
    /// from 0 to 1. Scale is the visible share and Scroll where the window lies in the room that
    /// is left (0 at the start, 1 at the end).
    /// </summary>
    public class Range : INotifyPropertyChanged
    {
        private double _minimum;
        private double _maximum = 1;

        public double Minimum
        {
            get { return _minimum; }
        }

        public double Maximum
        {
            get { return _maximum; }
        }

        public double Scale
        {
            get { return _maximum - _minimum; }
        }

        public double Scroll
        {
            get { return Scale >= 1 ? 0 : _minimum / (1 - Scale); }
        }

        /// <summary>Sets the range from a visible share and a scroll position.</summary>
        public void FromScaleScroll(double scale, double scroll)
        {
            scale = Math.Max(0, Math.Min(1, scale));
            scroll = Math.Max(0, Math.Min(1, scroll));
            _minimum = scroll * (1 - scale);
            _maximum = _minimum + scale;
            OnPropertyChanged("Minimum");
            OnPropertyChanged("Maximum");
        }

        /// <summary>Moves both ends at once.</summary>
        internal void Set(double minimum, double maximum)
        {
            _minimum = minimum;
            _maximum = maximum;
            OnPropertyChanged("Minimum");
            OnPropertyChanged("Maximum");
        }

        internal Range Clone()
        {
            return new Range() { _minimum = _minimum, _maximum = _maximum };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }

    /// <summary>Carries the range a zoom bar is changing to.</summary>
    public class ZoomChangeEventArgs : EventArgs
    {
        public ZoomChangeEventArgs(Range newRange)
        {
            NewRange = newRange;
        }

        public Range NewRange { get; private set; }
    }

    /// <summary>
    /// A zoom bar: a thumb over a track (and an optional preview, PlotAreaContent) that is dragged
    /// to scroll and resized at its ends to zoom. Changes are reported by ZoomChanging while the
    /// thumb moves (NewRange is the zoom bar's own, live Range).
    /// </summary>
    [TemplatePart(Name = TrackName, Type = typeof(Canvas))]
    [TemplatePart(Name = ThumbName, Type = typeof(FrameworkElement))]
    public class XamZoombar : Control
    {
        private const string TrackName = "TrackCanvas";
        private const string ThumbName = "Thumb";
        /// <summary>Pixels at each end of the thumb that resize instead of move.</summary>
        private const double Grip = 6;

        public static readonly DependencyProperty RangeProperty = DependencyProperty.Register("Range", typeof(Range), typeof(XamZoombar), new PropertyMetadata(null, OnRangeChanged));
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(XamZoombar), new PropertyMetadata(Orientation.Horizontal, OnLayoutChanged));
        public static readonly DependencyProperty PlotAreaContentProperty = DependencyProperty.Register("PlotAreaContent", typeof(object), typeof(XamZoombar), new PropertyMetadata(null));

        private Canvas _track;
        private FrameworkElement _thumb;
        private Point _dragStart;
        private Range _dragRange;
        private int _dragMode; // 0 none, 1 move, 2 start edge, 3 end edge

        public XamZoombar()
        {
            DefaultStyleKey = typeof(XamZoombar);
            Range = new Range();
            SizeChanged += delegate { LayoutThumb(); };
        }

        public Range Range { get { return (Range)GetValue(RangeProperty); } set { SetValue(RangeProperty, value); } }
        public Orientation Orientation { get { return (Orientation)GetValue(OrientationProperty); } set { SetValue(OrientationProperty, value); } }
        /// <summary>Gets or sets what is shown behind the thumb, such as a preview of the plot.</summary>
        public object PlotAreaContent { get { return GetValue(PlotAreaContentProperty); } set { SetValue(PlotAreaContentProperty, value); } }

        public event EventHandler<ZoomChangeEventArgs> ZoomChanging;

        /// <summary>Takes the zoom bar off its parent panel so it can be placed elsewhere.</summary>
        public void Detach()
        {
            Panel panel = Parent as Panel;
            if (panel != null)
                panel.Children.Remove(this);
        }

        public override void OnApplyTemplate()
        {
            if (_thumb != null)
            {
                _thumb.MouseLeftButtonDown -= Thumb_MouseLeftButtonDown;
                _thumb.MouseMove -= Thumb_MouseMove;
                _thumb.MouseLeftButtonUp -= Thumb_MouseLeftButtonUp;
            }
            base.OnApplyTemplate();
            _track = GetTemplateChild(TrackName) as Canvas;
            _thumb = GetTemplateChild(ThumbName) as FrameworkElement;
            if (_thumb != null)
            {
                _thumb.MouseLeftButtonDown += Thumb_MouseLeftButtonDown;
                _thumb.MouseMove += Thumb_MouseMove;
                _thumb.MouseLeftButtonUp += Thumb_MouseLeftButtonUp;
            }
            LayoutThumb();
        }

        private bool Horizontal { get { return Orientation == Orientation.Horizontal; } }

        private double TrackLength
        {
            get
            {
                if (_track == null) return 0;
                return Horizontal ? _track.ActualWidth : _track.ActualHeight;
            }
        }

        /// <summary>Places the thumb over the part of the track the range covers.</summary>
        private void LayoutThumb()
        {
            if (_track == null || _thumb == null || Range == null)
                return;
            double length = TrackLength;
            if (Horizontal)
            {
                Canvas.SetLeft(_thumb, Range.Minimum * length);
                Canvas.SetTop(_thumb, 0);
                _thumb.Width = Math.Max(0, Range.Scale * length);
                _thumb.Height = _track.ActualHeight;
            }
            else
            {
                Canvas.SetTop(_thumb, Range.Minimum * length);
                Canvas.SetLeft(_thumb, 0);
                _thumb.Height = Math.Max(0, Range.Scale * length);
                _thumb.Width = _track.ActualWidth;
            }
        }

        private void Thumb_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Point p = e.GetPosition(_thumb);
            double along = Horizontal ? p.X : p.Y;
            double size = Horizontal ? _thumb.ActualWidth : _thumb.ActualHeight;
            _dragMode = along < Grip ? 2 : along > size - Grip ? 3 : 1;
            _dragStart = e.GetPosition(_track);
            _dragRange = Range.Clone();
            _thumb.CaptureMouse();
            e.Handled = true;
        }

        private void Thumb_MouseMove(object sender, MouseEventArgs e)
        {
            if (_dragMode == 0 || TrackLength <= 0)
                return;
            Point p = e.GetPosition(_track);
            double delta = (Horizontal ? p.X - _dragStart.X : p.Y - _dragStart.Y) / TrackLength;
            double min = _dragRange.Minimum, max = _dragRange.Maximum;
            const double smallest = 0.01;
            if (_dragMode == 1)
            {
                delta = Math.Max(-min, Math.Min(1 - max, delta));
                min += delta;
                max += delta;
            }
            else if (_dragMode == 2)
                min = Math.Max(0, Math.Min(max - smallest, min + delta));
            else
                max = Math.Min(1, Math.Max(min + smallest, max + delta));
            // The range changes in place, so a listener that keeps NewRange sees the latest values.
            Range.Set(min, max);
            if (ZoomChanging != null)
                ZoomChanging(this, new ZoomChangeEventArgs(Range));
        }

        private void Thumb_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_dragMode == 0)
                return;
            _dragMode = 0;
            _thumb.ReleaseMouseCapture();
            e.Handled = true;
        }

        private static void OnRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            XamZoombar zoombar = (XamZoombar)d;
            Range old = e.OldValue as Range;
            Range range = e.NewValue as Range;
            if (old != null)
                old.PropertyChanged -= zoombar.Range_PropertyChanged;
            if (range != null)
                range.PropertyChanged += zoombar.Range_PropertyChanged;
            zoombar.LayoutThumb();
        }

        private void Range_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            LayoutThumb();
        }

        private static void OnLayoutChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamZoombar)d).LayoutThumb();
        }
    }
}
