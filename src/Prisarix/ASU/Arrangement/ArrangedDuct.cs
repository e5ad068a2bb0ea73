using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Arrangement
{
    /// <summary>
    /// Труба на стороне шкафа; её сечение задаёт набор труб своей стороны.
    /// </summary>
    public sealed class ArrangedDuct : ArrangedStrip
    {
        /// <exception cref="ArgumentNullException"/>
        internal ArrangedDuct(DbAsuCabinetPlacement placement, SurfaceKind kind)
            : base(placement, kind, kind.Ducts)
        {
            // The base constructor reads kind.Ducts before these checks run, so a null kind fails
            // there first.
            Guard.ThrowIf.Argument.IsNull(placement);
            Guard.ThrowIf.Argument.IsNull(kind);
        }
    }
}
