/*
 * Delegate shape for a no-argument call that returns an Object.
 */
using System;

namespace Utility.Reflection
{
    public delegate Object DynamicCtorDelegate();
}
