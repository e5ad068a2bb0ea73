/*
 * Empty marker attribute, allowed at most once per assembly.
 */
using System;

namespace Prisarix.Platform.Localization
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    public class LocalizationAssemblyAttribute : Attribute
    {
    }
}
