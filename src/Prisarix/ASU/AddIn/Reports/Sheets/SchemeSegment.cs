using System;
using System.Collections.Immutable;

using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

/// <summary>
/// Отрезок линии рисунка схемы.
/// </summary>
/// <param name="Start">Начало отрезка.</param>
/// <param name="End">Конец отрезка.</param>
public readonly record struct SchemeSegment(Point3d Start, Point3d End)
{
    // Длина штриха и промежутка штриховой линии.
    private const double DashLength = 3.0;
    private const double DashGap = 1.5;

    /// <summary>Отрезок нарезается на штрихи <see cref="DashLength"/> через <see cref="DashGap"/>.</summary>
    public ImmutableArray<SchemeSegment> Dashes()
    {
        // Length 0 gives count 0 here (round(1.5/4.5) = 0), so the whole segment is returned
        // before the division by length below.
        var length = Start.DistanceTo(End);
        // Отрезок, в который не укладываются два штриха, остаётся целым.
        var count = (int)Math.Round((length + DashGap) / (DashLength + DashGap));
        if (count < 2)
        {
            return ImmutableArray.Create(this);
        }

        // Штрихи укладываются ровно в отрезок: count·DashLength + (count − 1)·DashGap = length, последний до самого конца.
        var stretch = length / ((count * DashLength) + ((count - 1) * DashGap));
        var direction = (End - Start) / length;
        var builder = ImmutableArray.CreateBuilder<SchemeSegment>(count);
        for (var i = 0; i < count; i++)
        {
            var begin = i * (DashLength + DashGap) * stretch;
            builder.Add(new SchemeSegment(
                Start + (direction * begin),
                i == count - 1 ? End : Start + (direction * (begin + (DashLength * stretch)))));
        }

        return builder.MoveToImmutable();
    }
}
