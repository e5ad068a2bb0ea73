/*
 * Collects building numbers from the drawing into a sorted cache. InitializeCache creates a fresh
 * net, loads only building area and floor contours into it, then adds each area contour's Id and
 * each floor contour's BuildingIndex. Both contour kinds feed the same cache, so a building's
 * number can come from either source.
 */
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Net;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.Caches;

[Component]
public sealed class BuildingIdsCache : SortedCacheBase<int>, IBuildingIdsCache
{
    private readonly IAcadNetFactory _netFactory;
    private readonly IUgoTypes _ugoTypes;

    /// <summary>
    /// Passes null as the comparer, where the string caches pass a StringNumberComparer.
    /// </summary>
    public BuildingIdsCache(IAcadNetFactory netFactory, IUgoTypes ugoTypes) : base(null)
    {
        Guard.ThrowIf.Argument.IsNull(netFactory);
        Guard.ThrowIf.Argument.IsNull(ugoTypes);
        _netFactory = netFactory;
        _ugoTypes = ugoTypes;
    }

    private void LoadNet(IAcadNet net)
    {
        // Same filter as the descriptions cache: building area and floor contours only.
        net.Load(objectId =>
        {
            var type = _ugoTypes.GetTypeById(objectId);
            return typeof(IBimBuildingAreaContour).IsAssignableFrom(type) || typeof(IBuildingModelFloorContour).IsAssignableFrom(type);
        });
    }

    private void UpdateCache(IAcadNet net)
    {
        foreach (var node in net.Nodes)
        {
            switch (node)
            {
                // Nodes of any other type fall through the switch and add nothing.
                case IBimBuildingAreaContour building: AddInternal(building.Id); break;
                case IBuildingModelFloorContour floor: AddInternal(floor.BuildingIndex); break;
            }
        }
    }

    /// <summary>
    /// Load first, then read; reversing the steps yields no values.
    /// </summary>
    protected override void InitializeCache()
    {
        var net = _netFactory.NewNet();
        LoadNet(net);
        UpdateCache(net);
    }
}
