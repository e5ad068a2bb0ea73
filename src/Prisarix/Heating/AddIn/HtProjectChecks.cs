/*
 * Builds the heating project's list of checks for one network. It first asks every node that
 * provides building-model objects to generate them with the default context, then returns a fixed
 * list of check instances. Most checks take only the network. The integrity and device checks also
 * get the injected network service, and the calculation-parameter check gets the gathered model
 * objects as a read-only list. Both the list and the model objects are rebuilt on each call.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.ChecksLib.Checks;
using Prisarix.Heating.AddIn.Checks;
using Prisarix.Piping.Common.Checks.BuildingModel;
using Prisarix.Piping.Common.Checks.StandPipeChecks;
using Prisarix.Utils;
using BuildingModelCheck = Prisarix.Piping.Common.Checks.BuildingModel.BuildingModelCheck;

namespace Prisarix.Heating.AddIn;

/// <summary>
/// Проверки для группы проверок для "Отопления".
/// </summary>
[Component]
public sealed class HtProjectChecks : IProjectCheckGroup
{
    /// <summary>
    /// Объект сервиса ACAD.NET.
    /// </summary>
    private readonly IAcadNetService _netService;

    /// <summary>
    /// Инициализирует экземпляр класса <see cref="HtProjectChecks"/>. 
    /// </summary>
    /// <param name="netService">Сервис ACAD.NET.</param>
    public HtProjectChecks(IAcadNetService netService)
    {
        Guard.ThrowIf.Argument.IsNull(netService);
        _netService = netService;
    }

    /// <inheritdoc />
    public IEnumerable<CaeBaseCheck> GetChecks(IAcadNet net)
    {
        Guard.ThrowIf.Argument.IsNull(net);
        // The objects are generated once and materialized with ToList, so the check gets one fixed
        // list instead of a lazy query that would generate again on each pass. If no node provides
        // objects, the list is empty.
        List<IBuildingModelObject> buildingModelObjects = net.GetNodes<IBuildingModelObjectProvider>()
            .SelectMany(m => m.GenerateModelObjects(BuildingModelContext.Default))
            .ToList();
        return new List<CaeBaseCheck>
        {
            new DesignElementChecks(net),
            new HtIntegrityCheck(net, _netService),
            new HeatingSystemChecks(net),
            new StandChecks(net),
            new HtDbLinkageChecks(net),
            new HtPipeDbChecks(net),
            new HtDbCalculationParametersChecks(net, buildingModelObjects.AsReadOnly()),
            new BuildingModelCheck(net),
            new HtDevicesChecks(net, _netService)
        };
    }
}
