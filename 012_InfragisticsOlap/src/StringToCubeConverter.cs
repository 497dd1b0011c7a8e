using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
    /// <summary>
    /// Converts the string value to an <see cref="ICube"/> object.
    /// </summary>
    public class StringToCubeConverter : TypeConverter
    {
        /// <summary>
        /// Returns a value indicating whether this instance can convert from the specified source type.
        /// </summary>
        /// <param name="context">The <see cref="ITypeDescriptorContext"/> instance.</param>
        /// <param name="sourceType">The <see cref="Type"/> of the source being evaluated.</param>
        /// <returns>
        /// <c>True</c> if this instance can convert from the specified context/source type; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string);
        }

        /// <summary>
        /// Converts the specified value to an <see cref="ICube"/> instance.
        /// </summary>
        /// <param name="context">The <see cref="System.ComponentModel.ITypeDescriptorContext"/> instance.</param>
        /// <param name="value">The value which is represented by the string.</param>
        /// <param name="culture">The culture that is represented by the string.</param>
        /// <returns>A new <see cref="ICube"/> instance created from the converted string.</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, 
            CultureInfo culture, object value)
        {
            // A non-string value becomes null through the "as" cast, giving a cube with a null
            // Name.
            return new StringCube(value as string);
        }
    }

#if EMBEDDED_STRINGCUBE // 016's StringCube.cs is the one built
    /// <summary>
    /// Implementation of <see cref="ICube"/>.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "Creation/Disposing managed in the caller code.")]
    class StringCube : ICube
    {
        /// <summary>
        /// Carries only a name; members other than Name, UniqueName and CatalogName throw when
        /// read.
        /// </summary>
        public StringCube(string name)
        {
            this.Name = name;
        }

        public string CatalogName
        {
            get;
            private set;
        }

        public string Name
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

        public string Caption
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public string Description
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public OlapElementCollection<IMeasure> Measures
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public OlapElementCollection<IDimension> Dimensions
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public OlapElementCollection<IMeasureGroup> MeasureGroups
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public System.Collections.Generic.Dictionary<IMeasureGroup, System.Collections.Generic.List<IDimension>> MeasureGroupDimensions
        {
            get
            {
                throw new NotImplementedException();
            }
        }
    }
#endif
}
