using System;
using System.Collections.Immutable;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Arrangements;

/// <summary>
/// Монтажная полка, взятая из размещения в шкафу.
/// </summary>
public sealed class ArrangedRail : ArrangedStrip
{
    /// <summary>
    /// Толщина монтажной полки, если в каталоге она не задана.
    /// </summary>
    private const double DefaultThickness = 35;

    /// <summary>
    /// Глубина монтажной полки, если в каталоге она не задана.
    /// </summary>
    private const double DefaultDepth = 7.5;

    /// <summary>
    /// Устройства на этой полке.
    /// </summary>
    public ImmutableArray<ArrangedDevice> Devices { get; internal set; }
        = ImmutableArray<ArrangedDevice>.Empty;

    /// <summary>
    /// Инициализирует экземпляр монтажной полки.
    /// </summary>
    /// <param name="placement">Размещение.</param>
    internal ArrangedRail(DbAsuCabinetPlacement placement)
        : base(placement, DefaultThickness, DefaultDepth)
    {
    }

    // Ось полки, по которой центрируются устройства.
    private double Axis => Bounds.Bottom + (Thickness / 2.0);

    // Прямоугольник устройства, посаженного на полку со смещением offset от её левого края.
    internal PlateRect Carry(double offset, PartSize size)
        => new(
            Bounds.Left + offset,
            this.Axis - (size.Height / 2.0),
            size.Width,
            size.Height);

    // Принимает ли горизонтальная полка устройство: ось полки проходит через устройство, а его центр лежит в пределах полки с допуском.
    internal bool Takes(PartSize size, double left, double middle)
    {
        // Only the horizontal centre is checked against the rail ends, so a device may hang up to
        // RailEndTolerance beyond them; e.g. a rail from 0 to 200 takes centres from -5 to 205.
        double center = left + (size.Width / 2.0);

        // Vertical rails never take devices; the axis must lie within half the device height of
        // its middle line.
        return !this.IsVertical
            && Math.Abs(this.Axis - middle) <= (size.Height / 2.0)
            && center >= Bounds.Left - ArrangementRules.RailEndTolerance
            && center <= Bounds.Right + ArrangementRules.RailEndTolerance;
    }

    // Расстояние от оси полки до средней линии устройства.
    internal double DistanceTo(double middle) => Math.Abs(this.Axis - middle);
}
