/*
 * Places grouped cables into the volumes of a grooming item. Group information on all volumes is
 * cleared first. Cables that are not return cables are placed in one pass and return cables in a
 * second. Each cable walks the item's volumes in order, skipping those whose space refuses its PUE
 * group, that hold an opposite cable for a return cable, or that are claimed by another group.
 * When the volumes run out, a new space, or else the none space, supplies a volume.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model;

namespace Prisarix.SCS;

public sealed class OpsGroomingItem : IGroomingItemFiller
{
    public void AddCablesToVolumes(GroomingItem groomingItem, ICollection<GroomingCableGroup> cableGroups, ScsCableVolumeAttachment cableVolumeAttachment)
    {
        Guard.ThrowIf.Argument.IsNull(cableVolumeAttachment, nameof(cableVolumeAttachment));
        Guard.ThrowIf.Argument.IsNull(cableGroups, nameof(cableGroups));
        Guard.ThrowIf.Argument.IsNull(groomingItem, nameof(groomingItem));

        // Clearing lets each volume be claimed again, through DoSupportSinglePueGroup, by the
        // first group placed in it.
        ClearGroomingPueGroupsInfo(groomingItem);
        AddCablesToVolumes(groomingItem, cableGroups, false);
        AddCablesToVolumes(groomingItem, cableGroups, true);
    }

    private void ClearGroomingPueGroupsInfo(GroomingItem groomingItem)
    {
        var volumes = groomingItem.GetSpaces().SelectMany(s => s.Volumes);
        foreach (var volume in volumes)
        {
            Guard.ThrowIf.Variable.IsNull(volume, nameof(volume));
            volume.PueCableGroups.Clear();
        }
    }

    private static void AddCablesToVolumes(GroomingItem groomingItem, ICollection<GroomingCableGroup> cableGroups, bool isReturnCable)
    {
        foreach (var groupItem in cableGroups)
        {
            // The group name maps to one PUE group shared by every cable of the group.
            var pueGr = GroomingGroups.GetPueCableGroup(groupItem.GroupName);
            foreach (var cable in groupItem.Cables.Where(c => c.CableCount > 0))
            {
                Guard.ThrowIf.Variable.IsNull(cable, nameof(cable));

                if (isReturnCable == cable.IsReturnCable)
                {
                    groomingItem.CordN += cable.CableCount;

                    var cableCount = cable.CableCount;
                    // A fresh queue of all existing volumes is built for each cable, so each cable
                    // starts again from the first volume.
                    var availableVolumes = new Queue<GroomingVolumeItem>(groomingItem.GetSpaces().SelectMany(s => s.Volumes));
                    while (cableCount > 0)
                    {
                        if (availableVolumes.IsEmpty())
                        {
                            // When CreateNewSpace returns null, GetOrCreateNoneSpace is used
                            // instead.
                            var space = groomingItem.CreateNewSpace() ?? groomingItem.GetOrCreateNoneSpace();
                            availableVolumes.Enqueue(space.GetFreeVolume());
                        }

                        var volume = availableVolumes.Dequeue();

                        Guard.ThrowIf.Variable.IsNull(volume, "space");

                        if (!volume.SpaceItem.AllowPueGroup(pueGr))
                        {
                            continue;
                        }

                        if (isReturnCable && volume.SpaceItem.ContainsOppositeCable(cable))
                        {
                            continue;
                        }

                        if (!volume.DoSupportSinglePueGroup(pueGr))
                        {
                            continue;
                        }

                        // AddCable returns the count still unplaced. The volume is added to
                        // VolumeItems even when it placed none.
                        cableCount = volume.AddCable(cable, cableCount);

                        cable.VolumeItems.Add(volume);
                    }
                }
            }
        }
    }
}
