using System.Collections.Generic;
using Prisarix.Acad;

// ReSharper disable once CheckNamespace
namespace Prisarix.OPS;

/// <summary>
/// Compares drawing objects by their drawing id (<see cref="IAcadObject.AcId"/>), so two wrappers
/// opened from the same drawing object count as one in sets and in Except/Distinct.
/// </summary>
public sealed class AcadIdEqualityComparer<T> : IEqualityComparer<T> where T : class, IAcadObject
{
    public bool Equals(T x, T y)
    {
        if (ReferenceEquals(x, y))
        {
            return true;
        }

        if (x is null || y is null)
        {
            return false;
        }

        return x.AcId.Equals(y.AcId);
    }

    public int GetHashCode(T obj) => obj?.AcId.GetHashCode() ?? 0;
}
