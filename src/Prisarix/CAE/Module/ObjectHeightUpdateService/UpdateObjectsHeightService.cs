/*
 * Shifts the heights of a set of CAD objects by one offset. Each object is dispatched to the first
 * injected height updater that accepts it, all sharing one context that holds the selection set
 * and the move mode. After each object, the nested vertical structure devices of an unfixed
 * vertical canal are moved with it. Views are refreshed only after every object has been shifted.
 */
using System.Collections.Generic;
using System.Linq;

using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.NetBuilder;
using Prisarix.CAE.Module.ObjectHeightUpdateService.HeightUpdaters;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.ObjectHeightUpdateService;

/// <inheritdoc cref="IUpdateObjectsHeightService" />
[Component]
internal class UpdateObjectsHeightService : IUpdateObjectsHeightService
{
    /// <summary>
    /// Order matters: for each object, the first updater in this list whose CanUpdateHeight returns
    /// true is the one used.
    /// </summary>
    private readonly IReadOnlyList<IObjectHeightUpdater> _heightUpdaters;

    public UpdateObjectsHeightService(IReadOnlyList<IObjectHeightUpdater> heightUpdaters)
    {
        Guard.ThrowIf.Argument.IsNull(heightUpdaters);
        _heightUpdaters = heightUpdaters;
    }

    /// <inheritdoc />
    public void UpdateHeights(IReadOnlyList<IAcadObject> cadObjects, double offset)
    {
        Guard.ThrowIf.Argument.IsNull(cadObjects);

        // Keyed by AcId so updaters can ask whether a neighbour also moves. Two objects with the
        // same AcId make ToDictionary throw.
        Dictionary<GlobalId, IAcadObject> selectionSet = cadObjects.ToDictionary(cadObject => cadObject.AcId);
        UpdateHeightContext context = new UpdateHeightContext(
            new UpdateHeightContext.Data
            {
                Offset = offset,
                SelectionSet = selectionSet,
                TraceMoveMode = TraceMoveMode.NotSpecified
            });
        foreach (IAcadObject cadObject in cadObjects)
        {
            context.TargetObject = cadObject;
            // Objects that no updater accepts keep their height, but they are still checked for
            // nested objects below.
            if (TryGetHeightUpdater(context, out IObjectHeightUpdater updater))
            {
                updater.UpdateHeight(context);
            }

            MoveNestedObjects(context);
        }

        // Views are refreshed in a second pass so that every height is already final when an
        // object is redrawn.
        foreach (IAcadObject acadObject in cadObjects)
        {
            if (acadObject is IObjectView objectView)
            {
                objectView.UpdateView();
            }
        }
    }

    /// <summary>
    /// Reassigns the shared context's target to each child in turn. The main loop sets it again for
    /// the next selected object.
    /// </summary>
    private void MoveNestedObjects(UpdateHeightContext context)
    {
        if (context.TargetObject is not IAcadVerticalCanalTrace verticalCanalTrace)
        {
            return;
        }

        // если хотя бы один конец неподвижен, то и дети неподвижны
        if (verticalCanalTrace.IsDownFixed || verticalCanalTrace.IsUpFixed)
        {
            return;
        }

        // чтобы были двигаться только вложенные объекты, каналы не обрабатываем
        IEnumerable<VerticalStructDevice> childSuperNets = verticalCanalTrace.GetChildrenRecursively<VerticalStructDevice>();
        // Children are found recursively, so devices nested at any depth under the canal are
        // shifted by the same offset.
        foreach (VerticalStructDevice child in childSuperNets)
        {
            if (child is VerticalStructConsumer consumer && consumer.Consumer.Equals(verticalCanalTrace))
            {
                // не обрабатываем потребителя, так как он двигается вместе с каналом
                continue;
            }
            // A selected child is moved by the main loop itself.
            if (context.SelectionSet.ContainsKey(child.AcId))
            {
                // Skipping here prevents a selected child from being shifted twice in one run.
                continue;
            }
            context.TargetObject = child;
            if (TryGetHeightUpdater(context, out IObjectHeightUpdater updater))
            {
                updater.UpdateHeight(context);
            }
        }
    }

    private bool TryGetHeightUpdater(IUpdateHeightContext context, out IObjectHeightUpdater objectHeightUpdater)
    {
        objectHeightUpdater = _heightUpdaters.FirstOrDefault(updater => updater.CanUpdateHeight(context));
        return objectHeightUpdater is not null;
    }
}
