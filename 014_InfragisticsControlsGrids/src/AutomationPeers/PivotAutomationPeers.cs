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

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Header;
        }

        protected override string GetClassNameCore()
        {
            return "PivotRowsPanel";
        }
    }

    /// <summary>Exposes the data area (the panel of data rows) to UI automation.</summary>
    public class PivotDataRowsPanelAutomationPeer : FrameworkElementAutomationPeer
    {
        public PivotDataRowsPanelAutomationPeer(PivotDataRowsPanel owner)
            : base(owner)
        {
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.DataGrid;
        }

        protected override string GetClassNameCore()
        {
            return "PivotDataRowsPanel";
        }
    }

    /// <summary>Exposes one data row's panel of cells to UI automation.</summary>
    public class PivotCellsPanelAutomationPeer : FrameworkElementAutomationPeer
    {
        public PivotCellsPanelAutomationPeer(PivotCellsPanel owner)
            : base(owner)
        {
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.DataItem;
        }

        protected override string GetClassNameCore()
        {
            return "PivotCellsPanel";
        }
    }

    /// <summary>Exposes a field item of a drop area to UI automation.</summary>
    public class FieldItemControlAutomationPeer : FrameworkElementAutomationPeer
    {
        public FieldItemControlAutomationPeer(FieldItemControl owner)
            : base(owner)
        {
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.ListItem;
        }

        protected override string GetClassNameCore()
        {
            return "FieldItemControl";
        }

        protected override string GetNameCore()
        {
            var item = ((FieldItemControl)Owner).Content as Infragistics.Olap.IAreaItemViewModel;
            return item != null ? item.Caption : base.GetNameCore();
        }
    }

    /// <summary>Exposes a field drop area (rows, columns, filters, measures) to UI automation.</summary>
    public class FieldsDropAreaControlAutomationPeer : FrameworkElementAutomationPeer
    {
        public FieldsDropAreaControlAutomationPeer(FieldsDropAreaControl owner)
            : base(owner)
        {
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.List;
        }

        protected override string GetClassNameCore()
        {
            return Owner.GetType().Name;
        }

        protected override string GetNameCore()
        {
            return ((FieldsDropAreaControl)Owner).DropTargetType.ToString();
        }
    }
}
