using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Infragistics.Olap
{
	/// <summary>
    /// Converts a string value to an <see cref="AreaItemsCollection"/> instance.
	/// </summary>
    public class StringToAreaMemberCollectionConverter : TypeConverter
    {
        /// <summary>
        /// Returns a value indicating whether this instance can convert from the specified source type.
        /// </summary>
        /// <param name="context">The <see cref="ITypeDescriptorContext"/> instance.</param>
        /// <param name="sourceType">The <see cref="Type"/> of the source being evaluated.</param>
        /// <returns>
        /// <c>True</c> if this instance can convert from the specified context and source type; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Only string input is accepted; other source types fall back to the caller's
            // handling.
            return sourceType == typeof(string);
        }

        /// <summary>
        /// Converts the specified value to an <see cref="AreaItemsCollection"/> instance.
        /// </summary>
        /// <param name="context">The <see cref="System.ComponentModel.ITypeDescriptorContext"/> instance.</param>
        /// <param name="value">The value that is represented by the string.</param>
        /// <param name="culture">The culture that is represented by the string.</param>
        /// <returns>A new instance of <see cref="AreaItemsCollection"/> created from the converted string.</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, 
            CultureInfo culture, object value)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            // Each converted value gets its own new group, so collections created from markup do
            // not share uniqueness with one another.
            AreaItemsCollection result = new AreaItemsCollection(new UniqueItemsCollectionsGroup<AreaItemsCollection>())
            {
                InitialValue = value.ToString()
            };
            return result;
        }
    }
}
