using System.Windows.Automation.Peers;
using Infragistics.Controls.Grids.Primitives;

namespace Infragistics.Controls.Grids.AutomationPeers
{
    /// <summary>Exposes the row header panel to UI automation.</summary>
    public class PivotRowsPanelAutomationPeer : FrameworkElementAutomationPeer
    {
        public PivotRowsPanelAutomationPeer(PivotRowsPanel owner)
            : base(owner)
        {
        }
    }

    /// <summary>Exposes the data area (the panel of data rows) to UI automation.</summary>
    public class PivotDataRowsPanelAutomationPeer : FrameworkElementAutomationPeer
    {
        public PivotDataRowsPanelAutomationPeer(PivotDataRowsPanel owner)
            : base(owner)
        {
        }
    }

    /// <summary>Exposes one data row's panel of cells to UI automation.</summary>
    public class PivotCellsPanelAutomationPeer : FrameworkElementAutomationPeer
    {
        public PivotCellsPanelAutomationPeer(PivotCellsPanel owner)
            : base(owner)
        {
        }
    }

    /// <summary>Exposes a field item of a drop area to UI automation.</summary>
    public class FieldItemControlAutomationPeer : FrameworkElementAutomationPeer
    {
        public FieldItemControlAutomationPeer(FieldItemControl owner)
            : base(owner)
        {
        }
    }

    /// <summary>Exposes a field drop area (rows, columns, filters, measures) to UI automation.</summary>
    public class FieldsDropAreaControlAutomationPeer : FrameworkElementAutomationPeer
    {
        public FieldsDropAreaControlAutomationPeer(FieldsDropAreaControl owner)
            : base(owner)
        {
        }
    }
}
