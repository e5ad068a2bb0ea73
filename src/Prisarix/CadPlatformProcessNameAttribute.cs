/*
 * Attribute holding a process-name prefix, a type that must implement IProductPrefixGetter, and a
 * gate name. The constructor rejects null arguments and any getter type that does not implement
 * that interface. CwPlatform uses StartsWith from these attributes on CadPlatform fields to match
 * the running process.
 */
using System;

namespace Prisarix
{
    public sealed class CadPlatformProcessNameAttribute : Attribute
    {
        public string StartsWith { get; }
        public Type ProductPrefixGetter { get; }
        public string GateName { get; }

        public CadPlatformProcessNameAttribute(string startsWith, Type productPrefixGetter, string gateName)
        {
            Guard.ThrowIf.Argument.IsNull(startsWith, nameof(startsWith));
            Guard.ThrowIf.Argument.IsNull(productPrefixGetter, nameof(productPrefixGetter));
            Guard.ThrowIf.Argument.IsNull(gateName, nameof(gateName));
            // IsAssignableFrom also accepts the interface type itself, or any class or interface
            // deriving from it.
            if (!typeof(Platform.Platform.ProductNameGetters.IProductPrefixGetter).IsAssignableFrom(productPrefixGetter))
                throw new ArgumentException("productPrefixGetter not implements IProductPrefixGetter");

            StartsWith = startsWith;
            ProductPrefixGetter = productPrefixGetter;
            GateName = gateName;
        }
    }
}
