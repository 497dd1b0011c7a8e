// Stand-in for the zoom bar XamZoombar that 005's window puts under its chart, showing a preview
// chart as PlotAreaContent. It draws no thumb and does not zoom. Kept in its own file: the chart
// part (009) writes this project's own Infragistics.Controls.XamZoombar, which 005 is to use instead.
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Controls")]

namespace Infragistics.Controls
{
    public class XamZoombar : ContentControl
    {
        public object PlotAreaContent
        {
            get { return Content; }
            set { Content = value; }
        }
    }
}
