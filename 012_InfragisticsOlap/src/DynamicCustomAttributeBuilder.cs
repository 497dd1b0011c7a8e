using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Reflection.Emit;

namespace Infragistics.Olap
{
    /// <summary>
    /// Represents an easy to use wrapper around <see cref="System.Reflection.Emit.CustomAttributeBuilder"/>.
    /// </summary>
    /// <remarks>
    /// This class allows you to build custom attributes without dealing with <see cref="PropertyInfo"/> and <see cref="FieldInfo"/> of the named properties
    /// for the custom attribute. Instead you can deal with <see cref="NamedProperties"/> array which contains the names of the named properties of the custom attribute
    /// you want to build.
    /// </remarks>
    public class DynamicCustomAttributeBuilder
    {
        #region Private

        /// <summary>
        /// Lazily filled by the getter below, so a null here means "no constructor arguments"
        /// rather than an error.
        /// </summary>
        private Type[] _constructorParametersTypes;
        private object[] _constructorParameters;

        #endregion // Private

        #region Constructor
        /// <summary>
        /// Initializes an instance of <see cref="DynamicCustomAttributeBuilder"/>.
        /// </summary>
        /// <param name="attributeType">Specifies the custom attribute type that will be built.</param>
        public DynamicCustomAttributeBuilder(Type attributeType)
        {
            // The type is not checked here; a type without a matching public constructor only
            // fails later in Build.
            AttributeType = attributeType;
        }

        #endregion // Constructor

        #region Public Properties

        /// <summary>
        /// Gets the type of the attribute that will be created.
        /// </summary>
        public Type AttributeType { get; private set; }

        /// <summary>
        /// Gets or sets the parameter types of the constructor of the custom attribute.
        /// </summary>
        public Type[] ConstructorParametersTypes
        {
            get
            {
                if (_constructorParametersTypes == null)
                {
                    // Defaulting to an empty array makes Build look up the parameterless
                    // constructor when nothing was set.
                    _constructorParametersTypes = Type.EmptyTypes;
                }
                return _constructorParametersTypes;
            }
            set
            {
                _constructorParametersTypes = value;
            }
        }

        /// <summary>
        /// Gets or sets the parameters that will be passed to the constructor of the custom attribute.
        /// </summary>
        /// <value>
        /// Must be of same length with <see cref="ConstructorParametersTypes"/>
        /// </value>
        /// <remarks>
        ///	<para class="body">
        /// If there is a mismatch between the types of the object values and the <see cref="ConstructorParametersTypes"/> when the build is executed - exception will be thrown.
        /// </para>
        /// </remarks>
        public object[] ConstructorParameters
        {
            get
            {
                if (_constructorParameters == null)
                {
                    // Kept the same length as ConstructorParametersTypes by default, so an
                    // untouched builder passes zero arguments to a parameterless constructor.
                    _constructorParameters = new object[0];
                }
                return _constructorParameters;
            }
            set
            {
                _constructorParameters = value;
            }
        }

        /// <summary>
        /// Gets or sets the names of the properties of the custom attribute.
        /// </summary>
        public string[] NamedProperties { get; set; }

        /// <summary>
        /// Gets or sets the values that will be assigned to the <see cref="NamedProperties"/>.
        /// </summary>
        public object[] NamedPropertiesValues { get; set; }
        #endregion // Public Properties

        #region Public Methods

        /// <summary>
        /// Builds the custom attribute of type <see cref="AttributeType"/>
        /// </summary>
        /// <returns>An instance of the custom attribute build with the current parameters.</returns>
        public CustomAttributeBuilder Build()
        {
            CustomAttributeBuilder builder = null; ;
            // Named properties are used only when both names and values are non-empty; if either
            // is null or empty, both are ignored and only the constructor is applied.
            if (this.NamedProperties != null && this.NamedProperties.Length > 0 && this.NamedPropertiesValues != null && this.NamedPropertiesValues.Length > 0)
            {
                // The names and values are paired by index, so NamedPropertiesValues must have the
                // same length and order as NamedProperties.
                PropertyInfo[] namedProperties = new PropertyInfo[this.NamedProperties.Length];

                for (int i = 0; i < NamedProperties.Length; i++)
                {
                    string namedPropertyName = NamedProperties[i];
                    // GetProperty returns null for an unknown name, and that null is passed on to
                    // CustomAttributeBuilder as it stands.
                    namedProperties[i] = AttributeType.GetProperty(namedPropertyName);
                }

                // If no public constructor matches ConstructorParametersTypes, GetConstructor
                // returns null and CustomAttributeBuilder rejects it.
                builder = new CustomAttributeBuilder(
                            AttributeType.GetConstructor(this.ConstructorParametersTypes),
                            this.ConstructorParameters,
                            namedProperties,
                            this.NamedPropertiesValues);
            }
            else
            {
                builder = new CustomAttributeBuilder(
                            AttributeType.GetConstructor(this.ConstructorParametersTypes),
                            this.ConstructorParameters);
            }

            return builder;
            
        }

        #endregion // Public Methods
    }
}
