using System.Collections.Generic;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.DocCore;

namespace Prisarix.CAE.Report.AreaDocuments;

/// <summary>
/// Фабрика на основе <see cref="DocBuilder"/> и одного шаблона.
/// </summary>
/// <typeparam name="TRecord">Тип записи данных (например, <see cref="Prisarix.CAE.DataModel.DivisionArea.IAreaData"/>).</typeparam>
public sealed class DocBuilderReportFactory<TRecord> : IReportAreaDocumentFactory<TRecord>
{
    private readonly string _documentTypeName;
    private readonly string _patternPath;

    /// <param name="patternPath">Путь к файлу шаблона (для площадей ЕСКД например <c>AreaRaschetI.dpa</c>).</param>
    /// <param name="documentTypeName">Название типа документа.</param>
    public DocBuilderReportFactory(string patternPath, string documentTypeName)
    {
        Guard.ThrowIf.Argument.IsNullOrEmpty(patternPath, nameof(patternPath));
        Guard.ThrowIf.Argument.IsNullOrEmpty(documentTypeName, nameof(documentTypeName));
        _patternPath = patternPath;
        _documentTypeName = documentTypeName;
    }

    /// <inheritdoc/>
    public DocReport BuildReport(IReadOnlyList<TRecord> records)
    {
        Guard.ThrowIf.Argument.IsNull(records, nameof(records));
        // A null result is taken as a missing template and reported with its path.
        var docReport = new DocBuilder().BuildDocument(
            records,
            _patternPath,
            _documentTypeName);

        if (docReport is null)
            throw new System.IO.FileNotFoundException(
                string.Format(CaeProjectLocalizationDictionary.НеНайденШаблон___0__.GetLocalizedString(), _patternPath));
        return docReport;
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
