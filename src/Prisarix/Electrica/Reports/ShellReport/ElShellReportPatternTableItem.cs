using Prisarix.Studio.Reflection;
using Prisarix.Studio.DocCore;

namespace Prisarix.Electrica.Reports.ShellReport;

/// <summary>
/// Строка табличной части для отчета по распределительным щитам
/// </summary>
[ItemSerializable]
public class ElShellReportPatternTableItem: PatternTableItem
{
    /// <inheritdoc />
    public ElShellReportPatternTableItem()
    {
    }
}
