/*
 * Makes a date column display its cells through DateColumnContentProviderEx, which formats each
 * value with the culture's short date pattern.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Infragistics.Controls.Grids;
using Infragistics.Controls.Grids.Primitives;

namespace ElbeTra
{
    /// <summary>
    /// Extends the DateColumn class for better customization
    /// </summary>
    public class DateColumnEx : DateColumn
    {
        /// <summary>
        /// Each call builds a new provider instance, so no provider is shared between calls.
        /// </summary>
        protected override ColumnContentProviderBase GenerateContentProvider()
        {
            return new DateColumnContentProviderEx();
        }
    }
}
