using System.Windows.Controls;

namespace Infragistics.Controls.Grids.Primitives
{
    /// <summary>
    /// Used for showing OLAP filters.
    /// </summary>
    public class FiltersFieldDropAreaControl : FieldsDropAreaControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FiltersFieldDropAreaControl"/> class.
        /// </summary>
        public FiltersFieldDropAreaControl()
        {
            this.DefaultStyleKey = typeof(FiltersFieldDropAreaControl);
        }

        /// <summary>
        /// Gets the drop target type.
        /// </summary>
        public override PivotPartType DropTargetType
        {
            get
            {
                // The drop target type reported for this area is Filters.
                return PivotPartType.Filters;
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
                    return Grid.FiltersAreaSettings;

                return null; 
            }
        }

    }
}
