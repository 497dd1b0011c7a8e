/*
 * Describes a custom attribute by its type, its constructor argument types and values, and
 * optional named properties, then turns that description into a CustomAttributeBuilder. Build
 * finds the constructor from ConstructorParametersTypes and looks up each named property by name
 * on AttributeType. DynamicTypeBuilder.GenerateType calls Build once for each descriptor attached
 * to a property.
 */
using System;
using System.Reflection.Emit;
using System.Reflection;

namespace Infragistics.Olap
{
    public class DynamicCustomAttributeBuilder
    {
        #region variables

        private System.Type[] _constructorParametersTypes;
        private object[] _constructorParameters;

        #endregion

        #region initializations

        public DynamicCustomAttributeBuilder(Type attributeType)
        {
            this.AttributeType = attributeType;
        }

        #endregion

        #region Ctors

        public Type AttributeType
        {
            get;
			private set;
        }

        /// <summary>
        /// When unset or set to null this reads as Type.EmptyTypes, so Build picks the
        /// parameterless constructor.
        /// </summary>
        public Type[] ConstructorParametersTypes
        {
            get
            {
                if (_constructorParametersTypes == null)
                {
                    _constructorParametersTypes = System.Type.EmptyTypes;
                }
                return _constructorParametersTypes;
            }
            set {
                _constructorParametersTypes = value;
            }
        }

        /// <summary>
        /// Must match ConstructorParametersTypes in count and order; when unset it reads as an
        /// empty array.
        /// </summary>
        public object[] ConstructorParameters
        {
            get
            {
                if (_constructorParameters == null)
                {
                    _constructorParameters = new object[0];
                }
                return _constructorParameters;
            }
            set {
                _constructorParameters = value;
            }
        }

        /// <summary>
        /// Paired by index with NamedPropertiesValues: the name at position i gets the value at
        /// position i.
        /// </summary>
        public string[] NamedProperties
        {
            get;
            set;
        }

        public object[] NamedPropertiesValues
        {
            get;
            set;
        }

        #endregion

        #region public methods

        public CustomAttributeBuilder Build()
        {
            CustomAttributeBuilder customAttributeBuilder = null;
            // Named properties are used only when both arrays are non-null and non-empty;
            // otherwise the attribute is built from constructor arguments alone, and any names or
            // values are ignored.
            if (this.NamedProperties != null && this.NamedProperties.Length > 0 && this.NamedPropertiesValues != null && this.NamedPropertiesValues.Length > 0)
            {
                PropertyInfo[] namedProperties = new PropertyInfo[this.NamedProperties.Length];
                for (int i = 0; i < this.NamedProperties.Length; i++)
                {
                    var propName = this.NamedProperties[i];
                    namedProperties[i] = AttributeType.GetProperty(propName);
                }

                customAttributeBuilder = new CustomAttributeBuilder(AttributeType.GetConstructor(ConstructorParametersTypes), ConstructorParameters, namedProperties, NamedPropertiesValues);
            }
            else
            {
                customAttributeBuilder = new CustomAttributeBuilder(AttributeType.GetConstructor(ConstructorParametersTypes), ConstructorParameters);
            }

            return customAttributeBuilder;
        }

        #endregion
    }
}
