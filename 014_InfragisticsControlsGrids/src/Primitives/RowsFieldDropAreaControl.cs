using System.Windows.Controls;

namespace Infragistics.Controls.Grids.Primitives
{
    /// <summary>
    /// Used for showing OLAP rows.
    /// </summary>
    public class RowsFieldDropAreaControl : FieldsDropAreaControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RowsFieldDropAreaControl"/> class.
        /// </summary>
        public RowsFieldDropAreaControl()
        {
            this.DefaultStyleKey = typeof(RowsFieldDropAreaControl);
        }

        /// <summary>
        /// Gets the drop target type.
        /// </summary>
        public override PivotPartType DropTargetType
        {
            get
            {
                // The drop target type reported for this area is Rows.
                return PivotPartType.Rows;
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
                    return Grid.RowsAreaSettings;

                return null; 
            }
        }

    }
}
