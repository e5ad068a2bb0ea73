/*
 * Pairs a yes/no check with a getter that returns a PaperData value.
 */
using Prisarix.Acad.Objects;

namespace Prisarix.Acad.Objects.OldPaperData;

public interface IOldPaperDataManager
{
    bool IsOldPaperData();
    PaperData GetOldPaperData();
}
