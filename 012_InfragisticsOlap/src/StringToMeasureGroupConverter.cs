using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
    /// <summary>
    /// Converts a string value to an <see cref="IMeasureGroup"/> instance.
    /// </summary>
    public class StringToMeasureGroupConverter : TypeConverter
    {
        /// <summary>
        /// Returns a value indicating whether this instance can convert from the specified source type.
        /// </summary>
        /// <param name="context">The <see cref="ITypeDescriptorContext"/> instance.</param>
        /// <param name="sourceType">The <see cref="Type"/> of the source being evaluated.</param>
        /// <returns>True if this instance can convert from the specified context/source type; otherwise, false.</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string);
        }

        /// <summary>
        /// Converts the specified value to an <see cref="IMeasureGroup"/> instance.
        /// </summary>
        /// <param name="context">The <see cref="System.ComponentModel.ITypeDescriptorContext"/> instance.</param>
        /// <param name="value">The value that is represented by the string.</param>
        /// <param name="culture">The culture that is represented by the string.</param>
        /// <returns>A new <see cref="IMeasureGroup"/> instance created from the converted string.</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, 
            CultureInfo culture, object value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            // The same text serves as name, caption and description.
            string tmp = value.ToString();
            return new StringMeasureGroup(tmp, tmp, tmp);
        }
    }

    /// <summary>
    /// Implementation of <see cref="IMeasureGroup"/>.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "Creation/Disposing managed in the caller code.")]
    class StringMeasureGroup : IMeasureGroup
    {
        public StringMeasureGroup(string name, string caption, string description)
        {
            this.Name = name;
            this.Caption = caption;
            this.Description = description;
        }

        public string Description
        {
            get;
            private set;
        }

        public string Name
        {
            get;
            private set;
        }

        public string Caption
        {
            get;
            private set;
        }

        /// <summary>
        /// The unique name is the name given in markup.
        /// </summary>
        public string UniqueName
        {
            get
            {
                return this.Name;
            }
        }
    }
}
