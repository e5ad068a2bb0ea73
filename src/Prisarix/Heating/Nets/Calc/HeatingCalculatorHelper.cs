using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.Module.BuildingModel;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Heating.Nets.Calc.Extensions;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Piping.Common.Module;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;

namespace Prisarix.Heating.Nets.Calc;

/// <summary>Вспомогательный компонент для работы с расчетами систем отопления.</summary>
[Component]
public sealed class HeatingCalculatorHelper : IHeatingCalculatorHelper
{
    #region Constructors and Destructors

    /// <summary> Инициализирует новый экземпляр класса <see cref="HeatingCalculatorHelper" />.</summary>
    /// <param name="networkFactory"> Фабрика по созданию типовых отопительных сетей.</param>
    /// <param name="buildingModelService">Сервис для работы с моделью будущих данных.</param>
    /// <param name="messageBox">Интерфейс, позволяющий вывести на экран сообщение об ошибке, предупреждение.</param>
    /// <param name="servicesDocuments">Интерфейс для работы с текущим открытым окном чертежа.</param>
    /// <param name="servicesProject">Сервис, предоставляющий доступ к текущему проекту.</param>
    /// <param name="servicesLinkService">Сервис для работы "обратной" ссылкой от объекта модели будущих данных.</param>
    public HeatingCalculatorHelper(
        IHeatingNetworkFactory networkFactory,
        IBuildingModelService buildingModelService,
        IMessageBox messageBox,
        ICwCadDocService servicesDocuments,
        IEngProjectService servicesProject,
        IAcadWoLinker servicesLinkService)
    {
        Guard.ThrowIf.Argument.IsNull(networkFactory, nameof(networkFactory));
        Guard.ThrowIf.Argument.IsNull(buildingModelService, nameof(buildingModelService));
        Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
        Guard.ThrowIf.Argument.IsNull(servicesDocuments, nameof(servicesDocuments));
        Guard.ThrowIf.Argument.IsNull(servicesProject, nameof(servicesProject));
        Guard.ThrowIf.Argument.IsNull(servicesLinkService, nameof(servicesLinkService));
        _heatingNetworkFactory = networkFactory;
        _buildingModelService = buildingModelService;
        _messageBox = messageBox;
        _servicesDocuments = servicesDocuments;
        _servicesProject = servicesProject;
        _servicesLinkService = servicesLinkService;
    }

    #endregion

    #region Fields

    private readonly IBuildingModelService _buildingModelService;
    private readonly IMessageBox _messageBox;
    private readonly IHeatingNetworkFactory _heatingNetworkFactory;
    private readonly ICwCadDocService _servicesDocuments;
    private readonly IEngProjectService _servicesProject;
    private readonly IAcadWoLinker _servicesLinkService;

    #endregion

    /// <summary>Построить отопительные сети для расчета.</summary>
    /// <param name="heatingNet">Отопительная сеть, для которой строим расчет.</param>
    /// <param name="modelBuilder">Строитель модели будущих данных по плоской сети.</param>
    /// <param name="buildingIndex">индекс здания для расчета.</param>
    public List<IHeatingCalcNetwork> BuildNetworks(IAcadNet heatingNet, IBuildingModelBuilder modelBuilder, int? buildingIndex = null)
    {
        var networks = new List<IHeatingCalcNetwork>();

        // Mismatched inputs and outputs are reported to the user here; the returned dictionary
        // holds only buildings with matched pairs.
        var correctBuildings = GetCorrectBuildingPuts(heatingNet);

        if (correctBuildings.Count == 0)
        {
            return networks;
        }

        // Device heat is recalculated on every room before the building model is generated, so the
        // model reads current values.
        CalcHeatForHeatingDevices(heatingNet);

        // An explicit buildingIndex that is not among the correct buildings returns null, and an
        // empty list is returned.
        var buildingModel = SelectBuidingModel(heatingNet, correctBuildings.Keys.ToList(), buildingIndex);
        if (buildingModel == null)
        {
            return networks;
        }

        modelBuilder.GenerateModelForBuilding(buildingModel, Prisarix.Acad.BuildingModel.BuildingModelContext.Default);

        // One calculation network is built for each matched input/output pair of the chosen
        // building.
        networks =
            correctBuildings[buildingModel.BuildingIndex].Puts
            .Select(heatingPut =>
                BuildHeatingNetwork(heatingPut.Input, heatingPut.Output, buildingModel, _heatingNetworkFactory))
            .ToList();

        return networks;
    }

    /// <summary>
    /// Rooms without a heating extension are skipped.
    /// </summary>
    private static void CalcHeatForHeatingDevices(IAcadNet net)
    {
        foreach (var extension in net.Nodes
                     .OfType<RoomContour>()
                     .Select(room => room.GetExtension<HeatingRoomExtension>())
                     .Where(extension => extension != null))
        {
            extension.CalcHeatForHeatingDevices();
        }
    }

    /// <summary>
    /// Получить список корректных выходов в зависимости от вводов.
    /// </summary>
    private Dictionary<int, HeatingPuts> GetCorrectBuildingPuts(IAcadNet net)
    {
        var validator = new HeatingInputOutputMatchmaker(net);

        if (!validator.Inputs.Any())
        {
            // The pair check below still runs and also reports, so with no inputs the user sees
            // two messages.
            _messageBox.Show(HtNetsLocalizationDictionary.НеНайденНиОдинВходВСетьОтопления.GetLocalizedString());
        }

        // Если пар вход-выход не нашлись - выходим
        if (!validator.Inputs.Any(input => validator.Outputs.ContainsKey(input.Key)))
        {
            // Per-input errors are shown only when at least one pair matched; otherwise this
            // single message replaces them.
            _messageBox.Show(HtNetsLocalizationDictionary.НиДляОдногоИзВходовНеНайденВыходИзСетиОтопления
                .GetLocalizedString());
        }
        else
        {
            // Если какие-то входы не сматчились - выводим сообщение
            foreach (var error in validator.Errors)
            {
                _messageBox.Show(error.Message);
            }
        }

        return validator.CorrectBuildings;
    }

    private IBuildingModelBuilding SelectBuidingModel(IAcadNet net, ICollection<int> correctBuildings,
        int? buildingIndex)
    {
        // Only buildings with matched pairs are offered, so an index from the user cannot point at
        // a building without networks.
        var buildings = _buildingModelService.CreateBuildings(net)
            .Where(b => correctBuildings.Contains(b.BuildingIndex)).ToList();
        if (buildingIndex != null)
        {
            return buildings.FirstOrDefault(b => b.BuildingIndex == buildingIndex.Value);
        }

        // Without an index, the user chooses among the correct buildings.
        return _buildingModelService.SelectBuilding(buildings);
    }

    /// <summary>
    /// Построить сеть по переданному вводу/выводу
    /// </summary>
    public IHeatingCalcNetwork BuildHeatingNetwork(
        IHeatingInput heatingInput,
        IHeatingOutput heatingOutput,
        IBuildingModelBuilding building,
        IHeatingNetworkFactory factory)
    {
        Guard.ThrowIf.Argument.IsNull(factory, nameof(factory));
        Guard.ThrowIf.Argument.IsNull(building, nameof(building));
        Guard.ThrowIf.Argument.IsNull(heatingOutput, nameof(heatingOutput));
        Guard.ThrowIf.Argument.IsNull(heatingInput, nameof(heatingInput));
        var network = factory.CreateCalcNetwork(heatingInput, heatingOutput);
        // The network is built against the building whose model was generated before this call.
        network.Build(building);
        return network;
    }

    /// <summary>
    /// Выполняет расчет для всех сетей
    /// </summary>
    /// <param name="destNet">куда писать итоговый результат</param>
    /// <param name="networks">сети-испольнители</param>
    /// <param name="calculators">расчеты</param>
    /// <param name="afterCalcActions">действия по после расчета</param>
    public void CalculateNetworks(
        IAcadNet destNet,
        IEnumerable<IHeatingCalcNetwork> networks,
        List<IHeatingCalcNetworkCalculator> calculators,
        List<IHeatingNetworkAfterCalcAction> afterCalcActions)
    {
        foreach (var network in networks)
        {
            // A network with critical errors is skipped: it is neither calculated nor gets its
            // after-calculation actions, while the networks after it are still processed.
            if (network.HasCriticalErrors)
            {
                continue;
            }

            network.Calculate(calculators);
            // Actions run per network right after its calculation, in list order, writing results
            // into destNet.
            afterCalcActions.ForEach(action =>
            {
                action.Action(destNet, network, _servicesDocuments, _servicesProject, _servicesLinkService);
            });
        }
    }
}
