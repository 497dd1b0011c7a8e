using System;
using System.ComponentModel;
using System.Globalization;

namespace Infragistics
{
    /// <summary>
    /// Lets XAML set an object-typed property (such as a chart parameter's Value) from text: the
    /// string is kept as it is, for the owner to parse.
    /// </summary>
    public class ObjectConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return value is string ? value : base.ConvertFrom(context, culture, value);
        }
    }
}
