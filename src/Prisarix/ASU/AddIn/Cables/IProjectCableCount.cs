using Prisarix.Acad;

namespace Prisarix.ASU.AddIn.Cables;

/// <summary>
/// Расчет количества кабелей
/// </summary>
public interface IProjectCableCount
{
    /// <summary>
    /// Counts the cables for the given network and returns the totals.
    /// </summary>
    CountedCables Count(IAcadNet net);
}
