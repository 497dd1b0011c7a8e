using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Infragistics.Controls.Grids;
using Infragistics.Controls.Grids.Primitives;
using Infragistics.Collections;

namespace ElbeTra
{
    /// <summary>
    /// Extends the DateColumnContentProvider class for better customization
    /// </summary>
    public class DateColumnContentProviderEx : DateColumnContentProvider
    {
        /// <summary>
        /// Creates a text block for display
        /// </summary>
        private TextBlock _tb;
        /// <summary>
        /// One provider instance owns a single TextBlock, which every call to ResolveDisplayElement
        /// rebinds and returns.
        /// </summary>
        public DateColumnContentProviderEx()
        {
            _tb = new TextBlock();
        }

        public override FrameworkElement ResolveDisplayElement(Cell cell, Binding cellBinding)
        {
            // A null binding leaves the previous binding in place, so the element keeps showing
            // whatever it was last bound to.
            if (cellBinding != null)
                _tb.SetBinding(TextBlock.TextProperty, cellBinding);
            return _tb;
        }
        /// <summary>
        /// Provides and applies a format to the text block based upon the culture
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="column">Column.</param>
        /// <param name="culture">Culture.</param>
        public override object ApplyFormatting(object value, Column column, CultureInfo culture)
        {
            // The "d" specifier gives the short date pattern of the supplied culture; a null value
            // formats to an empty string.
            return string.Format(culture, "{0:d}", value);
        }

    }
}
