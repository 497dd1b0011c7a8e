using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace Infragistics.Silverlight.Chart
{
    /// <summary>Angle conversions.</summary>
    internal static class MathUtil
    {
        internal static double Radians(double degrees)
        {
            return degrees * Math.PI / 180;
        }
    }

    /// <summary>Angle and ellipse helpers of the chart geometry.</summary>
    internal static class GeometryUtil
    {
        /// <summary>The angle brought into 0 (inclusive) to 360 (exclusive) degrees.</summary>
        internal static double SimplifyAngle(double degrees)
        {
            double angle = degrees % 360;
            return angle < 0 ? angle + 360 : angle;
        }

        /// <summary>
        /// Squared eccentricity of the ellipse in the rectangle, 1 - (h/w)^2, as the polar ellipse
        /// equation r^2 = b^2 / (1 - e cos^2 t) takes it (0 for a circle).
        /// </summary>
        internal static double Eccentricity(Rect bounds)
        {
            if (bounds.Width == 0)
                return 0;
            double ratio = bounds.Height / bounds.Width;
            return 1 - ratio * ratio;
        }
    }

    /// <summary>Rectangle helpers.</summary>
    internal static class RectUtil
    {
        internal static Point GetCenter(Rect rect)
        {
            return new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
        }
    }

    /// <summary>The culture that chart labels are formatted with.</summary>
    internal static class CultureInfoHelper
    {
        internal static CultureInfo CultureToUse
        {
            get { return CultureInfo.CurrentCulture; }
        }
    }

    /// <summary>Turns colour strings of chart parameters ("Red", "#FF0000") into colours.</summary>
    internal static class ColorConverter
    {
        internal static Color FromString(string value)
        {
            return (Color)System.Windows.Media.ColorConverter.ConvertFromString(value);
        }
    }
}
