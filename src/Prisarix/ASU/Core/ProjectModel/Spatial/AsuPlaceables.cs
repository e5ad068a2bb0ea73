/*
 * Builds the plan objects from the project tree and caches them in a snapshot tied to the tree
 * version and the marking masks. Every read of Items, All or Find goes through Current, which
 * rebuilds the snapshot when the version differs or another masks instance is set. A rebuild walks
 * the nodes in order, yielding field devices and then field-placed actions of each connection.
 * Cabinets follow in element order. Only the first object for each key is kept.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Arrangements;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Model;
using static Guard.ThrowIf;

namespace Prisarix.ASU.Core.ProjectModel.Spatial;

/// <summary>
/// Объекты плана по составу дерева: метки, связи и ключи, как <see cref="IPlaceables"/>.
/// </summary>
public sealed class AsuPlaceables : IPlaceables
{
    private readonly ProjectTreeCache _tree;
    private readonly SignalRowsCache _signalRows;
    private readonly ProjectArrangements _arrangements;
    private readonly IMarkingSettings _marking;
    /// <summary>
    /// Null until the first read; a rebuild replaces it whole rather than editing it.
    /// </summary>
    private Snapshot? _snapshot;

    internal AsuPlaceables(ProjectTreeCache tree, SignalRowsCache signalRows, ProjectArrangements arrangements,
        IMarkingSettings marking)
    {
        Argument.IsNull(tree);
        Argument.IsNull(signalRows);
        Argument.IsNull(arrangements);
        Argument.IsNull(marking);

        _tree = tree;
        _signalRows = signalRows;
        _arrangements = arrangements;
        _marking = marking;
    }

    /// <summary>
    /// Все объекты плана с полями АСУ.
    /// </summary>
    public ImmutableArray<IAsuPlaceable> Items => Current.Items;

    /// <inheritdoc/>
    public ImmutableArray<IPlaceable> All => ImmutableArray<IPlaceable>.CastUp(Current.Items);

    /// <summary>
    /// Находит объект плана с полями АСУ.
    /// </summary>
    /// <param name="key">Ключ объекта.</param>
    /// <returns>Объект, или <b>null</b> если объекта нету.</returns>
    public IAsuPlaceable Find(SpatialKey key) => Current.ByKey.TryGetValue(key, out var placeable) ? placeable : null;

    /// <summary>
    /// The IPlaceables lookup shares Find, so a missing key gives null here too.
    /// </summary>
    IPlaceable IPlaceables.Of(SpatialKey key) => Find(key);

    private Snapshot Current
    {
        get
        {
            var tree = _tree.Current;
            var masks = _marking.Masks;
            // Masks are compared by reference, so a new masks object forces a rebuild even if its
            // content is equal.
            if (_snapshot is null || _snapshot.Version != tree.Version || !ReferenceEquals(_snapshot.Masks, masks))
                _snapshot = Snapshot.Of(tree, _signalRows.Of(tree), _arrangements, masks);
            return _snapshot;
        }
    }

    private sealed class Snapshot
    {
        private Snapshot(int version, MarkingMasks masks, ImmutableArray<IAsuPlaceable> items,
            ConstantDictionary<SpatialKey, IAsuPlaceable> byKey)
        {
            Version = version;
            Masks = masks;
            Items = items;
            ByKey = byKey;
        }

        public int Version { get; }
        public MarkingMasks Masks { get; }
        public ImmutableArray<IAsuPlaceable> Items { get; }
        public ConstantDictionary<SpatialKey, IAsuPlaceable> ByKey { get; }

        public static Snapshot Of(ProjectTree tree, SignalRows signalRows, ProjectArrangements arrangements,
            MarkingMasks masks)
        {
            Argument.IsNull(tree);
            Argument.IsNull(signalRows);
            Argument.IsNull(arrangements);
            Argument.IsNull(masks);

            var items = ImmutableArray.CreateBuilder<IAsuPlaceable>();
            var byKey = ConstantDictionary.CreateBuilder<SpatialKey, IAsuPlaceable>();
            foreach (var placeable in PlaceablesOf(tree, signalRows, arrangements, masks))
            {
                // On a duplicate key the first placeable wins, and later ones are left out of both
                // Items and ByKey, so the two always hold the same objects.
                if (byKey.TryAdd(placeable.Key, placeable))
                    items.Add(placeable);
            }

            // The snapshot records the version of the tree it was built from, which Current
            // compares on the next read.
            return new Snapshot(tree.Version, masks, items.ToImmutable(), byKey.MoveToConstant());
        }

        private static IEnumerable<IAsuPlaceable> PlaceablesOf(ProjectTree tree, SignalRows signalRows,
            ProjectArrangements arrangements, MarkingMasks masks)
        {
            foreach (var node in tree.NodesInOrder)
            {
                // A standalone node yields, for each on-site field device, a placeable built from
                // the node alone; other nodes yield one per device and block, tagged with the
                // masks.
                foreach (var (device, block) in node.OnSiteFieldDevices())
                    yield return node.IsStandalone
                        ? new StandaloneDevicePlaceable(node)
                        : (IAsuPlaceable)new NodeUnitPlaceable(node, device, block, masks);

                foreach (var signal in node.Connections())
                {
                    foreach (var row in signalRows.ActionsOf(signal.Key))
                    {
                        // Only actions placed in the field become plan objects; all other places
                        // are skipped.
                        var action = SignalAction.Of(row);
                        if (action.Place == SignalActionPlace.Field)
                            yield return new ActionDevicePlaceable(new HeldAction(row, action), signal, masks);
                    }
                }
            }

            // Cabinets come after every node object, ordered by tree element and then by each
            // element's cabinet list.
            foreach (var cabinet in tree.ElementsInOrder.SelectMany(element => tree.CabinetsOf(element.DbId)))
                yield return new CabinetPlaceable(cabinet, arrangements);
        }
    }
}
