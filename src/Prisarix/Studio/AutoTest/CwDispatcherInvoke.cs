/*
 * A data-free marker for methods, applied at most once per method and not inherited by overrides.
 */
using System;

namespace Prisarix.Studio.AutoTest
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
    public class CwDispatcherInvoke : Attribute
    {
    }
}
