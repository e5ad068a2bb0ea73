/*
 * Supplies stamp fields for a load report. Number, code, page, sheet and title come straight from
 * the wrapped provider. The label is built from the feeder's owner and group names through a
 * localized format string. CreateStampData packs this object and the given project into a new
 * ReportStampData.
 */
using Prisarix.CAE;
using Prisarix.CAE.Project;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.Module.SpViewReport;

internal sealed class LoadReportStampInfoProvider : IStampDocument
{
    private readonly IReportStampInfoProvider _reportStampInfoProvider;
    private readonly ElFider _fider;

    public LoadReportStampInfoProvider(IReportStampInfoProvider reportStampInfoProvider, ElFider fider)
    {
        Guard.ThrowIf.Argument.IsNull(reportStampInfoProvider, nameof(reportStampInfoProvider));

        _reportStampInfoProvider = reportStampInfoProvider;
        // The feeder is not checked and may be null, in which case DocumentLabel returns an empty
        // string.
        _fider = fider;
    }

    /// <summary>
    /// The owner name fills the first placeholder of the format string and the group name fills the
    /// second.
    /// </summary>
    public string DocumentLabel => _fider == null ? "" : string.Format(LocalizationManagerExtension.GetLocalizedString(ElectricaCalcLocalizationDictionary.ПитающаяЛиния), _fider.FiderOwnerName, _fider.GroupFiderName);

    public string DocumentNumber => _reportStampInfoProvider.DocumentNumber;

    public string DocumentCode => _reportStampInfoProvider.DocumentCode;

    public string PageNumber => _reportStampInfoProvider.PageNumber;

    public string SheetNumber => _reportStampInfoProvider.SheetNumber;

    public string DocumentTitle => _reportStampInfoProvider.DocumentTitle;

    public IReportStampData CreateStampData(ICaeProject project)
    {
        var stampData = new ReportStampData();
        stampData.SetDocument(this);
        stampData.SetProject(project);

        return stampData;
    }
}
