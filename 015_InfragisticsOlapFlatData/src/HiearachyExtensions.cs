/*
 * Extension methods that build a HierarchyLevelDescriptor from an expression, a path string or a
 * data object, and append it to the descriptor's LevelDescriptors in call order.
 */
namespace Infragistics.Olap.FlatData
{
	#region Namespaces

	using System;
	using System.Linq.Expressions;

	#endregion //Namespaces

	public static class HiearachyExtensions
	{
		/// <summary>
		/// The HierarchyDescriptor&lt;T&gt; overloads need no type check, because the compiler
		/// already ties the expression to T.
		/// </summary>
		public static void AddLevel<T>(this HierarchyDescriptor<T> hierarhyDescriptor, Expression<Func<T, object>> expr, string levelName)
		{
			HierarchyLevelDescriptor desc = new HierarchyLevelDescriptor(expr, levelName);
			hierarhyDescriptor.LevelDescriptors.Add(desc);

		}

		public static void AddLevel<T>(this HierarchyDescriptor<T> hierarhyDescriptor,
			Expression<Func<T, object>> expr, string levelName, Expression<Func<T, object>> userDataExpr)
		{
			HierarchyLevelDescriptor desc = new HierarchyLevelDescriptor(expr, levelName, userDataExpr);
			hierarhyDescriptor.LevelDescriptors.Add(desc);
		}

		/// <summary>
		/// The untyped descriptor must match T exactly; a descriptor for a base or derived type
		/// throws ArgumentException.
		/// </summary>
		public static void AddLevel<T>(this HierarchyDescriptor hierarhyDescriptor, Expression<Func<T, object>> expr, string levelName)
		{
			if (hierarhyDescriptor.AppliesToPropertiesOfType != typeof(T))
				throw new ArgumentException(SR.GetString("DescriptorAppliesToPropertiesOfTypeMissmatch"));

			HierarchyLevelDescriptor desc = new HierarchyLevelDescriptor(expr, levelName);
			hierarhyDescriptor.LevelDescriptors.Add(desc);
		}

		/// <summary>
		/// The path string is stored as given and is not checked against T's members here, only the
		/// descriptor type is.
		/// </summary>
		public static void AddLevel<T>(this HierarchyDescriptor hierarhyDescriptor, string levelExpressionPath, string levelName)
		{
			if (hierarhyDescriptor.AppliesToPropertiesOfType != typeof(T))
				throw new ArgumentException(SR.GetString("DescriptorAppliesToPropertiesOfTypeMissmatch"));

			HierarchyLevelDescriptor desc = new HierarchyLevelDescriptor() { LevelExpressionPath = levelExpressionPath, LevelName = levelName };
			hierarhyDescriptor.LevelDescriptors.Add(desc);
		}

		/// <summary>
		/// Performs no type check, so any object can be added as level data.
		/// </summary>
		public static void AddLevel(this HierarchyDescriptor hierarhyDescriptor, object data, string levelName)
		{
			HierarchyLevelDescriptor desc = new HierarchyLevelDescriptor(data, levelName);
			hierarhyDescriptor.LevelDescriptors.Add(desc);
		}
	}
}
