using System.Windows.Controls;

namespace Infragistics.Controls.Grids.Primitives
{
    /// <summary>
    /// Used for showing OLAP columns.
    /// </summary>
    public class ColumnsFieldDropAreaControl : FieldsDropAreaControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnsFieldDropAreaControl"/> class.
        /// </summary>
        public ColumnsFieldDropAreaControl()
        {
            this.DefaultStyleKey = typeof(ColumnsFieldDropAreaControl);
        }

        /// <summary>
        /// Gets the drop target type.
        /// </summary>
        public override PivotPartType DropTargetType
        {
            get
            {
                // The drop target type reported for this area is Columns.
                return PivotPartType.Columns;
            }
        }

        /// <summary>
        /// Gets the settings object
        /// </summary>
        internal override HeaderAreaSettings Settings
        {
            get
            {
                // Returns null until a grid is assigned, which disables settings-based styling.
                if (this.Grid != null)
                    return Grid.ColumnsAreaSettings;

                return null;
            }
        }
    }
}
