/*
 * Gives CalendarTimeInterval value equality by delegating to its Month member. The hash is taken
 * from the same member, so equal intervals hash alike and behave as dictionary keys.
 */
using System;

namespace Prisarix.Common.ValueObjects.Common;

public readonly partial struct CalendarTimeInterval
{
    /// <summary>
    /// Exact equality, with no tolerance.
    /// </summary>
    public bool Equals(CalendarTimeInterval other)
    {
        return Month.Equals(other.Month);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        return Month.GetHashCode();
    }

    public static bool operator ==(CalendarTimeInterval left, CalendarTimeInterval right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(CalendarTimeInterval left, CalendarTimeInterval right)
    {
        return !(left == right);
    }
}
