/*
 * Builds and caches, once per MethodInfo, a compiled delegate that calls the method with an object
 * target and an object array of arguments. Create builds an expression tree that casts each array
 * item to its parameter type and casts the target to the declaring type unless the method is
 * static. The result is boxed, or null for a void method.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Utility.Reflection
{
    public static class DelegateFactory
    {
        /// <summary>
        /// 每个方法一个缓存的 DynamicMethodDelegate：以 target 与参数数组调用该方法。
        /// </summary>
        public static class DelegateCache
        {
            private static readonly ConcurrentDictionary<MethodInfo, DynamicMethodDelegate> cache = new ConcurrentDictionary<MethodInfo, DynamicMethodDelegate>();

            public static DynamicMethodDelegate GetOrCreate(MethodInfo method)
            {
                // Under contention, GetOrAdd may run Create more than once for the same method,
                // but only one delegate is stored and returned.
                return cache.GetOrAdd(method, Create);
            }

            private static DynamicMethodDelegate Create(MethodInfo method)
            {
                ParameterExpression target = Expression.Parameter(typeof(object), "target");
                ParameterExpression args = Expression.Parameter(typeof(object[]), "args");
                // Argument i is args[i] converted to parameter i's type, so at call time a short
                // array throws IndexOutOfRangeException and a wrong item type throws
                // InvalidCastException.
                Expression[] arguments = method.GetParameters().Select((p, i) =>
                    (Expression)Expression.Convert(Expression.ArrayIndex(args, Expression.Constant(i)), p.ParameterType)).ToArray();
                Expression call = Expression.Call(method.IsStatic ? null : Expression.Convert(target, method.DeclaringType), method, arguments);
                Expression body = method.ReturnType == typeof(void)
                    ? (Expression)Expression.Block(call, Expression.Constant(null))
                    : Expression.Convert(call, typeof(object));
                return Expression.Lambda<DynamicMethodDelegate>(body, target, args).Compile();
            }
        }
    }
}
