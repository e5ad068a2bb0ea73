/*
 * A method marker, inherited by overrides, that carries an optional array of application types in
 * ApplicationType.
 */
using System;

namespace Prisarix.Studio.AutoTest
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class CwTestAttribute : Attribute
    {
        public ApplicationTypeEnum[] ApplicationType { get; set; }
    }
}
