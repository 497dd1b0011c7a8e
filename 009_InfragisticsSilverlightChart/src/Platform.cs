using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace Infragistics.Silverlight.Utilities
{
    /// <summary>
    /// Text measuring for the chart's layout of captions, axis labels and marker texts.
    /// </summary>
    internal static class Platform
    {
        /// <summary>Width and height in pixels of the text set in the given font.</summary>
        internal static Size GetStringSizePixels(string text, FontFamily fontFamily, double fontSize, FontStretch fontStretch, FontStyle fontStyle, FontWeight fontWeight)
        {
            if (string.IsNullOrEmpty(text))
                text = " ";
            FormattedText formatted = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface(fontFamily ?? new FontFamily("Segoe UI"), fontStyle, fontWeight, fontStretch),
                fontSize > 0 ? fontSize : 11, Brushes.Black);
            return new Size(formatted.WidthIncludingTrailingWhitespace, formatted.Height);
        }

        /// <summary>Size of the box that holds the text rotated by the angle (degrees).</summary>
        internal static Size GetStringBounds(string text, double angleDegrees, FontFamily fontFamily, double fontSize, FontStretch fontStretch, FontStyle fontStyle, FontWeight fontWeight)
        {
            Size size = GetStringSizePixels(text, fontFamily, fontSize, fontStretch, fontStyle, fontWeight);
            double angle = angleDegrees * Math.PI / 180;
            double cos = Math.Abs(Math.Cos(angle));
            double sin = Math.Abs(Math.Sin(angle));
            return new Size(size.Width * cos + size.Height * sin, size.Width * sin + size.Height * cos);
        }
    }
}
