using System.Collections.Immutable;
using System.Linq;
using static System.Math;
using static Prisarix.ASU.Arrangement.ArrangementRules;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Arrangement
{
    /// <summary>Сторона шкафа с её деталями: полками, трубами, приборами.</summary>
    public sealed class ArrangedSurface
    {
        /// <exception cref="ArgumentNullException"/>
        internal ArrangedSurface(SurfaceKind kind, ImmutableArray<ArrangedRail>   rails,
                                 ImmutableArray<ArrangedDuct>   ducts, ImmutableArray<ArrangedDevice> devices)
        {
            // The arrays may hold parts of every side; only parts whose side matches this kind are
            // kept.
            Guard.ThrowIf.Argument.IsNull(kind);
            
            Kind    = kind;
            Rails   = rails.Where(rail => rail.Side == kind.Side).ToImmutableArray();
            Ducts   = ducts.Where(duct => duct.Side == kind.Side).ToImmutableArray();
            Devices = devices.Where(device => device.Side == kind.Side).ToImmutableArray();
            
            // Mark runs once here, over the filtered parts, and sets flags on the parts
            // themselves, so a part shared with another surface keeps the flags written last.
            Mark();
        }

        /// <summary>Какая это сторона, с габаритом.</summary>
        public SurfaceKind Kind { get; }

        /// <summary>Сторона шкафа.</summary>
        public AsuPlacementSurface Side => Kind.Side;

        /// <summary>Габарит стороны.</summary>
        public PlateSize Size => Kind.Size;

        /// <summary>Поле стороны, или <see langword="null"/>, когда его нет.</summary>
        public RackField? Field => Kind.Field;

        /// <summary>Полки стороны, лежачие и стоячие.</summary>
        public ImmutableArray<ArrangedRail>   Rails { get; }

        /// <summary>Трубы стороны.</summary>
        public ImmutableArray<ArrangedDuct>   Ducts   { get; }

        /// <summary>
        /// Loose and rail devices together; devices without a placement row have no side and are
        /// dropped by the filter above.
        /// </summary>
        public ImmutableArray<ArrangedDevice> Devices { get; }

        /// <summary>Вся сторона целиком.</summary>
        internal PlateRect Whole => new PlateRect(0, 0, Size.Width, Size.Height);

        /// <summary>Ближайшая полка, которая подходит прибору, или <see langword="null"/>, когда её нет.</summary>
        public ArrangedRail? RailFor(PartSize size, double left, double middle) =>
            Rails.Where(rail => rail.Takes(size, left, middle)).OrderBy(rail => rail.DistanceTo(middle)).FirstOrDefault();

        /// <summary>
        /// Куда ляжет деталь, брошенная сюда.
        /// </summary>
        public PartLanding Land(ArrangedPart part, double left, double bottom, double reach)
        {
            Guard.ThrowIf.Argument.IsNull(part);
            
            // A negative reach is treated as zero.
            return part.Land(this, left, bottom, Max(reach, 0));
        }

        /// <summary>Ставит пометки: что выезжает за сторону и какие детали пересекаются.</summary>
        private void Mark()
        {
            var whole   = Whole;
            var strips  = Rails.Concat<ArrangedStrip>(Ducts).ToImmutableArray();
            
            // IsOutsidePlate is assigned for every part, so a stale value is overwritten; Overlaps
            // is only ever set to true here.
            foreach (var part in strips.Concat<ArrangedPart>(Devices))
                part.IsOutsidePlate = !whole.Contains(part.Bounds);

            // Crossing horizontal and vertical strips are expected and are not flagged.
            for (var i = 0; i < strips.Length; i++)
            for (var j = i + 1; j < strips.Length; j++)
                // Сравниваются только детали одной ориентации.
                if (strips[i].IsVertical == strips[j].IsVertical)
                    MarkOverlap(strips[i], strips[j]);

            for (var i = 0; i < Devices.Length; i++)
            {
                for (var j = i + 1; j < Devices.Length; j++)
                    MarkOverlap(Devices[i], Devices[j]);
                
                // Со своей полкой прибор не сравнивается.
                foreach (var strip in strips)
                    if (!ReferenceEquals(strip, Devices[i].Rail))
                        MarkOverlap(Devices[i], strip);
            }
        }

        private static void MarkOverlap(ArrangedPart first, ArrangedPart second)
        {
            // Both parts are flagged, and a flag already set stays set even if later pairs do not
            // overlap.
            if (!first.Bounds.Overlaps(second.Bounds)) return;
            
            first.Overlaps  = true;
            second.Overlaps = true;
        }
    }
}
