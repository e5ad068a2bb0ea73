namespace Prisarix.Heating.Nets.Calc;

using System;
using System.Collections.Generic;
using System.Linq;
using Extensions;
using IFaces;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Module;
using Prisarix.CAE.Module.BuildingModel;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;

/// <summary>Сервис проверки сетей отопления на их невалидность.</summary>
[Component]
public sealed class HeatingCalcNetworkChecker : IHeatingCalcNetworkChecker
{
    #region Constructors and Destructors

    /// <summary> Инициализирует новый экземпляр класса <see cref="HeatingCalcNetworkChecker"/></summary>
    /// <param name="showOnPlanService">Сервис отображения на плане выделенных объектов.</param>
    /// <param name="messageBox">Интерфейс, позволяющий вывести на экран сообщение об ошибке, предупреждение.</param>
    /// <param name="cadDocService">Сервис для работы с текущим открытым документом.</param>
    /// <param name="acadServicesHighlightService">Сервис для подсветки объектов на модели.</param>
    public HeatingCalcNetworkChecker(
        ICadShowOnPlanService showOnPlanService,
        IMessageBox messageBox,
        ICwCadDocService cadDocService,
        IAcadHighlightManager acadServicesHighlightService)
    {
        Guard.ThrowIf.Argument.IsNull(acadServicesHighlightService, nameof(acadServicesHighlightService));
        Guard.ThrowIf.Argument.IsNull(showOnPlanService, nameof(showOnPlanService));
        Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
        Guard.ThrowIf.Argument.IsNull(cadDocService, nameof(cadDocService));
        _messageBox = messageBox;
        _cadDocService = cadDocService;
        _acadServicesHighlightService = acadServicesHighlightService;
        _showOnPlanService = showOnPlanService;
    }

    #endregion

    #region Fields

    private readonly IMessageBox _messageBox;

    private readonly ICwCadDocService _cadDocService;
    private readonly ICadShowOnPlanService _showOnPlanService;
    private readonly IAcadHighlightManager _acadServicesHighlightService;

    #endregion

    /// <summary>Проверка сетей на моделе будущих данных.</summary>
    /// <param name="destNet">Сеть для отображения выделенных объектов.</param>
    /// <param name="heatingCalcNetworks">Сети, элементы которых необходимо проверить на корректность.</param>
    /// <param name="checks">Проверки, выполняемые над сетью.</param>
    /// <param name="buildingModelDwgBuilder">Компонент для работы с моделями будущих данных.</param>
    public bool CheckNetworksOnVirtualModel(
        IAcadNet destNet,
        List<IHeatingCalcNetwork> heatingCalcNetworks,
        IEnumerable<IHeatingCalcNetworksCheck> checks,
        IBuildingModelDwgBuilder buildingModelDwgBuilder)
    {
        // An empty network list yields no results, so an empty list is reported as passing.
        var checkResults = InnerCheck(heatingCalcNetworks, checks);

        if (!checkResults.Any())
        {
            return true;
        }

        // Если результат проверки критический
        // Показываем пользователю, что есть ошибки, и предлагаем построить модель для просмотра участков, достижимых от ввода
        var criticalErrorFound = checkResults.FirstOrDefault(c => c.Check.Critical);
        // Only the first critical result in check order is shown and highlighted; later critical
        // results appear only in the console output of InnerCheck.
        if (criticalErrorFound != null)
        {
            if (criticalErrorFound.HighlightObjects.Any())
            {
                // The building model is generated only if the user answers Yes, so the highlighted
                // objects can be shown on a model that exists.
                var result = _messageBox.Show(
                    criticalErrorFound.Check.ErrorMessage + ". " +
                    HtNetsLocalizationDictionary.ПостроитьМодельДляПросмотраДостижимыхОтВводаУчастков.GetLocalizedString(),
                    HtNetsLocalizationDictionary.РасчетыСетиОтопления.GetLocalizedString(),
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Warning);

                if (result == DialogResult.Yes)
                {
                    // The model of the first network's building is generated; all networks passed
                    // here are assumed to share that building.
                    buildingModelDwgBuilder.GenerateBuildingOnPlan(
                        heatingCalcNetworks.First().BuildingModel);
                    ShowReachableObjects(destNet, criticalErrorFound.HighlightObjects);
                }
            }
            else
            {
                _messageBox.Show(
                    criticalErrorFound.Check.ErrorMessage,
                    HtNetsLocalizationDictionary.РасчетыСетиОтопления.GetLocalizedString(),
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning);
            }
            // Any critical result blocks the calculation, whether or not the user chose to build
            // the model.
            return false;
        }
        // Non-critical failures reach this line without a message box or highlighting in the
        // virtual-model path.
        return true;
    }

    private List<HeatingCalcNetworksCheckResult> InnerCheck(
        List<IHeatingCalcNetwork> heatingCalcNetworks,
        IEnumerable<IHeatingCalcNetworksCheck> checks)
    {
        // если сетей нет - выходим
        if (!heatingCalcNetworks.Any())
        {
            // An empty list here skips every check, and nothing is printed to the console.
            return new List<HeatingCalcNetworksCheckResult>();
        }

        // Запускаем все проверки сетей и ищем проблемные моменты
        var checkResults = checks
            .Select(check => check.Check(heatingCalcNetworks, heatingCalcNetworks.First().BuildingModel))
            .Where(r => !r.Passed)
            .ToList();

        // Если проблемы есть, выводим инфу в консоль
        checkResults.ForEach(c =>
        {
            // Every failed check is printed, critical or not, before the caller decides what to
            // show.
            _acadServicesHighlightService.AcadConsolePrint(Environment.NewLine + c.Check.ErrorMessage);
        });
        return checkResults;
    }

    /// <summary>
    ///     Проверка сетей на реальных объектах.
    /// </summary>
    /// <param name="destNet">Сеть для отображения выделенных объектов.</param>
    /// <param name="heatingCalcNetworks">Сети, элементы которых необходимо проверить на корректность.</param>
    /// <param name="checks">Проверки, выполняемые над сетью.</param>
    public bool CheckNetworksOnRealModel(
        IAcadNet destNet,
        List<IHeatingCalcNetwork> heatingCalcNetworks,
        IEnumerable<IHeatingCalcNetworksCheck> checks)
    {
        var checkResults = InnerCheck(heatingCalcNetworks, checks);

        if (!checkResults.Any())
        {
            return true;
        }

        // Если результат проверки критический
        // - показываем ошибку и выделяем объекты
        // иначе выделяем объекты первой проблемы и переходим к расчету
        var criticalErrorFound = checkResults.FirstOrDefault(c => c.Check.Critical);
        if (criticalErrorFound != null)
        {
            _messageBox.Show(
                criticalErrorFound.Check.ErrorMessage,
                HtNetsLocalizationDictionary.РасчетыСетиОтопления.GetLocalizedString(),
                MessageBoxButton.OK,
                MessageBoxImage.Warning);
            // Unlike the virtual-model path, objects are highlighted without asking, since they
            // already exist on the plan.
            ShowReachableObjects(destNet, criticalErrorFound.HighlightObjects);
            return false;
        }

        // With only non-critical failures, the first failure's objects are highlighted and true is
        // returned so the calculation still runs.
        ShowReachableObjects(destNet, checkResults.First().HighlightObjects);
        return true;
    }

    /// <summary> Отображает все объекты на плане. </summary>
    /// <param name="destNet">В каком слое отображать объекты.</param>
    /// <param name="reachableObjects">Объекты, которые необходимо отобразить.</param>
    private void ShowReachableObjects(
        IAcadNet destNet,
        IEnumerable<IBuildingModelObject> reachableObjects)
    {
        // The view is switched before highlighting so the highlighted objects are visible in 3D.
        _cadDocService.SetSwisoView();
        // Only views that come out as IAcadNode have an AcId to highlight; other views are
        // silently dropped by OfType.
        _showOnPlanService.ShowObjects(
            reachableObjects.Select(GetObjToShow)
                .Select(obj => obj.ViewCreator.ProvideView(destNet, obj))
                .OfType<IAcadNode>()
                .Select(node => node.AcId)
                .ToList(),
            new ShowObjectSettings { Color = ReachableColor });
    }

    /// <summary>
    /// Возвращает объект из модели будущих данных, который следует отобразить на плане.
    /// </summary>
    private IBuildingModelObject GetObjToShow(IBuildingModelObject arg)
    {
        // A heating device is highlighted through its device model, since the device model is the
        // object drawn on the plan.
        if (arg is IHeatingDeviceModelObject heatingDeviceModelObject)
        {
            // Для отопительного прибора отображается модель самого прибора.
            return heatingDeviceModelObject.DeviceModel;
        }

        // если объект отображать не надо - возвращаем как есть
        return arg;
    }

    /// <summary> Возвращает цвет подсвеченных объектов </summary>
    public static CwColor ReachableColor => CwColors.MediumSpringGreen;
}
