/*
 * Builds specification reports for area records and for the root document of a territory
 * specification. Both entry points copy the incoming records, sort them by type and turn them into
 * a set. They then hand that set to a freshly created table builder, together with the net, the
 * fixed settings and the optional extra-object collector. Only the root variant also receives the
 * extra objects supplied at construction. A null result from the builder is reported as a missing
 * template.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Report.AreaDocuments;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;

namespace Prisarix.CAE.Report.TerritorySpecification;

/// <summary>
///     Собирает область/контур/корневой документ спецификации для пар (net, area-объект):
///     сортирует записи, строит отчёт билдером <see cref="SpecTableBuilder" />
///     и (для корневого варианта) подмешивает дополнительные объекты через
///     <see cref="IExtraObjectCollector" />.
/// </summary>
/// <remarks>
///     Билдер <see cref="SpecTableBuilder" /> создаётся заново при каждой сборке отчёта; параметры
///     (фильтры таблиц, маркеры, пути) фиксированы на время работы одной команды
///     <see cref="TerritorySpecificationUpdateCmd" />.
/// </remarks>
internal sealed class SpecTableReportFactory : IReportAreaDocumentFactory<IDbSpecificationObject>
{
    /// <summary>
    /// Shared empty list passed by BuildReport, so that non-root reports never receive the extra
    /// objects.
    /// </summary>
    private static readonly IReadOnlyList<IDbSpecificationObject> NoExtraObjects =
        Array.Empty<IDbSpecificationObject>();

    /// <summary>
    /// May be null; it is passed to the builder unchanged, and the builder decides what a missing
    /// collector means.
    /// </summary>
    private readonly IExtraObjectCollector? _extraCollector;
    private readonly IReadOnlyList<IDbSpecificationObject> _extraObjects;
    private readonly IAcadNet _net;
    private readonly SpecTableReportSettings _settings;

    public SpecTableReportFactory(
        IAcadNet net,
        SpecTableReportSettings settings,
        IExtraObjectCollector? extraCollector,
        IReadOnlyList<IDbSpecificationObject> extraObjects)
    {
        Guard.ThrowIf.Argument.IsNull(net, nameof(net));
        Guard.ThrowIf.Argument.IsNull(settings, nameof(settings));
        Guard.ThrowIf.Argument.IsNull(extraObjects, nameof(extraObjects));

        _net = net;
        _settings = settings;
        _extraCollector = extraCollector;
        _extraObjects = extraObjects;
    }

    /// <summary>
    /// Tells the caller to supply records in ByLevels order before BuildReport or BuildRootReport
    /// is called.
    /// </summary>
    public ReportAreaRecordOrder RecordOrder => ReportAreaRecordOrder.ByLevels;

    public DocReport BuildReport(IReadOnlyList<IDbSpecificationObject> records)
    {
        Guard.ThrowIf.Argument.IsNull(records);
        return Build(SortedByTypes(records), NoExtraObjects);
    }

    public DocReport BuildRootReport(IReadOnlyList<IDbSpecificationObject> records)
    {
        Guard.ThrowIf.Argument.IsNull(records);
        // Differs from BuildReport only in passing the extra objects given at construction instead
        // of the empty list.
        return Build(SortedByTypes(records), _extraObjects);
    }

    /// <summary>
    /// Sorts a copy, so the caller's list keeps its order. Duplicate records collapse to one entry
    /// in the returned set.
    /// </summary>
    private static HashSet<IDbSpecificationObject> SortedByTypes(IReadOnlyList<IDbSpecificationObject> records)
    {
        var sorted = records.ToList();
        CollectionUtills.InsertionSortOfDifferentTypes(sorted);
        return sorted.ToHashSet();
    }

    private DocReport Build(
        HashSet<IDbSpecificationObject> records,
        IReadOnlyList<IDbSpecificationObject> extraObjects)
    {
        // A new builder is made on every call from the filter and marker filter info held in the
        // settings.
        var builder = new SpecTableBuilder(_settings.Filter, _settings.FiltersInfo);
        var report = builder.Build(_net,
            records,
            extraObjects,
            _extraCollector,
            _settings.PatternPath,
            _settings.DocumentTypeName);

        // A null report is treated as a missing template. The FileNotFoundException message names
        // the template path, and TerritorySpecificationUpdateCmd catches this exception type to
        // show the message in a message box.
        if (report == null)
            throw new FileNotFoundException(string.Format(
                CaeProjectLocalizationDictionary.НеНайденШаблон___0__.GetLocalizedString(), _settings.PatternPath));

        return report;
    }
}
