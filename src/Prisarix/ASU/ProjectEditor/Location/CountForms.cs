using System;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Форма слова при числе по правилам русского языка: одна (1, 21, 101 план), две (2-4, 22-24 плана) и пять
/// (0, 5-20, 25-30 планов).
/// </summary>
internal static class CountForms
{
    /// <summary>
    /// Форма при числе <paramref name="count"/>: <paramref name="one"/> для 1, 21, 31…, <paramref name="two"/> для
    /// 2-4, 22-24…, <paramref name="five"/> для остальных; числа 11-14 любой сотни берут <paramref name="five"/>.
    /// </summary>
    public static T Of<T>(int count, T one, T two, T five)
    {
        var number = Math.Abs(count);
        var tens = number % 100;
        if (tens is >= 11 and <= 14)
            return five;
        return (number % 10) switch
        {
            1 => one,
            2 or 3 or 4 => two,
            _ => five,
        };
    }
}
