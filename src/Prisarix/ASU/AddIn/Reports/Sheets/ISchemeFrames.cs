using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

/// <summary>
/// Формат листа схемы по штампу.
/// </summary>
public interface ISchemeFrames
{
    /// <summary>
    /// Ставит формат листа по штампу; <paramref name="replaced" /> — заменяемый формат листа.
    /// </summary>
    AcadBlockObject Put(IAcadNet net, Point3d corner, SheetStamp stamp, AcadBlockObject replaced);
}
