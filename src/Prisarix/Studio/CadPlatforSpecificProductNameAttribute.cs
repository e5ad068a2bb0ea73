/*
 * An attribute that pairs a CAD platform with the localization key for the product name shown on
 * that platform.
 */
using System;
using System.ComponentModel;
using Prisarix.Utils;

namespace Prisarix.Studio
{
    public sealed class CadPlatforSpecificProductNameAttribute : Attribute
    {
        public CadPlatform Platform { get; }

        public PlatformLocalizationDictionary Product { get; }

        /// <summary>
        /// Rejects any value that is not defined in its enum, for either argument. For example,
        /// (CadPlatform)99 throws InvalidEnumArgumentException, which carries the parameter name
        /// and the integer 99.
        /// </summary>
        public CadPlatforSpecificProductNameAttribute(CadPlatform platform, PlatformLocalizationDictionary product)
        {
            if (!Enum.IsDefined(typeof(CadPlatform), platform))
            {
                throw new InvalidEnumArgumentException(nameof(platform), (int) platform, typeof(CadPlatform));
            }

            if (!Enum.IsDefined(typeof(PlatformLocalizationDictionary), product))
            {
                throw new InvalidEnumArgumentException(nameof(product), (int) product, typeof(PlatformLocalizationDictionary));
            }

            Platform = platform;
            Product = product;
        }
    }
}
