using System.Windows.Input;
using System.Windows.Media;
using Evos.Api.Model.Output;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Diagnostics;

/// <summary>
/// Данные для отображения диагностического сообщения в журнале задачи.
/// </summary>
public sealed class AreaHierarchyDiagnosticViewModel
{
    public AreaHierarchyDiagnosticViewModel
    (
        AreaHierarchyDiagnosticPayload payload,
        OutputLevel level,
        ICommand? showOnPlanCommand = null
    )
    {
        Guard.ThrowIf.Argument.IsNull(payload);

        Message = payload.Message;
        Level = level;
        // The count is copied once, so later view model properties do not depend on the payload.
        RelatedObjectCount = payload.RelatedObjectIds.Count;
        ShowOnPlanCommand = showOnPlanCommand;
    }

    /// <summary>
    /// Текст диагностического сообщения.
    /// </summary>
    public string Message { get; }

    /// <summary>
    /// Уровень сообщения.
    /// </summary>
    public OutputLevel Level { get; }

    /// <summary>
    /// Количество связанных с сообщением объектов САпР.
    /// </summary>
    public int RelatedObjectCount { get; }

    /// <summary>
    /// Есть ли у сообщения объекты САпР для показа на плане.
    /// </summary>
    public bool HasRelatedObjects => RelatedObjectCount > 0;

    /// <summary>
    /// Команда показа связанных объектов САпР на плане.
    /// </summary>
    public ICommand? ShowOnPlanCommand { get; }

    /// <summary>
    /// Есть ли доступная команда показа объектов на плане.
    /// </summary>
    public bool CanShowOnPlan => ShowOnPlanCommand is not null;

    /// <summary>
    /// Текст кнопки показа объектов САпР на плане.
    /// </summary>
    public string ShowOnPlanText => CaeProjectLocalizationDictionary.ПоказатьНаПлане.GetLocalizedString();

    /// <summary>
    /// Текст количества связанных объектов САпР.
    /// </summary>
    public string RelatedObjectsText => RelatedObjectCount == 1
        ? CaeProjectLocalizationDictionary.СвязанныйКонтур_1.GetLocalizedString()
        : string.Format(CaeProjectLocalizationDictionary.СвязанныеКонтуры__0_.GetLocalizedString(), RelatedObjectCount);

    /// <summary>
    /// Кисть цвета текста сообщения.
    /// </summary>
    public SolidColorBrush ColorBrush => Level switch
    {
        OutputLevel.Warning => Brushes.DarkOrange,
        OutputLevel.Error => Brushes.Red,
        _ => Brushes.Black,
    };
}
