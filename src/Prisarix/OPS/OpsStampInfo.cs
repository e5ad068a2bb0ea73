/*
 * Extends the stamp info with name, title and number fields for two extra report kinds, listed in
 * OpsReportType. Each of the three Get* overrides follows the same order. The base class is asked
 * first, and any non-empty answer it gives is returned unchanged. If the base answer is empty, an
 * OpsReportType value selects the Signal* or Interface* property. Any other input falls back to
 * the Spec* value, including null, another type, or an undefined enum value.
 */
using Prisarix.CAE.Localization;
using Prisarix.CAE.StampInfo;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.OPS;

internal class OpsStampInfo : CaeScsOpsStampInfo
{
    /// <summary>
    /// Report kinds that the base class does not resolve. Callers pass them boxed as the object
    /// reportType argument.
    /// </summary>
    internal enum OpsReportType
    {
        SIGNAL_DICTIONARY,

        INTERFACE_DICTIONARY
    }

    #region Переопределение CaeScsOpsStampInfo

    /// <summary>
    /// The base result takes priority. For example, if base returns "" for SIGNAL_DICTIONARY,
    /// SignalDocName is returned even when it is null.
    /// </summary>
    protected override string GetDocName(object reportType)
    {
        string retStr = base.GetDocName(reportType);
        if (!string.IsNullOrEmpty(retStr))
            return retStr;

        if (reportType is OpsReportType)
        {
            // The switch has no default, so an undefined value such as (OpsReportType)5 drops out
            // to the SpecDocName fallback.
            switch ((OpsReportType)reportType)
            {
                case OpsReportType.SIGNAL_DICTIONARY:
                    return SignalDocName;
                case OpsReportType.INTERFACE_DICTIONARY:
                    return InterfaceDocName;
            }
        }

        return SpecDocName;
    }

    /// <summary>
    /// Same order as GetDocName: the base wins, then the OpsReportType field, then SpecDocTitle.
    /// </summary>
    protected override string GetDocTitle(object reportType)
    {
        string retStr = base.GetDocTitle(reportType);
        if (!string.IsNullOrEmpty(retStr))
            return retStr;

        if (reportType is OpsReportType)
        {
            switch ((OpsReportType)reportType)
            {
                case OpsReportType.SIGNAL_DICTIONARY:
                    return SignalDocTitle;
                case OpsReportType.INTERFACE_DICTIONARY:
                    return InterfaceDocTitle;
            }
        }

        return SpecDocTitle;
    }

    /// <summary>
    /// Same order as GetDocName: the base wins, then the OpsReportType field, then SpecNumber.
    /// </summary>
    protected override string GetDocNumber(object reportType)
    {
        string retStr = base.GetDocNumber(reportType);
        if (!string.IsNullOrEmpty(retStr))
            return retStr;

        if (reportType is OpsReportType)
        {
            switch ((OpsReportType)reportType)
            {
                case OpsReportType.SIGNAL_DICTIONARY:
                    return SignalNumber;
                case OpsReportType.INTERFACE_DICTIONARY:
                    return InterfaceNumber;
            }
        }

        return SpecNumber;
    }

    #endregion

    #region Пользовательские поля (СКС ОПС)

    /// <summary>
    /// Each ColumnInfo name equals its property name. Within a category, PropertyOrder 113–115
    /// places name, title and number in that sequence.
    /// </summary>
    [ColumnInfo(Name = "SignalDocName")]
    [PropertyOrder(113)]
    [Property(Text = PlatformLocalizationDictionary._DOCUMENT_NAME_, Category = CaeProjectLocalizationDictionary.ОшибкиСигналовАдрес)]
    public string SignalDocName { get; set; }

    [ColumnInfo(Name = "SignalDocTitle")]
    [PropertyOrder(114)]
    [Property(Text = PlatformLocalizationDictionary._DOCUMENT_TITLE_, Category = CaeProjectLocalizationDictionary.ОшибкиСигналовАдрес)]
    public string SignalDocTitle { get; set; }

    [ColumnInfo(Name = "SignalNumber")]
    [PropertyOrder(115)]
    [Property(Text = PlatformLocalizationDictionary.DOCUMENT_NUMBER, Category = CaeProjectLocalizationDictionary.ОшибкиСигналовАдрес)]
    public string SignalNumber { get; set; }

    /// <summary>
    /// The Interface* trio reuses orders 113–115 under a different category from the Signal* trio.
    /// </summary>
    [ColumnInfo(Name = "InterfaceDocName")]
    [PropertyOrder(113)]
    [Property(Text = PlatformLocalizationDictionary._DOCUMENT_NAME_, Category = CaeProjectLocalizationDictionary.ТаблицаИнтерфейсовКатегория)]
    public string InterfaceDocName { get; set; }

    [ColumnInfo(Name = "InterfaceDocTitle")]
    [PropertyOrder(114)]
    [Property(Text = PlatformLocalizationDictionary._DOCUMENT_TITLE_,
        Category = CaeProjectLocalizationDictionary.ТаблицаИнтерфейсовКатегория)]
    public string InterfaceDocTitle { get; set; }

    [ColumnInfo(Name = "InterfaceNumber")]
    [PropertyOrder(115)]
    [Property(Text = PlatformLocalizationDictionary.DOCUMENT_NUMBER, Category = CaeProjectLocalizationDictionary.ТаблицаИнтерфейсовКатегория)]
    public string InterfaceNumber { get; set; }

    #endregion
}
