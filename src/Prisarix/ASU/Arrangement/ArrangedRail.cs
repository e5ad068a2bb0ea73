using System.Collections.Immutable;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Project;
using static System.Math;
using static Prisarix.ASU.Arrangement.ArrangementRules;

namespace Prisarix.ASU.Arrangement
{
    /// <summary>
    /// Полка на стороне шкафа, на которую встают приборы.
    /// </summary>
    public sealed class ArrangedRail : ArrangedStrip
    {
        /// <summary>Приборы этой полки.</summary>
        public ImmutableArray<ArrangedDevice> Devices { get; internal set; } = ImmutableArray<ArrangedDevice>.Empty;

        /// <exception cref="ArgumentNullException"/>
        internal ArrangedRail(DbAsuCabinetPlacement placement, SurfaceKind kind)
            : base(placement, kind, kind.Rails)
        {
            // These checks run after the base constructor has already used kind.Rails.
            Guard.ThrowIf.Argument.IsNull(placement);
            Guard.ThrowIf.Argument.IsNull(kind);
        }

        /// <summary>Высота несущей оси: середина толщины полки.</summary>
        private double Axis => Bounds.Bottom + Thickness / 2;

        /// <summary>Габарит прибора, который эта полка несёт: центр прибора лежит на её оси.</summary>
        internal PlateRect Carry(double offset, PartSize size) =>
            new PlateRect(Bounds.Left + offset, Axis - size.Height / 2, size.Width, size.Height);
        
        /// <summary>Подходит ли полка прибору: она горизонтальна, её ось в пределах высоты прибора, а центр прибора не дальше допуска от её концов.</summary>
        internal bool Takes(PartSize size, double left, double middle) =>
            !IsVertical &&
            Abs(Axis - middle) <= size.Height / 2 &&
            (left + size.Width / 2) is var x &&
            x >= Bounds.Left - RailEndTolerance &&
            x <= Bounds.Right + RailEndTolerance;

        /// <summary>На сколько ось полки отстоит от центра детали.</summary>
        internal double DistanceTo(double middle) => Abs(Axis - middle);
    }
}
