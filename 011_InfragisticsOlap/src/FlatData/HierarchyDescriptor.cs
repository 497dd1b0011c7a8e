/*
 * Defines a flat data hierarchy as a source property plus an ordered list of level descriptors.
 * The generic HierarchyDescriptor<T> checks a lambda that must select an instance property
 * declared directly on T, then records that property's name and T. The AddLevel extensions append
 * level descriptors in call order. The two overloads that take a plain HierarchyDescriptor
 * together with a type argument first require its recorded type to equal T exactly.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace Infragistics.Olap.FlatData
{
    public class HierarchyDescriptor
    {
        /// <summary>
        /// Created once in the constructor and exposed without a setter, so callers add levels to
        /// this same list rather than replacing it.
        /// </summary>
        private readonly List<HierarchyLevelDescriptor> _levelDescriptors;

        public HierarchyDescriptor()
        {
            _levelDescriptors = new List<HierarchyLevelDescriptor>();
        }

        public List<HierarchyLevelDescriptor> LevelDescriptors
        {
            get { return _levelDescriptors; }
        }

        /// <summary>
        /// Filled in by the generic constructor; on a plain HierarchyDescriptor both properties
        /// stay null until a caller sets them.
        /// </summary>
        public string SourcePropertyName { get; set; }
        public System.Type AppliesToPropertiesOfType { get; set; }
    }

    public sealed class HierarchyDescriptor<T> : HierarchyDescriptor
    {
        /// <summary>
        /// Validation runs in sequence, and each failed step throws before any property is
        /// assigned.
        /// </summary>
        public HierarchyDescriptor(Expression<Func<T, object>> propertyExpression)
        {
            if (propertyExpression == null)
            {
                throw new ArgumentNullException("propertyExpression");
            }

            if (propertyExpression.NodeType != ExpressionType.Lambda)
            {
                throw new ArgumentException("Expression with ExpressionType.Lambda is expected.");
            }

            // The simple case is when the body of a lambda directly points to a MemberExpression
            MemberExpression memberExpression = null;

            // A value-type property such as x => x.Date is wrapped in a Convert node because the
            // lambda returns object, so the body is unwrapped here; without this, value-type
            // properties would be rejected.
            UnaryExpression unaryExpression = propertyExpression.Body as UnaryExpression;
            if (unaryExpression != null)
            {
                memberExpression = unaryExpression.Operand as MemberExpression;
            }
            else
            {
                memberExpression = propertyExpression.Body as MemberExpression;
            }

            if (memberExpression == null)
            {
                throw new ArgumentException("LambdaExpression with property access is expected.");
            }

            // Check whether the member is a property
            if (memberExpression.Member.MemberType != MemberTypes.Property)
            {
                throw new ArgumentException("MemberExpression with member type of MemberTypes.Property is expected.");
            }

            // Check whether the property is instance property
            MethodInfo[] accessors = ((PropertyInfo)memberExpression.Member).GetAccessors();
            // GetAccessors() returns only public accessors, so an empty array means the property
            // has no public getter or setter. Only the first accessor is checked for being static.
            if (accessors != null && accessors.Length > 0)
            {
                if (accessors[0].IsStatic)
                {
                    throw new ArgumentException("Only expression pointing to instance property is allowed.");
                }
            }
            else
            {
                throw new ArgumentException("No accessors found for the specified property.");
            }

            // Check whether the declaring type of the property matches the generic type parameter
            if (memberExpression.Member.DeclaringType != typeof(T))
            {
                // A property inherited from a base class reports that base as its DeclaringType,
                // so x => x.Prop is rejected here even though it compiles for T.
                throw new ArgumentException("The declaring type of the property does not match the type of the generic parameter of this instance.");
            }

            // Only the property name is kept; the expression itself is discarded.
            SourcePropertyName = memberExpression.Member.Name;
            AppliesToPropertiesOfType = typeof(T);
        }

        public Type OriginDataType
        {
            get { return typeof(T); }
        }
    }

    public static class HiearachyExtensions
    {
        public static void AddLevel<T>(this HierarchyDescriptor<T> hierarhyDescriptor,
                                       Expression<Func<T, object>> expr, string levelName)
        {
            // No type check is needed here, because T is already fixed by the descriptor's own
            // generic type.
            var levelDescriptor = new HierarchyLevelDescriptor(expr, levelName);
            hierarhyDescriptor.LevelDescriptors.Add(levelDescriptor);
        }

        public static void AddLevel<T>(this HierarchyDescriptor hierarhyDescriptor,
                                       Expression<Func<T, object>> expr, string levelName)
        {
            // The comparison is exact, so a descriptor recorded for a derived or base type of T
            // throws.
            if (hierarhyDescriptor.AppliesToPropertiesOfType != typeof (T))
            {
                throw new ArgumentException(
                    "The type assigned to HierarchyDescriptor.AppliesToPropertiesOfType does not match the generic type parameter.");
            }

            var levelDescriptor = new HierarchyLevelDescriptor(expr, levelName);
            hierarhyDescriptor.LevelDescriptors.Add(levelDescriptor);
        }

        public static void AddLevel<T>(this HierarchyDescriptor hierarhyDescriptor,
                                       string levelExpressionPath, string levelName)
        {
            if (hierarhyDescriptor.AppliesToPropertiesOfType != typeof (T))
            {
                throw new ArgumentException(
                    "The type assigned to HierarchyDescriptor.AppliesToPropertiesOfType does not match the generic type parameter.");
            }

            var levelDescriptor = new HierarchyLevelDescriptor
                                      {
                                          LevelExpressionPath = levelExpressionPath,
                                          LevelName = levelName
                                      };
            hierarhyDescriptor.LevelDescriptors.Add(levelDescriptor);
        }

        /// <summary>
        /// This overload does no type check and passes the data object straight to the level
        /// descriptor.
        /// </summary>
        public static void AddLevel(this HierarchyDescriptor hierarhyDescriptor, object data, string levelName)
        {
            var levelDescriptor = new HierarchyLevelDescriptor(data, levelName);
            hierarhyDescriptor.LevelDescriptors.Add(levelDescriptor);
        }
    }
}
