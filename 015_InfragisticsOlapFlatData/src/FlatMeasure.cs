using System;
using System.Linq;
using System.Reflection;
using Infragistics.Olap.Data;
using Infragistics.Olap.Data.Base;

namespace Infragistics.Olap.FlatData
{
    /// <summary>
    /// Measure whose values are read from a property of the flat data objects
    /// </summary>
    public class FlatMeasure : Measure, IAggregateable
    {
        /// <summary>Initializes the instance </summary>
        /// <param name="name">Internal name of the measure which is used as an identifier. Should not be null</param>
        /// <param name="uniqueName">
        ///     Unique name of the measure, used when multiple measures should resolve to the same object <para />
        ///     (for example with different date formats). If the value is null name param is used instead
        /// </param>
        /// <param name="caption">Caption of the measure, which is used for display. If the value is null name param is used instead</param>
        /// <param name="description">Description of the measure</param>
        /// <param name="groupName">
        ///     Name of the group which the measure belongs to.<para />
        ///     If value is null then the measure is returned when the parent hierarchy collection is accessed
        /// </param>
        /// <param name="aggregatorType">
        ///     Type of the aggregator, which is used when summarizing values
        /// </param>
        /// <param name="aggregator">the aggregator associated with the measure</param>
        /// <param name="propertyInfo">used to get the property value from an instance</param>
        public FlatMeasure(PropertyInfo propertyInfo, string name, string uniqueName, string caption, string description, string groupName, AggregatorType aggregatorType, IAggregator aggregator)
            : base(name, uniqueName, caption, description, groupName, aggregatorType)
        {
            // The aggregator is kept even without a property, so a measure can exist for
            // summarizing only.
            this.Aggregator = aggregator;

            // without a property there is no value getter
            if (propertyInfo != null)
            {
                this.PropertyInfo = propertyInfo;
                // The getter is built once here so each read avoids a reflection lookup.
                this.GetValueFromInstance = ReflectionHelper.CreatePropertyGetMethod(propertyInfo);
            }
        }


        /// <summary>Gets property info associated with the measure</summary>
        public PropertyInfo PropertyInfo { get; private set; }


        /// <summary>
        /// Gets information whether the measure holds compound data, i.e. whether its aggregator is a compound aggregator
        /// </summary>
        public bool IsCompoundMeasure
        {
            get
            {
                // A null aggregator counts as not compound.
                return this.Aggregator is ICompoundAggregator;
            }
        }

        /// <summary>
        /// Gets and sets the aggregator assoicated with the measure
        /// </summary>
        public IAggregator Aggregator { get; set; }


        /// <summary>An internal delegate that presets fast way to get property value from the instance</summary>
        private Func<object, Object> GetValueFromInstance { get; set; }


        /// <summary>Gets the property value from an object</summary>
        /// <param name="instance">the data row whose data object the value is read from</param>
        /// <returns>the property value</returns>
        public object GetValue(object instance)
        {
            // A measure built without a property always reads as null.
            if( GetValueFromInstance == null )
            {
                return null;
            }
            else
            {
                // The argument must be a DataRowMetadata; any other object throws an
                // InvalidCastException, and a null argument throws a NullReferenceException.
                object returnValue = GetValueFromInstance.Invoke( ( (DataRowMetadata)instance ).DataObject );
            
                return returnValue;
            }
        } 
    }    
}
