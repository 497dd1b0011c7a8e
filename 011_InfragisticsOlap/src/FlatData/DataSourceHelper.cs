using System.Collections;
using System.Reflection;
using System;

namespace Infragistics.Olap.FlatData
{
    public class DataSourceHelper
    {
        public DataSourceHelper(IEnumerable dataSource)
        {
            _dataSource = dataSource;
            // The item type is resolved once here. A null dataSource fails at GetEnumerator.
            CachedType = ResolveItemType(dataSource);
        }

        /// <summary>
        /// Gets the cachedType.
        /// </summary>
        /// <value>The cachedType.</value>
        public Type CachedType { get; private set; }

        /// <summary>
        /// Gets the TotalRecordCount property.
        /// Gets the total record count of the underlying datasource.
        /// </summary>
        public int TotalRecordCount
        {
            get
            {
                if(IListData != null)
                    return IListData.Count;
                else
                {
                    // A source that is not an IList is enumerated in full on every read, so the
                    // cost is O(n) each time.
                    var count = 0;
                    foreach (var o in _dataSource) { count++; }
                    return count;
                }
            }
        }

        /// <summary>
        /// Gets the IListData property.
        /// Gets the data source as IList object.
        /// </summary>
        /// <value>The IData list.</value>
        protected IList IListData
        {
            get
            {
                return _dataSource as IList;
            }
        }

        /// <summary>
        /// Resolves the type of the item in specified data source.
        /// </summary>
        /// <param name="dataSource">The data source.</param>
        public static Type ResolveItemType(IEnumerable dataSource)
        {
            Type realType = null;
            Type genericType = null;

            var enumerator = dataSource.GetEnumerator();
            if (enumerator == null)
            {
                throw new InvalidEnumeratorException(SR.GetString("InvalidEnumeratorException"));
            }

            // Only the first item is read and the enumerator is never reset. An empty source, or a
            // null first item, leaves realType null.
            if (enumerator.MoveNext())
            {
                // inferred from first object
                object first = enumerator.Current;
                if (first != null)
                {
                    realType = first.GetType();
                }
            }

            Type t = dataSource.GetType();
            if (t.IsGenericType)
            {
                Type[] genericArgs = t.GetGenericArguments();
                if (genericArgs.Length > 0)
                {
                    // The type argument equal to the first item's runtime type is preferred;
                    // otherwise the first argument is used. For example, with arguments (string,
                    // Order) and a first item of type Order, Order is chosen.
                    foreach (Type type in genericArgs)
                    {
                        if (type == realType)
                        {
                            genericType = type;
                        }
                    }

                    if (genericType == null)
                    {
                        genericType = genericArgs[0];
                    }
                }
            }
            else
            {
                // A non-generic source, such as a plain array or a custom collection, may still
                // hand out a generic enumerator, so its type arguments are tried next.
                t = enumerator.GetType();
                if (t.IsGenericType)
                {
                    Type[] genericArgs = t.GetGenericArguments();
                    if (genericArgs.Length > 0)
                    {
                        foreach (Type type in genericArgs)
                        {
                            if (type == realType)
                            {
                                genericType = type;
                            }
                        }

                        if (genericType == null)
                        {
                            genericType = genericArgs[0];
                        }
                    }
                }
            }

            Type ret = null;

            // if we find an inferred type and no generically specified one:
            if (realType != null && genericType == null)
            {
                ret = realType;
            }
                // if we find a generically specified type, but no inferred one:
            else if (realType == null && genericType != null)
            {
                ret = genericType;
            }
            else if (genericType != null && genericType != typeof(object)
                && genericType.FullName != "System.Windows.Ria.Entity"
                    && genericType.FullName != "System.ServiceModel.DomainServices.Client.Entity")
            {
                ret = genericType;
            }
            else
            {
                // Both types were found and the generic one is object or a RIA entity base class,
                // so the runtime type of the first item is the more specific choice.
                ret = realType;
            }
            return ret;
        }

        /// <summary>
        /// Gets the data properties of the underlying datasource.
        /// </summary>
        public PropertyInfo[] GetDataProperties()
        {
            // CachedType is null when the source is empty and gives no generic type, so this call
            // then throws.
            return this.CachedType.GetProperties();
        }

        /// <summary>
        /// Gets the record at the specified record index.
        /// </summary>
        /// <param name="recordIndex">Index of the record.</param>
        public object GetRecord(int recordIndex)
        {
            if (this._dataSource != null)
            {
                if (this.IListData != null)
                {
                    return this.IListData[recordIndex];
                }
                else
                {
                    // Without IList, each call walks from the start. An index that is past the end
                    // or negative returns null instead of throwing.
                    int counter = 0;
                    foreach (var o in this._dataSource)
                    {
                        if (counter == recordIndex)
                        {
                            return o;
                        }
                        counter++;
                    }
                }
            }
            return null;
        }

        #region Private Members
        /// <summary>
        /// Member for the IEnumerable dataSource
        /// </summary>
        private IEnumerable _dataSource;
        #endregion
    }
}
