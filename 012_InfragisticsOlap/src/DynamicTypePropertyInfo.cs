using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection.Emit;

namespace Infragistics.Olap
{
    /// <summary>
    /// Provides the necessary information for creation of property of <see cref="DynamicTypeBuilder"/> generated type.
    /// </summary>
    public class DynamicTypePropertyInfo
    {
        #region Private

        /// <summary>
        /// The backing field for <see cref="DynamicCustomAttributeBuilders"/>
        /// </summary>
        private List<DynamicCustomAttributeBuilder> _customAttributeBulders;

        #endregion // Private

        #region Public Properties

        /// <summary>
        /// Gets the <see cref="DynamicCustomAttributeBuilder">DynamicCustomAttributeBuilders</see> that represent custom attributes instances that will be applied to the get and set methods of this property.
        /// </summary>
        public List<DynamicCustomAttributeBuilder> DynamicCustomAttributeBuilders
        {
            get
            {
                if (this._customAttributeBulders == null)
                {
                    this._customAttributeBulders = new List<DynamicCustomAttributeBuilder>();
                }
                return this._customAttributeBulders;
            }
        }

        /// <summary>
        /// Gets or sets the type of the property.
        /// </summary>
        public Type PropertyType { get; set; }

        /// <summary>
        /// Gets or sets the name of the property.
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// Gets or sets a value that represent whether the property will have a "get" and "set" method or just a "get" method.
        /// </summary>
        public bool HasSetter
        {
            get { return _hasSetter; }
            set { _hasSetter = value; }
        }
        private bool _hasSetter = true;

        /// <summary>
        /// Gets the name of the property backing field. This property is read-only and is generated from the <see cref="PropertyName"/> of this instance.
        /// </summary>
        public string FieldName
        {
            get
            {
                return ResolveFieldName();
            }
        }

        #endregion // Public Properties
        #region Private


        /// <summary>
        /// Recomputed on every read of FieldName, so it always follows the current PropertyName.
        /// </summary>
        private string ResolveFieldName()
        {
            // Lower-cases only the first character and prefixes an underscore, for example
            // "Amount" becomes "_amount". PropertyName must be non-null and non-empty, or indexing
            // [0] throws.
            string fieldName = string.Format("_{0}{1}", this.PropertyName.ToLower()[0], this.PropertyName.Substring(1));

            return fieldName;
        }

        #endregion // Private
    }
}
