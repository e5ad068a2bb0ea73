using System;
using System.Collections.Generic;
using Prisarix.Studio.DocCore;

namespace Prisarix.CAE.Report.AreaDocuments;

/// <summary>
/// Фабрика-обёртка над лямбда-делегатом.
/// </summary>
public sealed class DelegateReportFactory<TRecord> : IReportAreaDocumentFactory<TRecord>
{
    private readonly Func<IReadOnlyList<TRecord>, DocReport> _buildReport;

    /// <param name="buildReport">Делегат построения отчёта.</param>
    public DelegateReportFactory(
        Func<IReadOnlyList<TRecord>, DocReport> buildReport)
    {
        Guard.ThrowIf.Argument.IsNull(buildReport, nameof(buildReport));
        _buildReport = buildReport;
    }

    /// <inheritdoc/>
    public DocReport BuildReport(IReadOnlyList<TRecord> records)
    {
        Guard.ThrowIf.Argument.IsNull(records, nameof(records));
        var report = _buildReport(records);
        // A null result from the delegate throws instead of being returned.
        Guard.ThrowIf.Variable.IsNull(report, nameof(report));
        return report;
    }

    /// <summary>
    /// The top-level report is built the same way as any other.
    /// </summary>
    public DocReport BuildRootReport(IReadOnlyList<TRecord> records)
    {
        Guard.ThrowIf.Argument.IsNull(records, nameof(records));
        return BuildReport(records);
    }

    /// <summary>
    /// Records are visited depth first.
    /// </summary>
    public ReportAreaRecordOrder RecordOrder => ReportAreaRecordOrder.DepthFirst;
}
