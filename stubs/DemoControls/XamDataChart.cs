// Stand-in for the outside chart control XamDataChart with its axes (NumericXAxis, NumericYAxis,
// CategoryXAxis, CategoryDateTimeXAxis) and series (ScatterSeries, LineSeries), which 005's and
// 007's views use and nothing in this project defines. It draws nothing: it holds its axes and
// series as logical children, so their bindings (ElementName, inherited DataContext) resolve.
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Controls.Charts")]

namespace Infragistics.Controls.Charts
{
    public class XamDataChart : Control
    {
        public XamDataChart()
        {
            Axes.CollectionChanged += Adopt;
            Series.CollectionChanged += Adopt;
        }

        public ObservableCollection<Axis> Axes { get; } = new ObservableCollection<Axis>();

        public ObservableCollection<Series> Series { get; } = new ObservableCollection<Series>();

        void Adopt(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
                foreach (object child in e.NewItems)
                    AddLogicalChild(child);
        }

        protected override IEnumerator LogicalChildren
        {
            get { return Axes.Cast<object>().Concat(Series).GetEnumerator(); }
        }
    }

    public abstract class Axis : FrameworkElement { }

    public class NumericXAxis : Axis { }

    public class NumericYAxis : Axis { }

    public class CategoryXAxis : Axis
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(CategoryXAxis));

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public string Label { get; set; }
    }

    public class CategoryDateTimeXAxis : Axis { }

    public abstract class Series : FrameworkElement
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(Series));
        public static readonly DependencyProperty XAxisProperty = DependencyProperty.Register("XAxis", typeof(Axis), typeof(Series));
        public static readonly DependencyProperty YAxisProperty = DependencyProperty.Register("YAxis", typeof(Axis), typeof(Series));

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public Axis XAxis
        {
            get { return (Axis)GetValue(XAxisProperty); }
            set { SetValue(XAxisProperty, value); }
        }

        public Axis YAxis
        {
            get { return (Axis)GetValue(YAxisProperty); }
            set { SetValue(YAxisProperty, value); }
        }
    }

    public class ScatterSeries : Series
    {
        public string XMemberPath { get; set; }

        public string YMemberPath { get; set; }
    }

    public class LineSeries : Series
    {
        public string ValueMemberPath { get; set; }
    }
}
