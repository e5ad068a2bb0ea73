using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Arrangement
{
    /// <summary>Полосовая деталь стороны: полка или труба.</summary>
    public abstract class ArrangedStrip : ArrangedPart
    {
        /// <summary>
        /// The accessory is read from kind in the derived constructor before any check, so a null
        /// kind throws there and not here.
        /// </summary>
        private protected ArrangedStrip(DbAsuCabinetPlacement placement, SurfaceKind kind,
                                        StripAccessory accessory) : base(placement)
        {
            Guard.ThrowIf.Argument.IsNull(placement);
            Guard.ThrowIf.Argument.IsNull(kind);
            Guard.ThrowIf.Argument.IsNull(accessory);

            Placement = placement;
            Kind      = kind;
            Accessory = accessory;
            (Thickness, Depth) = accessory.SectionOf(placement.CatalogObject);
            IsVertical = placement.Vertical;
            Bounds = kind.BoundsOf(placement, Thickness);
        }
        
        /// <summary>Строка размещения: материал и сторона.</summary>
        public DbAsuCabinetPlacement Placement { get; }
        
        /// <summary>Сторона, на которой лежит деталь.</summary>
        public SurfaceKind Kind { get; }
        
        /// <summary>Набор, задающий сечение детали.</summary>
        public StripAccessory Accessory { get; }
        
        /// <summary>Сам материал детали из каталога.</summary>
        public IDbObject? Material => Placement.CatalogObject;
        
        /// <summary>Материал ли это <paramref name="record"/>: та же запись или запись того же типа с тем же DbId.</summary>
        /// <exception cref="ArgumentNullException"/>
        public bool IsOf(IDbObject record)
        {
            Guard.ThrowIf.Argument.IsNull(record);
            
            // A strip with no material never matches; records of different types with the same
            // DbId do not match either.
            return Material is { } material && (ReferenceEquals(material, record) ||
                                                (material.GetType() == record.GetType() && material.DbId == record.DbId));
        }
        
        /// <summary>Толщина детали по сечению материала.</summary>
        public double Thickness { get; }

        /// <summary>Глубина детали по сечению материала.</summary>
        public double Depth { get; }
        
        public bool IsVertical { get; }

        /// <summary>Сторона шкафа из строки размещения.</summary>
        public AsuPlacementSurface Side => Placement.Surface;
        
        /// <summary>Плоский габарит детали на стороне.</summary>
        public override PlateRect Bounds { get; }

        /// <summary>
        /// The anchor is the middle of the short side: for a vertical strip the bottom centre, for
        /// a horizontal one the left centre.
        /// </summary>
        public override (double CenterX, double CenterY) AnchorFor(double left, double bottom) =>
            IsVertical ? (left + Thickness / 2, bottom) : (left, bottom + Thickness / 2);
        
        /// <summary>
        /// Куда ляжет деталь; решает сторона.
        /// </summary>
        internal override PartLanding Land(ArrangedSurface surface, double left, double bottom, double reach)
        {
            Guard.ThrowIf.Argument.IsNull(surface);
            
            return surface.Kind.LandStrip(surface, this,
                                          new PlateRect(left, bottom, Bounds.Width, Bounds.Height),
                                          reach);
        }
    }
}
