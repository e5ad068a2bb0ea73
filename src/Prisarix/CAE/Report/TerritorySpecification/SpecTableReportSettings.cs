/*
 * Holds the filter, marker filter info, template path and document type name that all
 * specification report variants share. FromRootReport copies these values from a root territory
 * specification.
 */
using Prisarix.CAE.Model.Markers;
using Prisarix.Studio.DocCore;

namespace Prisarix.CAE.Report.TerritorySpecification;

/// <summary>
///     Параметры генерации отчётов со спецификацией, общие для областных, контурных и корневого
///     вариантов.
/// </summary>
internal sealed record SpecTableReportSettings(
    IDocumentObjectsFilter Filter,
    IMarkersFiltersInfo FiltersInfo,
    string PatternPath,
    string DocumentTypeName)
{
    /// <summary>
    /// Throws on a null root report before reading any of its properties.
    /// </summary>
    public static SpecTableReportSettings FromRootReport(CAE.TerritorySpecification rootReport)
    {
        Guard.ThrowIf.Argument.IsNull(rootReport);
        return new SpecTableReportSettings(
            rootReport.SpecificationFilter,
            rootReport.FiltersInfo,
            rootReport.ConfigItem.TemplateFile,
            rootReport.DocumentTypeName);
    }
}
