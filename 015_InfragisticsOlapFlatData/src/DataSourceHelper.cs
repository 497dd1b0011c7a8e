using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Windows;
using Infragistics.Olap.Data.Base;

namespace Infragistics.Olap.FlatData
{
    /// <summary>wraps a data source</summary>
    /// <remarks>
    ///     this helper can be used when an instance is going to performs operations
    ///     on large data sources, the constructor tries to get the type of the data
    ///     once so it does not have to be resolved by reflection on every call.
    ///     When the data source is a IList its indexer and count are used directly,
    ///     otherwise the data source is enumerated.
    /// </remarks>
    public class DataSourceHelper
    {
        private IEnumerable _dataSource;

        /// <summary>Initializes the helper</summary>
        /// <param name="dataSource">the data source to wrap</param>
        public DataSourceHelper(IEnumerable dataSource)
        {
            _dataSource = dataSource;
            CachedType = ResolveItemType(dataSource);
        }

        /// <summary>computes the type of data of the collection</summary>
        /// <remarks>the type of the first enumerated item is compared with the generic arguments
        ///     of the collection type, or of its enumerator type when the collection is not generic.
        /// </remarks>
        /// <param name="dataSource"></param>
        public static Type ResolveItemType(IEnumerable dataSource)
        {
            Type enumeratorType = null, genericEnType = null;
            // Only the first item is read from this enumerator, so a lazily computed source is
            // still started once here and enumerated again by later calls.
            IEnumerator enumerator = dataSource.GetEnumerator();

            // A null enumerator is reported as an InvalidEnumeratorException instead of failing
            // later on MoveNext.
            if (enumerator == null)
            {
                throw new InvalidEnumeratorException(SR.GetString("InvalidEnumeratorException"));
            }

            // An empty source, or one whose first item is null, leaves the item type unknown, and
            // the generic arguments alone decide the result.
            if (enumerator.MoveNext())
            {
                object item = enumerator.Current;

                if (item != null)
                {
                    enumeratorType = item.GetType();
                }
            }

            Type t = dataSource.GetType();

            if (t.IsGenericType)
            {
                Type[] genericArgs = t.GetGenericArguments();

                if (genericArgs.Length > 0)
                {
                    // When several generic arguments exist, the one equal to the first item's
                    // runtime type wins, so a dictionary-like type with a matching value argument
                    // picks that argument.
                    foreach (Type gt in genericArgs)
                    {
                        if (gt == enumeratorType)
                        {
                            genericEnType = gt;
                        }
                    }

                    if (genericEnType == null)
                    {
                        // With no match the first generic argument is taken, which may be a base
                        // type or interface of the real items.
                        genericEnType = genericArgs[0];
                    }
                }
            }
            else
            {
                // Non-generic collections such as ArrayList can still hand out a generic
                // enumerator, whose arguments are tried the same way.
                t = enumerator.GetType();

                if (t.IsGenericType)
                {
                    Type[] genericArgs = t.GetGenericArguments();

                    if (genericArgs.Length > 0)
                    {
                        foreach (Type gt in genericArgs)
                        {
                            if (gt == enumeratorType)
                            {
                                genericEnType = gt;
                            }
                        }

                        if (genericEnType == null)
                        {
                            genericEnType = genericArgs[0];
                        }
                    }
                }
            }

            Type type;

            // An item type always wins over a generic argument that is missing, object, or one of
            // the two entity base types, because those say nothing about the record's own
            // properties.
            if (enumeratorType != null && genericEnType == null)
            {
                // if we fail to get the generic type we go for the item type, 
                // this can throw an exception when ria entity is passed for 
                // non ria entity types
                type = enumeratorType;
            }
            else if (enumeratorType == null && genericEnType != null)
            {
                // this is the IQueryable scenario where the only way to get the type
                // is to inspect the generic type.
                type = genericEnType;
            }
            else if (genericEnType != null &&
                        genericEnType != typeof(object) &&
                        genericEnType.FullName != "System.Windows.Ria.Entity" &&
                        genericEnType.FullName != "System.ServiceModel.DomainServices.Client.Entity")
            {
                // if generic type is useful then I can use it
                type = genericEnType;
            }
            else
            {
                // enumeratorType must be used in any other case
                type = enumeratorType;
            }

            // The result is null when the source is empty or starts with null and no generic
            // argument is found.
            return type;
        }


        /// <summary>
        /// Gets the instance type
        /// </summary>
        /// <remarks>	
        /// CachedType is initialized in constructor 
        /// </remarks>
        public Type CachedType { get; private set; }

        /// <summary>Computes the numbers of records "rows" in the data source</summary>
        /// <remarks>
        ///     The data source could not be a IList interface
        ///     so it must be enumerated to calculate the collection
        ///     record count.
        /// </remarks>
        /// <returns>the number of records</returns>
        public int TotalRecordCount
        {
            get
            {
                // IList sources answer in constant time; any other source is fully enumerated on
                // every read of this property.
                if (IListData != null)
                {
                    return IListData.Count;
                }

                // we run the search this time
                int recordCount = 0;

                // The enumeration is repeated on each call, so a source that changes between calls
                // gives the current count.
                foreach (object item in _dataSource)
                {
                    recordCount++;
                }

                return recordCount;
            }
        }

        /// <summary>
        /// Gets data source as IList
        /// </summary>
        /// <remarks>
        ///     This is ready for future use is cases where a faster way to perform operations over the 
        ///     list is required.
        /// </remarks>
        protected IList IListData
        {
            get
            {
                return _dataSource as IList;
            }
        }

        /// <summary>
        /// Gets the properties of data
        /// </summary>
        /// <returns>An array of System.Reflection.PropertyInfo with properties of data</returns>
        public PropertyInfo[] GetDataProperties()
        {
            // CachedType is null for an empty, non-generic source, and this call then throws a
            // NullReferenceException.
            return this.CachedType.GetProperties();
        }

        /// <summary>
        /// Get the record at the given index
        /// </summary>
        /// <remarks>
        ///     Unlike the COM interface this method does not tracks the current index
        ///     so the index must be control from the collection object.
        /// </remarks>
        /// <param name="recordIndex">The zero based index to retrieve</param>
        /// <returns>the data record object</returns>
        public object GetRecord(int recordIndex)
        {
            if (_dataSource != null)
            {
                if (IListData != null)
                {
                    // The IList indexer decides out-of-range behaviour, normally an
                    // ArgumentOutOfRangeException, while the enumerating path returns null
                    // instead.
                    return IListData[recordIndex];
                }

                // I must enumerate the collection to get the 
                // record object
                int recordCount = 0;

                // Each call walks from the start, so reading every record by index this way costs
                // quadratic time, e.g. 1,000 records take about 500,000 steps.
                foreach (object item in _dataSource)
                {
                    if (recordCount == recordIndex)
                    {
                        return item;
                    }

                    recordCount++;
                }
            }

            // A null source or an index at or past the end, including a negative index, gives
            // null.
            return null;
        }
    }
}
