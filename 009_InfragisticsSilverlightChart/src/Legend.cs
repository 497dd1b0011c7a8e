/*
 * Builds the legend as rows of a 12-pixel swatch and a text, inside the Panel named RootElement in
 * the template. Each Refresh clears and rebuilds every row from ChartControl.GetSeries. For each
 * series it writes either one row per data point or a single row for the whole series. The swatch
 * brushes and stroke come from the DataPoint legend getters, and the text takes the legend's own
 * font and Foreground. Until OnApplyTemplate has found RootElement, Refresh does nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>
    /// The chart legend: one entry per series (its Label), or one per data point (their Labels)
    /// when the series takes its colours from its points, as pie, doughnut and funnel do.
    /// </summary>
    [TemplatePart(Name = LEGEND_elementRootName, Type = typeof(Panel))]
    public class Legend : Control
    {
        /// <summary>
        /// The name of the template part that receives the legend rows.
        /// </summary>
        private const string LEGEND_elementRootName = "RootElement";

        public Legend()
        {
            DefaultStyleKey = typeof(Legend);
        }

        internal Panel RootElement { get; private set; }
        internal XamWebChart ChartControl { get; set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // This is null when the template has no Panel under that name, and Refresh then
            // returns early.
            RootElement = GetTemplateChild(LEGEND_elementRootName) as Panel;
            Refresh();
        }

        internal void Refresh()
        {
            Refresh(false);
        }

        /// <summary>Rebuilds the entries from the chart's series.</summary>
        internal void Refresh(bool clear)
        {
            if (RootElement == null)
                return;
            // The rows are cleared before the chart checks, so a chart without series leaves an
            // empty legend rather than old rows.
            RootElement.Children.Clear();
            if (ChartControl == null || ChartControl.Series == null)
                return;
            SeriesCollection seriesList = ChartControl.GetSeries();
            for (int seriesIndex = 0; seriesIndex < seriesList.Count; seriesIndex++)
            {
                Series series = seriesList[seriesIndex];
                // DataPointColor.Different always gives one row per point. Under Auto, the
                // ColorFromPoint attribute of the series' chart type decides, and any other
                // setting gives one row for the series.
                bool colorFromPoint = series.DataPointColor == DataPointColor.Different ||
                    (series.DataPointColor == DataPointColor.Auto && ChartSeries.GetChartAttribute(ChartTypeAttribute.ColorFromPoint, series.ChartType, false));
                if (colorFromPoint)
                {
                    for (int pointIndex = 0; pointIndex < series.DataPoints.Count; pointIndex++)
                    {
                        DataPoint point = series.DataPoints[pointIndex];
                        // A per-point row is styled by the point's series and pointIndex and shows
                        // the point's Label.
                        AddItem(point.GetLegendFill(series, seriesIndex, pointIndex), point.GetLegendStroke(series, seriesIndex, pointIndex),
                            point.GetLegendStrokeThickness(series), point.Label);
                    }
                }
                else
                {
                    // A series with no points still gets a row, styled through a new DataPoint at
                    // index 0 and labelled with the series Label.
                    DataPoint point = series.DataPoints.Count > 0 ? series.DataPoints[0] : new DataPoint();
                    AddItem(point.GetLegendFill(series, seriesIndex, 0), point.GetLegendStroke(series, seriesIndex, 0),
                        point.GetLegendStrokeThickness(series), series.Label);
                }
            }
        }

        private void AddItem(Brush fill, Brush stroke, double strokeThickness, string text)
        {
            // Each row is a horizontal StackPanel with a 2-pixel margin, holding the swatch and
            // then its text.
            StackPanel item = new StackPanel() { Orientation = Orientation.Horizontal, Margin = new Thickness(2) };
            item.Children.Add(new Rectangle()
            {
                Width = 12,
                Height = 12,
                Fill = fill,
                Stroke = stroke,
                StrokeThickness = strokeThickness,
                Margin = new Thickness(0, 0, 4, 0),
                VerticalAlignment = VerticalAlignment.Center
            });
            // A null label becomes an empty text; the font settings are copied from the legend
            // control itself.
            item.Children.Add(new TextBlock()
            {
                Text = text ?? string.Empty,
                FontFamily = FontFamily,
                FontSize = FontSize,
                FontStyle = FontStyle,
                FontWeight = FontWeight,
                FontStretch = FontStretch,
                Foreground = Foreground,
                VerticalAlignment = VerticalAlignment.Center
            });
            RootElement.Children.Add(item);
        }
    }
}
