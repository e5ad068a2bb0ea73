using Prisarix.CAE.Localization;
using Prisarix.CAE.Project.DwgDocument.AddNewPlan.Interfaces;
using Prisarix.Platform.Localization;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Prisarix.CAE.Project.DwgDocument.AddNewPlan.ViewModel;

/// <summary>
/// Вью модель окна создания нового плана
/// </summary>
[SuppressMessage("ReSharper", "LocalizableElement", Justification = "Не требуется локализация Watermark")]
public sealed class AddNewPlanViewModel : IPlanDataProvider
{
    /// <summary>
    /// Сервис выбора файла шаблона
    /// </summary>
    private readonly ITemplateSelector _templateSelector;

    /// <summary>
    /// Сервис проверки масштаба
    /// </summary>
    private readonly IScaleValidationService _scaleValidationService;

    /// <summary>
    /// Сервис проверки имени файла
    /// </summary>
    private readonly IPlanNameValidationService _planNameValidationService;

    /// <summary>
    /// Сервис обработки всплывающих подсказок
    /// </summary>
    private readonly IToolTipService _toolTipService;

    /// <summary>
    /// Сервис валидации файлов шаблонов
    /// </summary>
    private readonly ITemplateValidationService _templateValidationService;

    /// <summary>
    /// Масштаб модели
    /// </summary>
    private string _acadScale;

    /// <summary>
    /// Масштаб документа
    /// </summary>
    private string _paperScale;

    /// <summary>
    /// Значение имени файла плана
    /// </summary>
    private string _planName;

    /// <summary>
    /// Значение файла шаблона
    /// </summary>
    private string _planTemplate;

    /// <summary>
    /// Создает новый экземпляр класса <see cref="AddNewPlanViewModel"/>
    /// </summary>
    public AddNewPlanViewModel(
        IAddNewPlanModel model,
        ITemplateSelector templateSelector,
        IScaleValidationService scaleValidationService,
        IPlanNameValidationService planNameValidationService,
        IToolTipService toolTipService,
        ITemplateValidationService templateValidationService,
        ICreatePlanCommand createPlanCommand)
    {
        Guard.ThrowIf.Argument.IsNull(createPlanCommand);
        Guard.ThrowIf.Argument.IsNull(templateValidationService);
        Guard.ThrowIf.Argument.IsNull(toolTipService);
        Guard.ThrowIf.Argument.IsNull(planNameValidationService);
        Guard.ThrowIf.Argument.IsNull(scaleValidationService);
        Guard.ThrowIf.Argument.IsNull(templateSelector);
        Guard.ThrowIf.Argument.IsNull(model);

        CreatePlanCommand = createPlanCommand;

        // The scales are held as invariant-culture text so they parse with the same culture that
        // ScaleValidationService uses.
        _paperScale = model.PaperScale.ToString(CultureInfo.InvariantCulture);
        _acadScale = model.AcadScale.ToString(CultureInfo.InvariantCulture);
        _planName = model.PlanName;
        _planTemplate = model.PlanTemplate;
        _templateSelector = templateSelector;
        _scaleValidationService = scaleValidationService;
        _planNameValidationService = planNameValidationService;
        _toolTipService = toolTipService;
        _templateValidationService = templateValidationService;
    }

    /// <summary>
    /// Признак доступности команды создания плана
    /// </summary>
    public bool IsCreatePlanEnabled => CreatePlanCommand.CanExecute(this);

    /// <inheritdoc />
    public ICreatePlanCommand CreatePlanCommand { get; }

    /// <summary>
    /// Обработчик всплывающей подсказки для кнопки создания плана
    /// </summary>
    public string CreatePlanButtonToolTip => _toolTipService.GetCreatePlanButtonTooltip(this);

    /// <summary>
    /// Обработчик всплывающей подсказки для имени плана
    /// </summary>
    public string PlanNameToolTip => _toolTipService.GetPlanNameTooltip(PlanName);

    /// <summary>
    /// Вотермарк, который будет отображаться в поле ввода шаблона
    /// </summary>
    public string Watermark => CaeProjectLocalizationDictionary._ШаблонПоУмолчанию_.GetLocalizedString();

    /// <inheritdoc />
    public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Признак валидности файла шаблона
    /// </summary>
    public bool IsPlanTemplateValid => _templateValidationService.IsTemplateValid(PlanTemplate);

    /// <summary>
    /// Признак валидности имени файла плана
    /// </summary>
    public bool IsPlanNameValid => _planNameValidationService.IsPlanNameValid(PlanName);

    /// <inheritdoc />
    public string PlanName
    {
        get => _planName;
        set
        {
            // Every dependent property is raised as well, because validity and tooltips are
            // computed on each read and not stored.
            _planName = value;
            OnPropertyChanged(nameof(PlanName));
            OnPropertyChanged(nameof(IsPlanNameValid));
            OnPropertyChanged(nameof(PlanNameToolTip));
            OnCreatePlanButtonChanged();
        }
    }

    /// <inheritdoc />
    public string PlanTemplate
    {
        get => _planTemplate;
        set
        {
            _planTemplate = value;
            OnPropertyChanged(nameof(PlanTemplate));
            OnPropertyChanged(nameof(IsPlanTemplateValid));
            OnCreatePlanButtonChanged();
        }
    }

    /// <inheritdoc />
    public bool IsAcadScaleValid => _scaleValidationService.IsScaleValid(AcadScale);

    /// <inheritdoc />
    public bool IsPaperScaleValid => _scaleValidationService.IsScaleValid(PaperScale);

    /// <inheritdoc />
    public string AcadScale
    {
        get => _acadScale;
        set
        {
            // A comma is turned into a point so that "2,5" becomes "2.5", which the
            // invariant-culture parse accepts.
            _acadScale = value.Replace(',', '.');

            OnPropertyChanged(nameof(AcadScale));
            OnPropertyChanged(nameof(IsAcadScaleValid));
            OnCreatePlanButtonChanged();
        }
    }

    /// <inheritdoc />
    public string PaperScale
    {
        get => _paperScale;
        set
        {
            // Same normalization as AcadScale, so both scales use one decimal separator.
            _paperScale = value.Replace(',', '.');

            OnPropertyChanged(nameof(PaperScale));
            OnPropertyChanged(nameof(IsPaperScaleValid));
            OnCreatePlanButtonChanged();
        }
    }

    /// <summary>
    /// Обрабатывает событие выбора файла шаблона
    /// </summary>
    internal void SelectTemplate()
    {
        // The selector returns the current template on cancel, so assigning the result always
        // leaves a value in place.
        var selectedTemplate = _templateSelector.SelectTemplate(PlanTemplate);
        PlanTemplate = selectedTemplate;
    }

    /// <summary>
    /// Обрабатывает событие изменения состояния кнопки создания плана
    /// </summary>
    private void OnCreatePlanButtonChanged()
    {
        // The button tooltip and enabled state depend on all four inputs, so every setter calls
        // this.
        OnPropertyChanged(nameof(CreatePlanButtonToolTip));
        OnPropertyChanged(nameof(IsCreatePlanEnabled));
    }

    /// <summary>
    /// Обработка события <see cref="IPlanDataProvider.PropertyChanged"/>
    /// </summary>
    private void OnPropertyChanged(
        [System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

        // Every notification also invalidates the command, so CanExecute is re-queried after each
        // change.
        CreatePlanCommand.Invalidate();
    }
}
