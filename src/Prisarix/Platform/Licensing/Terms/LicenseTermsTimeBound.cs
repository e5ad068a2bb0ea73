/*
 * License terms valid only strictly between a start date and an end date, compared against the
 * local clock.
 */
using System;
using JetBrains.Annotations;

namespace Prisarix.Platform.Licensing.Terms;

[Serializable]
public sealed class LicenseTermsTimeBound(string userName, string productName, DateTime startDate, DateTime endDate, Guid licenseId, bool notForResale = false)
    : LicenseTerms(userName, productName, licenseId, notForResale)
{
    [NotNull]
    private DateTime StartDate { get; } = startDate;

    [NotNull]
    private DateTime EndDate { get; } = endDate;

    public override LicenseStatus Validate(ProductInfo validationInfo)
    {
        var now = DateTime.Now;
        // Both bounds are exclusive, so exactly at StartDate or EndDate the license is invalid.
        // The base class checks the product name only when the current time is inside the range.
        if (now >= EndDate || now <= StartDate)
        {
            return LicenseStatus.Invalid;
        }

        return base.Validate(validationInfo);
    }
}
