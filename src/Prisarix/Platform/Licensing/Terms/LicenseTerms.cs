/*
 * Signed, serialized license terms shared by every license kind: owner, product, id and resale
 * flag. Subclasses check their own conditions in Validate first and then call this base check.
 */
using System;
using JetBrains.Annotations;

namespace Prisarix.Platform.Licensing.Terms;

[Serializable]
public abstract class LicenseTerms(string userName, string productName, Guid licenseId, bool notForResale)
{
    public string UserName { get; } = userName;

    public bool NotForResale { get; } = notForResale;

    [NotNull]
    private string ProductName { get; } = productName;

    [NotNull]
    public Guid LicenseId { get; } = licenseId;
    public virtual LicenseStatus Validate(ProductInfo validationInfo)
    {
        var isValid = true;
        
        // The product name comparison is ordinal and case-sensitive.
        if (validationInfo.ProductName != ProductName)
        {
            isValid = false;
        }

        if (!isValid)
        {
            return LicenseStatus.Invalid;
        }

        return LicenseStatus.Valid;
    }
}
