/*
 * Declares two contracts: reading warning zone info attached to an extensionable contour, and
 * listing and validating fire protection zone types.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.OpsContours;

namespace Prisarix.OPS.Module.FireProtectionZone;

public interface IOpsWarningZoneProvider
{
    /// <summary>
    /// NotNullWhen(true) tells nullable analysis that warningZone is non-null whenever the method
    /// returns true.
    /// </summary>
    bool TryGetWarningZone(IExtensionableObject contour, [NotNullWhen(true)] out OpsWarningZoneInfo? warningZone);
}

public interface IFireProtectionZoneTypesProvider
{
    IReadOnlyList<string> GetZoneTypes();
    bool IsValidZoneType(string fireZone);
}
