using System.Windows.Controls;

namespace Infragistics.Controls.Grids.Primitives
{
    /// <summary>
    /// Represents measurable item that is presented in <see cref="FieldsDropAreaControl"/>.
    /// </summary>
    public class MeasureFieldItemControl : FieldItemControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MeasureFieldItemControl"/> class.
        /// </summary>
        public MeasureFieldItemControl()
        {
            // Uses its own default style key, so it gets a separate theme style from
            // FieldItemControl.
            this.DefaultStyleKey = typeof(MeasureFieldItemControl);
        }


    }
}
