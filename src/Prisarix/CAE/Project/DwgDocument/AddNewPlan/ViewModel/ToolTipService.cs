/*
 * Builds tooltip texts for the add-plan window from the three validation services. The
 * create-button text starts with a common header and then lists a label for each field that fails
 * its check. The plan-name text maps the name's validation status to a single localized message.
 * Nothing is cached, so each call validates the current values again, including the file-system
 * and project lookups.
 */
using Prisarix.CAE.Localization;
using Prisarix.CAE.Project.DwgDocument.AddNewPlan.Interfaces;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.CAE.Project.DwgDocument.AddNewPlan.ViewModel;

/// <inheritdoc />
[Component]
internal sealed class ToolTipService : IToolTipService
{
    /// <summary>
    /// Сервис проверки имени файла
    /// </summary>
    private readonly IPlanNameValidationService _planNameValidationService;

    /// <summary>
    /// Сервис проверок масштаба
    /// </summary>
    private readonly IScaleValidationService _scaleValidationService;

    /// <summary>
    /// Сервис проверок шаблонов
    /// </summary>
    private readonly ITemplateValidationService _templateValidationService;

    /// <summary>
    /// Создает новый экземпляр класса <see cref="ToolTipService"/>
    /// </summary>
    public ToolTipService(
        IPlanNameValidationService planNameValidationService,
        ITemplateValidationService templateValidationService,
        IScaleValidationService scaleValidationService)
    {
        Guard.ThrowIf.Argument.IsNull(scaleValidationService);
        Guard.ThrowIf.Argument.IsNull(templateValidationService);
        Guard.ThrowIf.Argument.IsNull(planNameValidationService);

        _planNameValidationService = planNameValidationService;
        _templateValidationService = templateValidationService;
        _scaleValidationService = scaleValidationService;
    }

    /// <inheritdoc />
    public string GetCreatePlanButtonTooltip(
        IPlanDataProvider planData)
    {
        Guard.ThrowIf.Argument.IsNull(planData);

        // The header is always present, even when every field is valid; deciding when to show the
        // text is left to the caller.
        var result = CaeProjectLocalizationDictionary.ВведеныНеверныеЗначения.GetLocalizedString();

        // Each failure appends a newline and a field label, in a fixed order: name, template,
        // paper scale, model scale.
        if (!_planNameValidationService.IsPlanNameValid(planData.PlanName))
        {
            result += $"\n{CaeProjectLocalizationDictionary.ИмяПлана.GetLocalizedString()}";
        }

        if (!_templateValidationService.IsTemplateValid(planData.PlanTemplate))
        {
            result += $"\n{CaeProjectLocalizationDictionary.Шаблон.GetLocalizedString()}";
        }

        // For example, with an invalid name and an invalid paper scale the text is the header,
        // then "\n" plus the name label, then "\n" plus the paper-scale label.
        if (!_scaleValidationService.IsScaleValid(planData.PaperScale))
        {
            result += $"\n{CaeProjectLocalizationDictionary.МасштабДокумента.GetLocalizedString()}";
        }

        // Both scales use the same validator, so "0" or "-1" fail either field alike.
        if (!_scaleValidationService.IsScaleValid(planData.AcadScale))
        {
            result += $"\n{CaeProjectLocalizationDictionary.МасштабМодели.GetLocalizedString()}";
        }

        return result;
    }

    /// <inheritdoc />
    public string GetPlanNameTooltip(
        string planName)
    {
        Guard.ThrowIf.Argument.IsNull(planName);

        // Each failing status maps to its own message; None and any status not listed give an
        // empty string, so a valid name shows no tooltip text.
        return _planNameValidationService.GetPlanValidStatus(planName) switch
        {
            Enums.PlanNameValidationStatus.Empty => CaeProjectLocalizationDictionary.ИмяФайлаНеДолжноБытьПустымИлиСостоятьТолькоИзПробелов.GetLocalizedString(),
            Enums.PlanNameValidationStatus.InvalidCharacters => CaeProjectLocalizationDictionary.ИмяФайлаНеДолжноСодержатьСледующихЗнаков.GetLocalizedString(),
            Enums.PlanNameValidationStatus.FileExists => CaeProjectLocalizationDictionary.ФайлСТакимИменемУжеСуществует.GetLocalizedString(),
            Enums.PlanNameValidationStatus.DocumentExists => CaeProjectLocalizationDictionary.ДокументСТакимИменемУжеСуществуетВПроекте.GetLocalizedString(),
            Enums.PlanNameValidationStatus.FileNameIsTooLarge => CaeProjectLocalizationDictionary.СлишкомДлинноеИмяПлана.GetLocalizedString(),
            _ => string.Empty
        };
    }
}
