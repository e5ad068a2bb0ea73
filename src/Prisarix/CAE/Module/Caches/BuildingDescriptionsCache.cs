/*
 * Sorted cache of building descriptions that is filled from the drawing when it is initialized. A
 * new net is loaded with only building-area and floor contours. Building areas contribute their
 * Name and floors their BuildingDescription. Entries are ordered with StringNumberComparer, and
 * IsEmptyValue reports blank strings to the base class.
 */
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Net;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.Caches;

[Component]
public sealed class BuildingDescriptionsCache : SortedCacheBase<string>, IBuildingDescriptionsCache
{
    private readonly IAcadNetFactory _netFactory;
    private readonly IUgoTypes _ugoTypes;

    public BuildingDescriptionsCache(IAcadNetFactory netFactory, IUgoTypes ugoTypes) : base(new StringNumberComparer())
    {
        Guard.ThrowIf.Argument.IsNull(netFactory);
        Guard.ThrowIf.Argument.IsNull(ugoTypes);
        _netFactory = netFactory;
        _ugoTypes = ugoTypes;
    }

    private void LoadNet(IAcadNet net)
    {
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
                // A node that implements both interfaces matches only this first case, so it
                // contributes its Name.
                case IBimBuildingAreaContour building: AddInternal(building.Name); break;
                case IBuildingModelFloorContour floor: AddInternal(floor.BuildingDescription); break;
            }
        }
    }

    /// <summary>
    /// Null, empty and whitespace-only strings all count as empty.
    /// </summary>
    protected override bool IsEmptyValue(string value) => string.IsNullOrWhiteSpace(value);

    protected override void InitializeCache()
    {
        var net = _netFactory.NewNet();
        LoadNet(net);
        UpdateCache(net);
    }
}
