using System.Windows.Automation.Peers;

namespace Infragistics.Silverlight.Chart.AutomationPeers
{
    /// <summary>
    /// Exposes the chart to UI automation.
    /// </summary>
    public class XamWebChartAutomationPeer : FrameworkElementAutomationPeer
    {
        public XamWebChartAutomationPeer(XamWebChart owner) : base(owner)
        {
        }
    }
}
