using System;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Collections.Generic;
using System.ComponentModel;

namespace Infragistics.Olap
{
    /// <summary>
    /// Provides custom extensions for native types.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Exports the array to list.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="arrray">The arrray.</param>
        /// <returns></returns>
        public static List<T[]> ToList<T>(this T[,] arrray)
        {
            // Copies each row of a rectangular array into its own array, for example a 2x3 array
            // gives a list of two arrays of length 3.
            System.Collections.Generic.List<T[]> list = new System.Collections.Generic.List<T[]>();
            for (int i = 0; i < arrray.GetLength(0); i++)
            {
                T[] newArr = new T[arrray.GetLength(1)];
                for (int j = 0; j < arrray.GetLength(1); j++)
                {
                    newArr[j] = arrray[i, j];
                }
                list.Add(newArr);
            }
            return list;
        }


        /// <summary>
        /// Adds the order by expression.
        /// </summary>
        /// <param name="dataExpression">The data expression.</param>
        /// <param name="dynamicType">Type of the dynamic.</param>
        /// <param name="prop">The prop.</param>
        /// <param name="direction">The direction.</param>
        /// <returns></returns>
        public static Expression AddOrderBy(this Expression dataExpression, Type dynamicType, PropertyInfo prop, ListSortDirection direction)
        {
            // The lambda parameter must be of dynamicType, the element type of the queryable in
            // dataExpression, or the call below cannot bind.
            var parameter = Expression.Parameter(dynamicType, "dataObject");
            // The property is found again by name on dynamicType, so prop may come from another
            // type as long as the name exists there.
            var propertyAccess = Expression.Property(parameter, prop.Name);
            var sortLambda = Expression.Lambda(propertyAccess, parameter);

            string orderByDirection = "OrderBy";
            if (ListSortDirection.Descending == direction)
            {
                orderByDirection = "OrderByDescending";
            }

            // Builds a call to Queryable.OrderBy or OrderByDescending with type arguments element
            // type and key type; the expression is only composed here, not executed.
            var sortExpression = Expression.Call(
            typeof(Queryable),
            orderByDirection,
            new Type[] { dynamicType, prop.PropertyType },
            dataExpression,
            sortLambda
            );

            return sortExpression;
        }

        /// <summary>
        /// Adds the group by expression.
        /// </summary>
        /// <param name="dataExpression">The data expression.</param>
        /// <param name="dynamicType">Type of the dynamic.</param>
        /// <param name="prop">The prop.</param>
        /// <returns></returns>
        public static Expression AddGroupBy(this Expression dataExpression, Type dynamicType, PropertyInfo prop)
        {
            var parameter = Expression.Parameter(dynamicType, "dataObject");
            var propertyAccess = Expression.Property(parameter, prop.Name);
            var sortLambda = Expression.Lambda(propertyAccess, parameter);

            string orderByDirection = "GroupBy";

            // Builds Queryable.GroupBy on the same key selector; the result is a sequence of
            // groupings, not of dynamicType elements.
            var sortExpression = Expression.Call(
            typeof(Queryable),
            orderByDirection,
            new Type[] { dynamicType, prop.PropertyType },
            dataExpression,
            sortLambda
            );

            return sortExpression;
        }
    }
}
