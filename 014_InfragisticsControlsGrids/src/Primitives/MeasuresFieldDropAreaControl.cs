using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Infragistics.Controls.Grids;
using Infragistics.Windows.DragDrop;
using Infragistics.Windows.Helpers;
using Infragistics.Olap;

namespace Infragistics.Controls.Grids.Primitives
{
    public class MeasuresFieldDropAreaControl : FieldsDropAreaControl
    {
        public MeasuresFieldDropAreaControl() : base()
        {
            // Applies the theme style keyed to this type instead of the base area's style.
            this.DefaultStyleKey = typeof(MeasuresFieldDropAreaControl);
        }

        /// <summary>
        /// Wraps each measure in a MeasureFieldItemControl. Items already of that type are used as
        /// they are, which matches the check below.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new MeasureFieldItemControl();
        }

        /// <summary>
        /// Determines whether the specified item is its own container.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>
        /// true if the item is (or is eligible to be) its own container; otherwise, false.
        /// </returns>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is MeasureFieldItemControl;
        }

        public override PivotPartType DropTargetType
        {
            get { return PivotPartType.Measures; }
        }

        /// <summary>
        /// Null until the control sits inside a grid, so callers must handle missing settings.
        /// </summary>
        internal override HeaderAreaSettings Settings
        {
            get
            {
                if (this.Grid != null)
                    return this.Grid.MeasuresAreaSettings;

                return null;
            }
        }
    }
}
