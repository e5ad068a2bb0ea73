/*
 * A parameter attribute that holds path segments in Collection. The string overload stores the
 * segments as given. The object overload turns each argument into text through
 * LocalizationManager.Localize.
 */
using System;
using System.Linq;
using Prisarix.Platform.Localization;

namespace Prisarix.Studio.AutoTest
{
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class TestSourcePathAttribute : Attribute
    {
        public string[] Collection { get; }

        public TestSourcePathAttribute(params string[] file)
        {
            Collection = file;
        }

        public TestSourcePathAttribute(params object[] file)
        {
            Collection = file.Select(LocalizationManager.Localize).ToArray();
        }
    }
}
