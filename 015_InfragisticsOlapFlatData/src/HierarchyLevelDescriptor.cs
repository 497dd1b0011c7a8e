/*
 * Describes one level of a hierarchy and extracts that level's value, an optional user-data value
 * and an optional sort key from a data object. The lambda expressions are not compiled whole.
 * GetExpressionData walks each tree itself, handling constants, the parameter, conversions, field
 * and property access, and method calls. Each member access or call is compiled into a delegate
 * through ReflectionHelper and cached per member in three dictionaries. When no level expression
 * is given, one is built on first use from LevelExpressionPath, or from a constant.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using System.ComponentModel.DataAnnotations;

namespace Infragistics.Olap.FlatData
{
    public class HierarchyLevelDescriptor
    {
        #region fields

        /// <summary>
        /// Set only by the internal constructor; when it is non-null, GetDataFromInstance returns
        /// it for every instance and ignores any level expression.
        /// </summary>
        private object _constantDataObject;

        /// <summary>
        /// Compiled getters keyed by member, filled on first use in GetExpressionData, so each
        /// member is compiled only once per descriptor.
        /// </summary>
        private IDictionary<PropertyInfo, Func<object, object>> _propertiesCache =
            new Dictionary<PropertyInfo, Func<object, object>>();
        private IDictionary<FieldInfo, Func<object, object>> _fieldsCache =
            new Dictionary<FieldInfo, Func<object, object>>();
        private IDictionary<MethodInfo, Func<object, object[], object>> _methodsCache =
            new Dictionary<MethodInfo, Func<object, object[], object>>();

        #endregion // fields

        #region ctor

        public HierarchyLevelDescriptor() { }

        public HierarchyLevelDescriptor(LambdaExpression levelExpression, string levelName)
        {
            this.LevelExpression = levelExpression;
            this.LevelName = levelName;
        }

        public HierarchyLevelDescriptor(LambdaExpression levelExpression, string levelName,
            LambdaExpression userDataExpression)
        {
            this.LevelExpression = levelExpression;
            this.UserDataExpression = userDataExpression;
            this.LevelName = levelName;
        }

        /// <summary>
        /// A null constantData leaves IsConstantDataExpression false, so the level then falls back
        /// to its expressions.
        /// </summary>
        internal HierarchyLevelDescriptor(object constantData, string levelName)
        {
            _constantDataObject = constantData;
            this.LevelName = levelName;
        }

        #endregion // ctor

        #region properties

        public string LevelName { get; set; }

        public string Description { get; set; }

        public LambdaExpression LevelExpression { get; set; }

        public LambdaExpression OrderByKeyExpression { get; set; }

        /// <summary>
        /// Dotted property path such as "Address.City", used only when LevelExpression is null.
        /// null means a constant lambda and an empty string means the object itself.
        /// </summary>
        public string LevelExpressionPath { get; set; }

        public LambdaExpression UserDataExpression { get; set; }

        protected internal bool IsConstantDataExpression
        {
            get { return _constantDataObject != null; }
        }
        #endregion // properties

        #region methods

        /// <summary>
        /// A null instance gives null before anything else. Otherwise the constant comes first;
        /// failing that, LevelExpression is built from the runtime type of the first instance seen
        /// and kept for every later call, then its body is evaluated.
        /// </summary>
        public object GetDataFromInstance(object instance)
        {
            if (instance == null) return null;
            if (IsConstantDataExpression)
                return _constantDataObject;
            if (this.LevelExpression == null)
                this.LevelExpression = this.ResolveLambdaExpression(instance.GetType());
            return this.GetExpressionData(instance, this.LevelExpression.Body);
        }

        /// <summary>
        /// Gives null when either the instance or the user-data expression is missing; no
        /// expression is built from a path here.
        /// </summary>
        public object GetUserDataFromInstance(object instance)
        {
            if (instance == null || this.UserDataExpression == null) return null;
            return this.GetExpressionData(instance, this.UserDataExpression.Body);
        }

        /// <summary>
        /// Gives null when either the instance or the sort-key expression is missing; no expression
        /// is built from a path here.
        /// </summary>
        public object GetOrderByKeyFromInstance(object instance)
        {
            if (instance == null || this.OrderByKeyExpression == null) return null;
            return this.GetExpressionData(instance, this.OrderByKeyExpression.Body);
        }

        /// <summary>
        /// Builds the level expression from a known type ahead of the first GetDataFromInstance
        /// call; does nothing if one is already set.
        /// </summary>
        public void ResolveLevelExpression(Type type)
        {
            if (this.LevelExpression == null)
                this.LevelExpression = this.ResolveLambdaExpression(type);
        }

        private System.Linq.Expressions.LambdaExpression ResolveLambdaExpression(
            Type dynamicType)
        {
            ParameterExpression param = Expression.Parameter(dynamicType, "dataObject");
            // Without a path, the lambda returns the constant data or, failing that, LevelName, so
            // the level value is the same for every object.
            if (LevelExpressionPath == null)
            {
                ConstantExpression constData = Expression.Constant(_constantDataObject ?? LevelName);
                return Expression.Lambda(constData, param);
            }
            // An empty path gives an identity lambda: the data object itself is the level value.
            if (LevelExpressionPath == string.Empty)
            {
                return Expression.Lambda(param, param);
            }
            // Only the first segment is used to pick the parameter type. If it is not a property
            // of the type, Expression.Property below throws ArgumentException.
            string[] bindedPropertyPath = this.LevelExpressionPath.Split('.');
            string baseClassTypePropertyName = bindedPropertyPath[0];
            PropertyInfo baseClassTypeProperty = dynamicType.GetProperty(baseClassTypePropertyName);
            Type cachedType = dynamicType;
            // Climbs base types while they still expose the first property; e.g. for Employee
            // deriving from Person, with Name declared on Person, cachedType moves to Person and
            // stops because object has no Name.
            while (baseClassTypeProperty != null && cachedType.BaseType != null)
            {
                baseClassTypeProperty = cachedType.BaseType.GetProperty(baseClassTypePropertyName);
                if (baseClassTypeProperty != null)
                    cachedType = cachedType.BaseType;
            }

            // Rebuilds the parameter with the base type found above, so the lambda's parameter is
            // that type rather than the runtime type passed in.
            param = Expression.Parameter(cachedType, "dataObject");
            MemberExpression memberExpression = Expression.Property(param, bindedPropertyPath[0]);

            // Each later segment is read as a property of the previous segment's type; e.g.
            // "Name.Length" reads Length on the string returned by Name.
            for (int i = 1; i < bindedPropertyPath.Length; i++)
            {
                memberExpression = Expression.Property(memberExpression, bindedPropertyPath[i]);
            }


            LambdaExpression result = Expression.Lambda(memberExpression, param);
            return result;
        }

        private object GetExpressionData(object instance, Expression expression)
        {
            // A missing expression, such as the Object of a static call, gives null.
            if (expression == null) return null;

            switch (expression.NodeType)
            {
                case ExpressionType.Constant:
                {
                    ConstantExpression constantExpression = (ConstantExpression)expression;
                    return constantExpression.Value;
                }

                case ExpressionType.MemberAccess:
                {
                    MemberExpression me = (MemberExpression)expression;

                    object data = null;
                    // Evaluates the owner first; static members have no owner expression, which
                    // leaves data null.
                    if (me.Expression != null)
                        data = this.GetExpressionData(instance, me.Expression);
                    switch (me.Member.MemberType)
                    {
                        case MemberTypes.Field:
                            var fieldInfo = me.Member as FieldInfo;
                            // A null owner on an instance field leaves data null instead of
                            // throwing, so a null anywhere along a chain like a.b.c makes the
                            // whole result null.
                            if (fieldInfo != null && (data != null || fieldInfo.IsStatic))
                            {
                                Func<object, object> func;
                                if (!_fieldsCache.TryGetValue(fieldInfo, out func))
                                {
                                    func = ReflectionHelper.CreateFieldGetMethod(fieldInfo);
                                    _fieldsCache.Add(fieldInfo, func);
                                }
                                data = func(data);
                            }
                            break;
                        case MemberTypes.Property:
                            var propertyInfo = me.Member as PropertyInfo;
                            if (propertyInfo != null)
                            {
                                // Decides whether the property is static from its getter,
                                // including non-public getters; a write-only property leaves
                                // @static false.
                                bool @static = propertyInfo.CanRead && propertyInfo.GetGetMethod(true).IsStatic;
                                if (data != null || @static)
                                {
                                    Func<object, object> func;
                                    if (!_propertiesCache.TryGetValue(propertyInfo, out func))
                                    {
                                        func = ReflectionHelper.CreatePropertyGetMethod(propertyInfo);
                                        _propertiesCache.Add(propertyInfo, func);
                                    }
                                    data = func(data);
                                }
                            }
                            break;
                        default:
                            // Any member kind other than a field or a property throws.
                            throw new NotImplementedException();
                    }
                    return data;
                }

                case ExpressionType.Call:
                {
                    MethodCallExpression mce = (MethodCallExpression)expression;

                    // Arguments are evaluated first, each by recursion, so they can themselves
                    // read members of the instance.
                    object[] arguments = new object[mce.Arguments.Count];

                    for (int i = 0; i < arguments.Length; i++)
                    {
                        arguments[i] = this.GetExpressionData(instance, mce.Arguments[i]);
                    }

                    // For a static method mce.Object is null, so target comes back null.
                    object target = this.GetExpressionData(instance, mce.Object);
                    MethodInfo mi = mce.Method;

                    Func<object, object[], object> func;
                    if (!_methodsCache.TryGetValue(mi, out func))
                    {
                        func = ReflectionHelper.CreateMethodInvoker(mce.Method);
                        _methodsCache.Add(mi, func);
                    }
                    return func(target, arguments);
                }

                // Conversions, such as the boxing of a value-type property in a lambda returning
                // object, are skipped; the operand's value is returned as is, so no cast or
                // numeric conversion is applied.
                case ExpressionType.Convert:
                {
                    UnaryExpression ue = (UnaryExpression)expression;
                    return this.GetExpressionData(instance, ue.Operand);
                }

                // The lambda parameter stands for the data object being read.
                case ExpressionType.Parameter:
                    return instance;

            }

            // Any other node type, such as arithmetic or a conditional, gives null rather than an
            // error.
            return null;
        }

        #endregion // methods
    }
}
