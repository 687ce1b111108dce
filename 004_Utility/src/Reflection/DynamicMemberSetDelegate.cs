/*
 * Delegate shape for writing one argument onto a given target object.
 */
using System;

namespace Utility.Reflection
{
    public delegate void DynamicMemberSetDelegate(Object target, Object arg);
}
