using System;
using System.ComponentModel;
using System.Globalization;

namespace Infragistics
{
    /// <summary>
    /// Lets a property of type object be set from XAML text: the text is kept as it is, for the
    /// owner to read as a number, a color or whatever its kind of value asks for.
    /// </summary>
    public class ObjectConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
                return value;

            return base.ConvertFrom(context, culture, value);
        }
    }
}
