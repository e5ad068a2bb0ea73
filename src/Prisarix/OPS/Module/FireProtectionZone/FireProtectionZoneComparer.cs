using System;
using System.Collections.Generic;

namespace Prisarix.OPS.Module.FireProtectionZone;

/// <summary>
/// Compares fire protection zones by type, then by name: zones of the same type and name are equal
/// (whichever contour holds them), and they sort by type and then by name, numeric names by number
/// ("2" before "10").
/// </summary>
public sealed class FireProtectionZoneComparer : IEqualityComparer<FireProtectionZone>, IComparer<FireProtectionZone>
{
    public bool Equals(FireProtectionZone x, FireProtectionZone y)
    {
        if (ReferenceEquals(x, y))
        {
            return true;
        }

        if (x is null || y is null)
        {
            return false;
        }

        return string.Equals(x.ZoneType, y.ZoneType, StringComparison.Ordinal)
               && string.Equals(x.ZoneName, y.ZoneName, StringComparison.Ordinal);
    }

    public int GetHashCode(FireProtectionZone obj)
    {
        if (obj is null)
        {
            return 0;
        }

        return HashCode.Combine(obj.ZoneType ?? string.Empty, obj.ZoneName ?? string.Empty);
    }

    /// <summary>
    /// A null zone sorts first.
    /// </summary>
    public int Compare(FireProtectionZone x, FireProtectionZone y)
    {
        if (ReferenceEquals(x, y))
        {
            return 0;
        }

        if (x is null)
        {
            return -1;
        }

        if (y is null)
        {
            return 1;
        }

        var byType = string.Compare(x.ZoneType, y.ZoneType, StringComparison.CurrentCulture);
        return byType != 0 ? byType : CompareNames(x.ZoneName, y.ZoneName);
    }

    private static int CompareNames(string x, string y)
    {
        if (int.TryParse(x, out var xNumber) && int.TryParse(y, out var yNumber))
        {
            return xNumber.CompareTo(yNumber);
        }

        return string.Compare(x, y, StringComparison.CurrentCulture);
    }
}
