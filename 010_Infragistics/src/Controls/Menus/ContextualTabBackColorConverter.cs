using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// Converts a color to a brush for the contextual tabs.
    /// </summary>
    public class ContextualTabBackColorConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Converts a color to a brush.
        /// </summary>
        /// <param name="value">The color to convert.</param>
        /// <param name="targetType">The target type of the conversion.</param>
        /// <param name="parameter">The conversion parameter.</param>
        /// <param name="culture">The conversion culture.</param>
        /// <returns>A brush with the converted color.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a Color; any other type makes the cast throw.
            Color color = (Color)value;
            SolidColorBrush brush = new SolidColorBrush(color);
            return brush;
        }

        /// <summary>
        /// Performs a reverse conversion.
        /// </summary>
        /// <param name="value">The brush to convert.</param>
        /// <param name="targetType">The target type of the conversion.</param>
        /// <param name="parameter">The conversion parameter.</param>
        /// <param name="culture">The conversion culture.</param>
        /// <returns>The converted value.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value is returned unchanged, with no conversion back to a Color.
            return value;
        }

        #endregion
    }
}
