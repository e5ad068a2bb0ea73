using System.Linq;
using System.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;

namespace Prisarix.Studio.Utils
{
    /// <summary>
    /// Names an application from its ApplicationTypeEnum member: the member's
    /// CadPlatforSpecificProductNameAttribute for the current CAD platform wins over its
    /// EnumValueAttribute; a member with neither is named by its identifier. Names are localized on
    /// every call, so they follow the current localization.
    /// </summary>
    public static class ApplicationNameResolver
    {
        /// <summary>
        /// The localized name of the application alone, e.g. for labels that add it in parentheses.
        /// </summary>
        public static string GetApplicationName(ApplicationTypeEnum applicationType)
        {
            // A value has other names too (the spellings the parts use, declared after it), and ToString may give any of
            // them: the first declared is the application's own, with its attributes.
            var field = typeof(ApplicationTypeEnum).GetFields(BindingFlags.Public | BindingFlags.Static)
                                                   .FirstOrDefault(f => (ApplicationTypeEnum)f.GetValue(null) == applicationType);
            if (field == null)
            {
                return applicationType.ToString();
            }

            var platformSpecific = field.GetCustomAttributes<CadPlatforSpecificProductNameAttribute>(false)
                                        .FirstOrDefault(attribute => attribute.Platform == CwPlatform.CadPlatform);
            if (platformSpecific != null)
            {
                return LocalizationManager.Localize(platformSpecific.Product);
            }

            var enumValue = field.GetCustomAttribute<EnumValueAttribute>(false);
            return enumValue != null ? enumValue.Title : applicationType.ToString();
        }

        /// <summary>
        /// The full product name: the product prefix, the platform's middle name (if any) and the
        /// application name, separated by spaces; empty parts are left out.
        /// </summary>
        public static string GetFullApplicationName(ApplicationTypeEnum applicationType, string prefix)
        {
            var parts = new[] { prefix, ApplicationPlatformMiddleNameProvider.GetApplicationMiddleName(), GetApplicationName(applicationType) };
            return string.Join(" ", parts.Where(part => !string.IsNullOrWhiteSpace(part)));
        }
    }
}
