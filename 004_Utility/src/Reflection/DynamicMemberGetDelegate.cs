/*
 * Delegate shape for reading a value from a given target object.
 */
using System;

namespace Utility.Reflection
{
    public delegate Object DynamicMemberGetDelegate(Object target);
}
