/*
 * License terms with no end date, tied to one major version of the product.
 */
using System;
using JetBrains.Annotations;

namespace Prisarix.Platform.Licensing.Terms;

[Serializable]
public sealed class LicenseTermPerpetual([CanBeNull] string userName, [NotNull] string productName, string version, Guid licenseId, bool notForResale = false)
    : LicenseTerms(userName, productName, licenseId, notForResale)
{
    [NotNull]
    private string Version { get; } = version;

    public override LicenseStatus Validate(ProductInfo validationInfo)
    {
        // Version.TryParse needs at least major.minor, so a stored "3" fails. Example: a "3.1"
        // license passes for product 3.5 but not for 4.0; the base class then checks the product
        // name.
        if (!System.Version.TryParse(Version, out var v))
        {
            return LicenseStatus.Invalid;
        }

        if (validationInfo.Version.Major != v.Major)
        {
            return LicenseStatus.Invalid;
        }

        return base.Validate(validationInfo);
    }
}
