// Stands in for Infragistics.Controls.Grids.Primitives.ColumnContentProviderBase and
// DateColumnContentProvider, which nothing in the first commit defines: what gives a XamGrid cell its
// display element and formats its value (ElbeTra's DateColumnContentProviderEx overrides both).
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Infragistics.Controls.Grids.Primitives
{
    public abstract class ColumnContentProviderBase
    {
        /// <summary>The element that shows the cell, bound by the given binding.</summary>
        public abstract FrameworkElement ResolveDisplayElement(Cell cell, Binding cellBinding);

        /// <summary>The value as shown; unformatted by default.</summary>
        public virtual object ApplyFormatting(object value, Column column, CultureInfo culture)
        {
            return value;
        }
    }

    public class DateColumnContentProvider : ColumnContentProviderBase
    {
        public override FrameworkElement ResolveDisplayElement(Cell cell, Binding cellBinding)
        {
            var text = new TextBlock();
            text.SetBinding(TextBlock.TextProperty, cellBinding);
            return text;
        }
    }
}
