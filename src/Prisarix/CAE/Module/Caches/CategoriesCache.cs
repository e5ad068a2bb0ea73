/*
 * Builds a sorted cache of category strings, compared with StringNumberComparer. InitializeCache
 * light-loads a new net and adds the Category of every node that is an IAutoOrientedObject.
 */
using Prisarix.Common.Nets;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Extensions;
using Prisarix.Utils;
using System.Linq;
using Prisarix.Acad.Objects;

#nullable disable
namespace Prisarix.CAE.Module.Caches;

[Component]
public sealed class CategoriesCache : SortedCacheBase<string>, ICategoriesCache
{
    private readonly IAcadNetFactory _netFactory;

    public CategoriesCache(IAcadNetFactory netFactory) : base(new StringNumberComparer())
    {
        Guard.ThrowIf.Argument.IsNull(netFactory);
        _netFactory = netFactory;
    }

    private void UpdateCache(IAcadNet net)
    {
        Guard.ThrowIf.Argument.IsNull(net);
        // OfType drops nodes that do not implement IAutoOrientedObject, so the light-loaded net
        // can hold more nodes than feed the cache.
        net.Nodes.OfType<IAutoOrientedObject>().ForEach(np => AddInternal(np.Category));
    }

    private void LoadNet(IAcadNet net)
    {
        Guard.ThrowIf.Argument.IsNull(net);
        // LightLoad takes every object with no type filter, unlike the building caches.
        net.LightLoad();
    }

    protected override void InitializeCache()
    {
        var net = _netFactory.NewNet();
        LoadNet(net);
        UpdateCache(net);
    }
}
