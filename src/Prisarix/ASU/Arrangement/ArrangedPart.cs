using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Project;
using static Prisarix.ASU.Arrangement.ArrangementRules;

namespace Prisarix.ASU.Arrangement
{
    /// <summary>Деталь на стороне шкафа: полка, труба или прибор.</summary>
    public abstract class ArrangedPart
    {
        /// <param name="row"><see langword="null"/> — прибор без строки размещения.</param>
        private protected ArrangedPart(DbAsuCabinetPlacement? row) => Row = row;

        /// <summary>Строка размещения детали.</summary>
        public DbAsuCabinetPlacement? Row { get; }

        /// <summary>Деталь выезжает за сторону.</summary>
        public bool IsOutsidePlate { get; internal set; }

        /// <summary>Деталь пересекается с другой деталью.</summary>
        public bool Overlaps { get; internal set; }

        /// <summary>Плоский габарит детали на стороне.</summary>
        public abstract PlateRect Bounds { get; }

        /// <summary>Точка привязки детали при данном левом нижнем углу её габарита.</summary>
        public abstract (double CenterX, double CenterY) AnchorFor(double left, double bottom);

        /// <summary>
        /// Куда ляжет габарит детали.
        /// </summary>
        internal abstract PartLanding Land(ArrangedSurface surface, double left, double bottom, double reach);
    }
}
