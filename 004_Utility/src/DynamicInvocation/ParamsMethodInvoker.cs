/*
 * Wraps a reflected method with a delegate for invoking it and records whether its final parameter
 * gathers a variable argument list. The constructor sets every value once through the private
 * setters, so after construction the public getters only read those results.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Linq.Expressions;

using Utility.Reflection;

namespace DynamicInvocation {
    internal class ParamsMethodInvoker {
        private string name;
        private DynamicMethodDelegate invokeDelegate;
        private bool hasParamArray;
        private int parameterCount;
        private Type paramArrayType;

        public string GetName() {
            return name;
        }

        private void SetName(string value) {
            name = value;
        }

        public DynamicMethodDelegate GetInvokeDelegate() {
            return invokeDelegate;
        }

        private void SetInvokeDelegate(DynamicMethodDelegate value) {
            invokeDelegate = value;
        }

        public bool GetHasParamArray() {
            return hasParamArray;
        }

        private void SetHasParamArray(bool value) {
            hasParamArray = value;
        }

        public int GetParameterCount() {
            return parameterCount;
        }

        private void SetParameterCount(int value) {
            parameterCount = value;
        }

        public Type GetParamArrayType() {
            return paramArrayType;
        }

        private void SetParamArrayType(Type value) {
            paramArrayType = value;
        }

        /// <summary>
        /// Describes a method for invocation through a prebuilt delegate,
        /// noting whether its last parameter takes a variable list of arguments.
        /// </summary>
        /// <param name="methodInfo"></param>
        /// <param name="parameters"></param>
        public ParamsMethodInvoker(MethodInfo methodInfo, params object[] parameters) {
            // With no method, the delegate is null and the name stays null, so callers should
            // check the delegate before invoking.
            if (methodInfo == null) {
                SetInvokeDelegate(null);
                return;
            }

            SetName(methodInfo.Name);

            var allParameters = methodInfo.GetParameters();
            int parameterCount = allParameters.Length;
            // A lone array parameter counts even without the params marker. For M(int a, params
            // string[] b) this gives true, a count of 2 and string[]. For M(int a) nothing is set,
            // so the parameter count stays 0.
            if ((parameterCount > 0) &&
                (((parameterCount == 1) && allParameters[0].ParameterType.IsArray) ||
                 (allParameters[parameterCount - 1].GetCustomAttributes(typeof(ParamArrayAttribute), true).Length > 0))) {
                SetHasParamArray(true);
                SetParameterCount(parameterCount);
                SetParamArrayType(allParameters[parameterCount - 1].ParameterType);
            }
            // The delegate is set for every non-null method, whether or not it takes a param
            // array.
            SetInvokeDelegate(DelegateFactory.DelegateCache.GetOrCreate(methodInfo));
        }
    }
}
