/*
 * A data-free marker for methods, applied once per method and inherited by overrides.
 */
using System;

namespace Prisarix.Studio.AutoTest
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class CwNotRunTestOnCiAttribute : Attribute
    {
    }
}
