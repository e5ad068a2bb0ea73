/*
 * Immutable pair of a license status and an optional localized message that explains it.
 */
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.Platform.Licensing;

public sealed class LicenseStatusResult
{
    public LicenseStatusResult(LicenseStatus status, [CanBeNull] string message)
    {
        Status  = status;
        Message = message;
    }

    public LicenseStatus Status { get; }

    [CanBeNull]
    public string Message { get; }
}
