/*
 * Describes one property for DynamicTypeBuilder.GenerateType: its type, its name, whether it gets
 * a setter, the attributes to apply, and a backing field name derived from the property name.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Olap
{
    public class DynamicTypePropertyInfo
    {
        #region variables

        /// <summary>
        /// Created on first read, so callers can add descriptors without creating the list.
        /// </summary>
        private List<DynamicCustomAttributeBuilder> _customAttributeBulders;
        private bool _hasSetter = true;

        #endregion

        #region initializations

        /// <summary>
        /// Initializes a new instance of the <see cref="DynamicTypePropertyInfo"/> class.
        /// </summary>
        public DynamicTypePropertyInfo()
        {
        }

        #endregion

        #region Ctors

        public List<DynamicCustomAttributeBuilder> DynamicCustomAttributeBuilders
        {
            get
            {
                if (_customAttributeBulders == null)
                {
                    _customAttributeBulders = new List<DynamicCustomAttributeBuilder>();
                }
                return _customAttributeBulders;
            }
        }

        public Type PropertyType { get; set; }

        public string PropertyName { get; set; }

        public bool HasSetter
        {
            get
            {
                return _hasSetter;
            }
            set
            {
                _hasSetter = value;
            }
        }

		public string FieldName
		{
			get
			{
				return this.ResolveFieldName();
			}
		}

		#endregion

		#region Private methods

		private string ResolveFieldName()
		{
			// Puts an underscore first and lower-cases the first character, so "Price" gives
			// "_price". PropertyName must be non-empty.
			var fieldName = string.Format("_{0}{1}", this.PropertyName.ToLower()[0], this.PropertyName.Substring(1));
			return fieldName;
		}

        #endregion
    }
}
