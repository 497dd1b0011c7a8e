/*
 * Builds compiled delegates that read a field or property, or invoke a method, through
 * object-typed parameters, so callers avoid reflection on each call. Each method builds an
 * expression tree that casts the object argument to the member's ReflectedType, applies the
 * member, boxes the result to object and compiles the tree. Static members take no instance. Each
 * call compiles a new delegate, and HierarchyLevelDescriptor caches the results per member.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.Linq.Expressions;

namespace Infragistics.Olap.FlatData
{
    public static class ReflectionHelper
    {
        public static Func<object, object> CreateFieldGetMethod(FieldInfo fieldInfo)
        {
            ParameterExpression paramExpression = Expression.Parameter(typeof(object), "p");

            // Static fields get a null instance expression, so the object argument is ignored.
            UnaryExpression instanceExpression = fieldInfo.IsStatic ?
                null : Expression.Convert(paramExpression, fieldInfo.ReflectedType);

            MemberExpression propExpression = Expression.Field(instanceExpression, fieldInfo);
            // Boxes value-type fields so every getter returns object.
            UnaryExpression convPropExpression = Expression.Convert(propExpression, typeof(object));

            Expression<Func<object, object>> lambdaExpression =
                Expression.Lambda<Func<object, object>>(convPropExpression, paramExpression);

            return lambdaExpression.Compile();
        }

        public static Func<object, object> CreatePropertyGetMethod(PropertyInfo propertyInfo)
        {
            // A write-only property gives null instead of a getter.
            if (!propertyInfo.CanRead) return null;
            ParameterExpression paramExpression = Expression.Parameter(typeof(object), "instance");

            // GetGetMethod(true) also finds a non-public getter for the static check.
            UnaryExpression instanceExpression = propertyInfo.GetGetMethod(true).IsStatic ?
                null : Expression.Convert(paramExpression, propertyInfo.ReflectedType);

            MemberExpression propExpression = Expression.Property(instanceExpression, propertyInfo);
            UnaryExpression convPropExpression = Expression.Convert(propExpression, typeof(object));

            Expression<Func<object, object>> lambdaExpression =
                Expression.Lambda<Func<object, object>>(convPropExpression, paramExpression);

            return lambdaExpression.Compile();
        }

        public static Func<object, object[], object> CreateMethodInvoker(MethodInfo methodInfo)
        {
            ParameterExpression paramExpression = Expression.Parameter(typeof(object), "instance");
            ParameterExpression paramArgumentsExpression = Expression.Parameter(typeof(object[]), "parameters");
            
            List<Expression> argExpressions = new List<Expression>();
            ParameterInfo[] paramInfos = methodInfo.GetParameters();
            
            for (int i = 0; i < paramInfos.Length; i++)
            {
                // Parameter i reads parameters[i] and casts it to the declared type, so the array
                // must hold at least one element of a matching type for each parameter.
                BinaryExpression indexExpression = Expression.ArrayIndex(paramArgumentsExpression, Expression.Constant(i));
                UnaryExpression argExpression = Expression.Convert(indexExpression, paramInfos[i].ParameterType);

                argExpressions.Add(argExpression);
            }

            UnaryExpression instanceExpression = methodInfo.IsStatic ?
                null : Expression.Convert(paramExpression, methodInfo.ReflectedType);

            MethodCallExpression callExpression = Expression.Call(instanceExpression, methodInfo, argExpressions);
            // A void call cannot be converted to object, so it is compiled as an Action and
            // wrapped in a lambda that returns null.
            if (callExpression.Type == typeof(void))
            {
                Expression<Action<object, object[]>> voidLambdaExpressionVoid =
                    Expression.Lambda<Action<object, object[]>>(callExpression, paramExpression, paramArgumentsExpression);
                Action<object, object[]> execute = voidLambdaExpressionVoid.Compile();
                return (instance, parameters) =>
                {
                    execute(instance, parameters);
                    return null;
                };
            }
            else
            {
                UnaryExpression convVoidCallExpression = Expression.Convert(callExpression, typeof(object));
                Expression<Func<object, object[], object>> voidLambdaExpression =
                    Expression.Lambda<Func<object, object[], object>>(convVoidCallExpression, paramExpression, paramArgumentsExpression);
                return voidLambdaExpression.Compile();
            }
        }

    }

}
