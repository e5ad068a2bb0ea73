/*
 * Marks a schema table so that its rows use ElShellReportPatternTableItem.
 */
using Prisarix.Studio.DocCore;

namespace Prisarix.Electrica.Reports.ShellReport;

/// <inheritdoc />
public class ElShellReportTableAttribute : DocSchemaTableAttribute
{
    /// <inheritdoc />
    public ElShellReportTableAttribute()
    {
        PatternTableItemType = typeof(ElShellReportPatternTableItem);
    }
}
