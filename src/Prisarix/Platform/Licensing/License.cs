/*
 * Holds license terms and a signature as two nullable, serializable strings.
 */
using System;

namespace Prisarix.Platform.Licensing;

[Serializable]
public sealed class License
{
    public string? LicenseTerms { get; set; }
    public string? Signature { get; set; }
}
