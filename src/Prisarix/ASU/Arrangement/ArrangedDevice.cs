using System.Collections.Immutable;
using System.Linq;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Project;
using static Prisarix.ASU.Arrangement.ArrangementRules;

namespace Prisarix.ASU.Arrangement
{
    /// <summary>
    /// Прибор на стороне шкафа. Его габарит берётся из графики прибора, а если её нет — по умолчанию.
    /// </summary>
    public sealed class ArrangedDevice : ArrangedPart
    {
        /// <exception cref="ArgumentNullException"/>
        internal ArrangedDevice(ArrangedKey            key, string position, IDbObject device,
                                DbAsuCabinetPlacement? row, ArrangedRail?    rail) : base(row)
        {
            // Only the position is checked here; device may be null, and then the size falls back
            // to the default because the cast yields null.
            Guard.ThrowIf.Argument.IsNull(position);
            
            Key      = key;
            Position = position;
            Device   = device;
            
            // A null result means the graphic gave no size, so IsSizeKnown records whether the
            // default was used.
            var known = PartSize.Of(device as Prisarix.Graphic.Interfaces.IDbGraphicProvider);
            Size         = known ?? DefaultDeviceSize;
            IsSizeKnown  = known is not null;
            Rail         = rail;
            
            // Без строки размещения у прибора есть только габарит, и он встаёт в начало координат.
            Bounds = row is null
                ? new PlateRect(0, 0, Size.Width, Size.Height)
                : (rail?.Carry(row.X, Size) ??
                   new PlateRect(row.X, row.Y - Size.Height / 2, Size.Width, Size.Height));
        }

        /// <summary>Идентичность прибора.</summary>
        public ArrangedKey Key { get; }

        /// <summary>Обозначение прибора.</summary>
        public string Position { get; }

        /// <summary>Сам прибор; из его графики берётся габарит.</summary>
        public IDbObject Device { get; }

        /// <summary>Габарит, по которому плашка ставит прибор.</summary>
        public PartSize Size { get; }
        
        /// <summary>Задан ли габарит прибором или взят по умолчанию.</summary>
        public bool IsSizeKnown { get; }

        /// <summary>Полка под прибором, или <see langword="null"/>, когда полки нет.</summary>
        public ArrangedRail? Rail { get; }
        
        /// <summary>Поставлен ли прибор: есть ли у него строка размещения.</summary>
        public bool IsPlaced => Row is not null;

        /// <summary>В какую сторону он лёг, или <see langword="null"/>, когда специалист его ещё не ставил.</summary>
        public AsuPlacementSurface? Side => Row?.Surface;

        /// <summary>От какой грани отсчитывается глубина прибора: от глубины полки, а без полки — от самой стенки.</summary>
        private double Seat => Rail?.Depth ?? 0;

        /// <summary>До какой грани от стенки доходит передок прибора.</summary>
        public double FromFace => Seat + (Row?.DepthShift ?? 0);

        /// <summary>
        /// Как перевести вылет прибора от грани в это смещение.
        /// </summary>
        public double ShiftFor(double fromFace) => fromFace - Seat;

        /// <summary>
        /// A device on a rail is centred on the rail axis whatever row.Y says, with the X of the
        /// row taken as an offset from the rail's left end; a loose device is centred on row.Y, so
        /// with height 90 and Y 400 its bottom is at 355.
        /// </summary>
        public override PlateRect Bounds { get; }

        /// <summary>Опора прибора — середина его левой грани.</summary>
        public override (double CenterX, double CenterY) AnchorFor(double left, double bottom) =>
            (left, bottom + Size.Height / 2);
        
        /// <summary>
        /// Куда встаёт прибор.
        /// </summary>
        /// <remarks>
        /// Если подходящей полки нет, а сторона свободных приборов не держит, прибор не встаёт никуда.
        /// Есть полка — прибор ложится на ближайшую подходящую; полки нет — прислоняется к стороне.
        /// В обоих случаях он не наезжает на другие полки, трубы и приборы.
        /// </remarks>
        internal override PartLanding Land(ArrangedSurface surface, double left, double bottom, double reach)
        {
            Guard.ThrowIf.Argument.IsNull(surface);
            
            // The rail is chosen at the device centre height, the same point Takes and the check
            // below use, so the first choice and the moved result agree.
            var rail = surface.RailFor(Size, left, bottom + Size.Height / 2);
            if (rail is null && !surface.Kind.HoldsLooseDevices)
            {
                // Полки нет, а сторона свободных приборов не держит — места нет.
                return new PartLanding(new PlateRect(left, bottom, Size.Width, Size.Height), null, null, false);
            }
            
            // Carry takes an offset from the rail's left end, so the drop point is turned into
            // that offset first; the result also pins the device's height to the rail axis.
            var footprint = rail?.Carry(left - rail.Bounds.Left, Size) ?? new PlateRect(left, bottom, Size.Width, Size.Height);
            // The rail being landed on and the device itself are left out, otherwise the device
            // would always collide with them.
            var neighbours = surface.Rails.Where(other => !ReferenceEquals(other, rail))
                                    .Concat<ArrangedPart>(surface.Ducts)
                                    .Concat(surface.Devices.Where(other => other.Key != Key))
                                    .Select(other => other.Bounds)
                                    .ToImmutableArray();
            // Полки нет — границей служит вся сторона; есть — ещё и сама полка.
            var bounds = rail is null ? ImmutableArray.Create(surface.Whole) : ImmutableArray.Create(rail.Bounds, surface.Whole);
            
            // The row origin matches what the constructor reads back: a rail counts X from its
            // left end, loose space counts Y at the device centre, half a height above the bottom.
            var origin = rail is null ? new RowOrigin(0, -Size.Height / 2) : new RowOrigin(rail.Bounds.Left);
            // A move that would put the device on a different rail, or take it off this one, is
            // refused, so the landing stays consistent with the rail stored in it.
            var check  = (PlateRect moved) => ReferenceEquals(surface.RailFor(Size, moved.Left, moved.Bottom + Size.Height / 2), rail);
            
            return PlateSnap.Land(footprint, neighbours, bounds, reach, origin, check);
        }
    }
}
