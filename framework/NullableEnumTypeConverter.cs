using System;
using System.ComponentModel;
using System.Globalization;

namespace Infragistics
{
    /// <summary>
    /// Converts text to a nullable <typeparamref name="T"/> enum value: the name of a member
    /// (case-insensitive), or an empty text or "null" for no value.
    /// </summary>
    public class NullableEnumTypeConverter<T> : TypeConverter where T : struct
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null)
                return base.ConvertFrom(context, culture, value);

            text = text.Trim();
            if (text.Length == 0 || string.Equals(text, "null", StringComparison.OrdinalIgnoreCase))
                return null;

            return (T?)(T)Enum.Parse(typeof(T), text, true);
        }
    }
}
