/*
 * A class-level registrar attribute marked with DependencyType. It carries Text and Category
 * strings, which are set through named arguments where the attribute is applied.
 */
using System;
using Prisarix.Platform.Platform;
using Prisarix.Utils;

namespace Prisarix.Platform.AutoTest
{
    [AttributeUsage(AttributeTargets.Class)]
    [DependencyType]
    public sealed class CwTestClassAttribute : TypeRegistrarAttribute
    {
        public string Text { get; set; }

        public string Category { get; set; }
    }
}
