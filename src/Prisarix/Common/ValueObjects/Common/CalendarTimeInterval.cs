/*
 * Wraps a non-negative Month count as a calendar interval, and the constructor rejects negative
 * values. Static presets give spans of 12, 6, 4 and 3 months. Adding two intervals yields another
 * interval, while subtraction, negation and mixing with a raw Month yield a plain Month because
 * those results may be negative. Dates shift through Month's own DateTime operators, and
 * comparisons and Max/Min order intervals by their month count.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Prisarix.Common.ValueObjects.Common;

[PublicAPI]
public readonly partial struct CalendarTimeInterval : IEquatable<CalendarTimeInterval>
{
    public static readonly CalendarTimeInterval Zero = new(Month.Zero);
    public static readonly CalendarTimeInterval MaxValue = new(Month.MaxValue);
    /// <summary>
    /// Static initializers run in textual order, so these copies depend on Zero being declared
    /// above them.
    /// </summary>
    public static readonly CalendarTimeInterval MinValue = Zero;
    public static readonly CalendarTimeInterval Default = Zero;
    
    public static readonly CalendarTimeInterval Year = new(ValueObjectsAccess.Month.FromMonth(12));
    public static readonly CalendarTimeInterval HalfYear = new(ValueObjectsAccess.Month.FromMonth(6));
    public static readonly CalendarTimeInterval ThirdYear = new(ValueObjectsAccess.Month.FromMonth(4));
    public static readonly CalendarTimeInterval QuarterYear = new(ValueObjectsAccess.Month.FromMonth(3));

    public readonly Month Month;

    internal CalendarTimeInterval(Month month)
    {
        // Every construction path, including the + operator and Max/Min, passes through this
        // check.
        if (month < Month.Zero) throw new ArgumentOutOfRangeException(nameof(month), month, null);

        Month = month;
    }

    [MustUseReturnValue]
    public static bool TryCreate(Month month, out CalendarTimeInterval calendarTimeInterval)
    {
        if (month < Month.Zero)
        {
            // On failure the out value is MinValue, which equals Zero, so callers must check the
            // returned bool rather than the value.
            calendarTimeInterval = MinValue;
            return false;
        }

        calendarTimeInterval = new CalendarTimeInterval(month);
        return true;
    }

    /// <exception cref="ArgumentOutOfRangeException">Out of range</exception>
    [MustUseReturnValue]
    public static CalendarTimeInterval CreateOrThrow(Month month)
    {
        return new CalendarTimeInterval(month);
    }

    /// <exception cref="ArgumentOutOfRangeException">Out of range</exception>
    public static CalendarTimeInterval operator +(CalendarTimeInterval left, CalendarTimeInterval right)
    {
        return new CalendarTimeInterval(left.Month + right.Month);
    }

    /// <summary>
    /// Returns a raw Month because the difference can be negative: QuarterYear - Year gives 3 - 12
    /// = -9 months.
    /// </summary>
    public static Month operator -(CalendarTimeInterval left, CalendarTimeInterval right)
    {
        return left.Month - right.Month;
    }

    public static Month operator -(CalendarTimeInterval calendarTimeInterval)
    {
        return -calendarTimeInterval.Month;
    }

    public static Month operator +(CalendarTimeInterval calendarTimeInterval, Month month)
    {
        return calendarTimeInterval.Month + month;
    }

    public static Month operator +(Month month, CalendarTimeInterval calendarTimeInterval)
    {
        return month + calendarTimeInterval.Month;
    }

    public static Month operator -(CalendarTimeInterval calendarTimeInterval, Month month)
    {
        return calendarTimeInterval.Month - month;
    }

    public static Month operator -(Month month, CalendarTimeInterval calendarTimeInterval)
    {
        return month - calendarTimeInterval.Month;
    }
    
    /// <summary>
    /// Both DateTime overloads hand the work to the Month-with-DateTime operators, so the calendar
    /// arithmetic is whatever those define.
    /// </summary>
    public static DateTime operator +(CalendarTimeInterval calendarTimeInterval, DateTime dateCalendarTimeInterval)
    {
        return dateCalendarTimeInterval + calendarTimeInterval.Month;
    }
    
    public static DateTime operator +(DateTime dateCalendarTimeInterval, CalendarTimeInterval calendarTimeInterval)
    {
        return calendarTimeInterval.Month + dateCalendarTimeInterval;
    }
    
    public static DateTime operator -(DateTime dateCalendarTimeInterval, CalendarTimeInterval calendarTimeInterval)
    {
        return dateCalendarTimeInterval - calendarTimeInterval.Month;
    }

    public static bool operator >(CalendarTimeInterval left, CalendarTimeInterval right)
    {
        return left.Month > right.Month;
    }

    public static bool operator <(CalendarTimeInterval left, CalendarTimeInterval right)
    {
        return left.Month < right.Month;
    }

    public static bool operator >=(CalendarTimeInterval left, CalendarTimeInterval right)
    {
        return left.Month >= right.Month;
    }

    public static bool operator <=(CalendarTimeInterval left, CalendarTimeInterval right)
    {
        return left.Month <= right.Month;
    }

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        return obj is CalendarTimeInterval other && Equals(other);
    }

    [Pure]
    public static CalendarTimeInterval Max(CalendarTimeInterval left, CalendarTimeInterval right)
    {
        // Re-wrapping cannot throw here, since both inputs already hold non-negative months.
        return new CalendarTimeInterval(Month.Max(left.Month, right.Month));
    }

    [Pure]
    public static CalendarTimeInterval Min(CalendarTimeInterval left, CalendarTimeInterval right)
    {
        return new CalendarTimeInterval(Month.Min(left.Month, right.Month));
    }
}
