/*
 * A marker for test methods or classes with an optional Reason. Reason stays null when the
 * parameterless constructor is used. The marker is applied once per target and is not inherited.
 */
using System;

namespace Prisarix.Studio.AutoTest
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class CwIgnoreAttribute : Attribute
    {
        public CwIgnoreAttribute()
        {
        }

        public CwIgnoreAttribute(string reason)
        {
            Reason = reason;
        }

        public string Reason { get; }
    }
}
