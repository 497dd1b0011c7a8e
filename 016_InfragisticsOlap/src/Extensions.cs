using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Collections.Generic;

namespace Infragistics.Olap
{
    /// <summary>
    /// Helper extension methods for Dynamic runtime added to the .NET framework.
    /// </summary>
    public static class Extensions
    {
		#region initializations

		#region Linq GroupBy

		/// <summary>
		/// These cache the first generic overload Queryable or Enumerable lists under each name.
		/// The expected arguments are (source, lambda) for GroupBy and (source) for ToList, so this
		/// relies on reflection's ordering returning the simplest overload first.
		/// </summary>
		private static MethodInfo groupByMethodInfo = typeof(Queryable).GetMethods().Where(m => m.Name == "GroupBy" && m.IsGenericMethod).First();

		#endregion

		#region Linq Where

		private static MethodInfo whereMethodInfo = typeof(Queryable).GetMethods().Where(m => m.Name == "Where" && m.IsGenericMethod).First();

		#endregion

		#region Linq Except

		private static MethodInfo exceptMethodInfo = typeof(Queryable).GetMethods().Where(m => m.Name == "Except" && m.IsGenericMethod).First();

		#endregion

		#region Linq Intersect

		private static MethodInfo intersectMethodInfo = typeof(Queryable).GetMethods().Where(m => m.Name == "Intersect" && m.IsGenericMethod).First();

		#endregion

		#region Linq ToList

		private static MethodInfo toListMethodInfo = typeof(Enumerable).GetMethods().Where(m => m.Name == "ToList" && m.IsGenericMethod).First();

		#endregion

		#endregion

		#region EnumerableExtension Methods

		/// <summary>
		/// Converts Two dimensional array to list.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="arrray">The arrray.</param>
		/// <returns></returns>
		public static List<T[]> ToList<T>(this T[,] arrray)
		{
			var resList = new List<T[]>();
			// Each row of the 2D array becomes its own array, e.g. a 2x3 array yields a list of
			// two 3-element arrays.
			for (int i = 0; i < arrray.GetLength(0); i++)
			{
				T[] oArray = new T[arrray.GetLength(1)];
				for (int j = 0; j < arrray.GetLength(1); j++)
				{
					oArray[j] = arrray[i, j];
				}
				resList.Add(oArray);
			}

			return resList;
		}

		/// <summary>
		/// Executes the Cast method from Enumerable using late binding.
		/// </summary>
		/// <param name="source"></param>
		/// <param name="type"></param>
		/// <returns></returns>
		public static IEnumerable Cast(this IEnumerable source, Type type)
		{
			// The Cast lookup is repeated on every call and not cached like the others; Enumerable
			// has only one generic Cast.
			var castMethod = typeof(Enumerable).GetMethods().Where(m => m.Name == "Cast" && m.IsGenericMethod).First();
			castMethod = castMethod.MakeGenericMethod(type);

			// Enumerable.Cast is deferred, so invalid element conversions fail only when the
			// result is enumerated.
			return (IEnumerable)castMethod.Invoke(null, new object[] { source });
		}

		#endregion

		#region Queryable Methods
		
		/// <summary>
		/// Adds to the Dynamic expression orderBy
		/// </summary>
		/// <param name="dataExpression"></param>
		/// <param name="dynamicType"></param>
		/// <param name="prop"></param>
		/// <param name="direction"></param>
		/// <returns></returns>
		public static Expression AddOrderBy(this Expression dataExpression, Type dynamicType, PropertyInfo prop, ListSortDirection direction)
		{
			// set the Expression parameters, lambda
			var parameterExpressionComparable = Expression.Parameter(dynamicType, "dataObject");

			// The property is found by name on dynamicType, so prop must have a matching property
			// there, not merely on some other type.
			var memberExpressionComparable = Expression.Property(parameterExpressionComparable, prop.Name);

			var lambdaExpressionComparable = Expression.Lambda(memberExpressionComparable, parameterExpressionComparable);

			// call the LINQ delegate for the orderBy
			var method = "OrderBy";
			if (ListSortDirection.Descending == direction)
			{
				method = "OrderByDescending";
			}

			// The result wraps dataExpression; it becomes a query only once a provider evaluates
			// it. Repeated calls stack OrderBy calls, with the last one becoming the primary sort.
			var expressionResult = Expression.Call(typeof(Queryable), method, new Type[] { dynamicType, prop.PropertyType }, dataExpression, lambdaExpressionComparable);

			return expressionResult;
		}

		/// <summary>
		/// Adds to the Dynamic expression groupBy
		/// </summary>
		/// <param name="dataExpression"></param>
		/// <param name="dynamicType"></param>
		/// <param name="prop"></param>
		/// <returns></returns>
		public static Expression AddGroupBy(this Expression dataExpression, Type dynamicType, PropertyInfo prop)
		{
			// set the Expression parameters, lambda
			ParameterExpression parameterExpressionComparable = Expression.Parameter(dynamicType, "dataObject");

			MemberExpression memberExpressionComparable = Expression.Property(parameterExpressionComparable, prop.Name);

			LambdaExpression lambdaExpressionComparable = Expression.Lambda(memberExpressionComparable, parameterExpressionComparable);

			// call the LINQ delegate for the groupBy
			string method = "GroupBy";

			// Builds Queryable.GroupBy<dynamicType, key> with the property as the grouping key.
			Expression expressionResult = Expression.Call(typeof(Queryable), method, new Type[] { dynamicType, prop.PropertyType }, dataExpression, lambdaExpressionComparable);
			return expressionResult;
		}

		/// <summary>
		/// Gets the group by method info.
		/// </summary>
		/// <param name="sourceType">Type of the source.</param>
		/// <param name="keyType">Type of the key.</param>
		/// <returns></returns>
		public static MethodInfo GetGroupByMethod(Type sourceType, Type keyType)
		{
			MethodInfo groupByMethod = groupByMethodInfo.MakeGenericMethod(sourceType, keyType);
			return groupByMethod;
		}

		/// <summary>
		/// Executes the Group by on the specified sequence by calling MethodInfo.Invoke .
		/// </summary>
		/// <param name="items"></param>
		/// <param name="methodInfo">The method info.</param>
		/// <param name="groupByExpression">The group by expression.</param>
		/// <returns></returns>
		public static IEnumerable GroupBy(this IEnumerable items, MethodInfo methodInfo, LambdaExpression groupByExpression)
		{
			// methodInfo must be a closed Queryable.GroupBy whose source type matches the
			// elements, e.g. from GetGroupByMethod.
			IEnumerable groupedItems = (IEnumerable)methodInfo.Invoke(null, new Object[] { items.AsQueryable(), groupByExpression });
			return groupedItems;
		}

		/// <summary>
		/// Executes the Group by on the specified sequence.
		/// </summary>
		/// <param name="items">The items.</param>
		/// <param name="groupByExpression">The group by expression.</param>
		/// <param name="sourceType">Type of the source.</param>
		/// <param name="keyType">Type of the key.</param>
		/// <returns></returns>
		public static IEnumerable GroupBy(this IEnumerable items, LambdaExpression groupByExpression, Type sourceType, Type keyType)
		{
			MethodInfo groupByMethod = groupByMethodInfo.MakeGenericMethod(sourceType, keyType);
			IEnumerable groupedItems = (IEnumerable)groupByMethod.Invoke(null, new Object[] { items.AsQueryable(), groupByExpression });
			return groupedItems;
		}

		/// <summary>
		/// Gets the Method info of Linq ToList method.
		/// </summary>
		/// <param name="sourceType">Type of the source.</param>
		/// <returns></returns>
		public static MethodInfo GetToListMethod(Type sourceType)
		{
			MethodInfo toListMethod = toListMethodInfo.MakeGenericMethod(sourceType);
			return toListMethod;
		}

		/// <summary>
		/// Executes the ToList on the specified sequence
		/// by invoking the methodInfo.Invoke method.
		/// </summary>
		/// <param name="source">The source.</param>
		/// <param name="methodInfo">The method info.</param>
		/// <returns></returns>
		public static IList ToList(this IEnumerable source, MethodInfo methodInfo)
		{
			// methodInfo must be a closed ToList from GetToListMethod; the cast to IList holds
			// because List<T> implements it.
			var results = (IList)methodInfo.Invoke(null, new object[] { source });
			return results;
		}

		/// <summary>
		/// Executes the ToList on the specified sequence.
		/// </summary>
		/// <param name="source">The source.</param>
		/// <param name="sourceType">Type of the source.</param>
		/// <returns></returns>
		public static IList ToList(this IEnumerable source, Type sourceType)
		{
			var toListMethod = toListMethodInfo.MakeGenericMethod(sourceType);
			var results = (IList)toListMethod.Invoke(null, new object[] { source });
			return results;
		}

		#endregion
	}
}
