/*
 * Delegate shape for invoking on a target with an argument array, returning Object.
 */
using System;

namespace Utility.Reflection
{
    public delegate Object DynamicMethodDelegate(Object target, Object[] args);
}
