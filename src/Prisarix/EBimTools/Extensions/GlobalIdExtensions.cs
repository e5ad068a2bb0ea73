using Prisarix.Acad;
using Prisarix.EBimSerializer.Serialize;

namespace Prisarix.EBimTools.Extensions;

/// <summary>
/// Расширения.
/// </summary>
public static class GlobalIdExtensions
{
    /// <summary>
    /// Преобразовать в EBim глобальный идентификатор.
    /// </summary>
    /// <param name="id"> Идентификатор. </param>
    public static EBimGlobalId ToEBimGlobalId(this GlobalId id)
    {
        // Both handle halves and the paper id are passed on, so the result stays distinct across
        // papers as well as handles.
        return new EBimGlobalId(id.paperId, id.handle.low, id.handle.high);
    }
}
