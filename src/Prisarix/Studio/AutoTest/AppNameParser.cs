/*
 * A parser that returns the name of the current ApplicationTypeEnum member, read through
 * ApplicationInformation. The overload takes any value and returns null for a value the enum does
 * not define.
 */
using System;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.Studio.AutoTest
{
    internal sealed class AppNameParser : IParser
    {
        public string Parse()
        {
            return Parse(ApplicationInformation.ApplicationType);
        }

        public string Parse(ApplicationTypeEnum applicationTypeEnum)
        {
            return System.Enum.GetName(typeof(ApplicationTypeEnum), applicationTypeEnum);
        }
    }
}
