/*
 * Places the cables of grooming groups into the volumes of a grooming item. Each cable becomes one
 * item per unit of its count. Attached items go to the volume named by their label, and those that
 * fail join the not-attached list. Not-attached items then go to any existing volume that accepts
 * them, else to a newly created space, else to the none space.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;

namespace Prisarix.SCS;

public sealed class ElGroomingItem : IGroomingItemFiller
{
    public void AddCablesToVolumes(GroomingItem groomingItem,
        ICollection<GroomingCableGroup> cableGroups,
        ScsCableVolumeAttachment cableVolumeAttachment)
    {
        Guard.ThrowIf.Argument.IsNull(cableVolumeAttachment, nameof(cableVolumeAttachment));
        Guard.ThrowIf.Argument.IsNull(cableGroups, nameof(cableGroups));
        Guard.ThrowIf.Argument.IsNull(groomingItem, nameof(groomingItem));

        var attachedItems = new List<GroomingCableItem>();
        var notAttachedItems = new List<GroomingCableItem>();

        var groomingMethod = GetGroomingMethod(groomingItem, cableGroups);

        foreach (var cableGroup in cableGroups)
        {
            var groupPueType = GroomingGroups.GetPueCableGroup(cableGroup.GroupName);

            foreach (var cable in cableGroup.Cables)
            {
                groomingItem.CordN += cable.CableCount; //заполняем количество волокон

                for (var i = 0; i < cable.CableCount; i++)
                {
                    // A cable with count 3 yields items 0, 1 and 2, each tagged with the group's
                    // PUE type.
                    var cableInfo = new GroomingCableItem(cable, i, groomingItem, cableVolumeAttachment)
                    {
                        PueGroup = groupPueType
                    };
                    if (cableInfo.IsAttached)
                        attachedItems.Add(cableInfo);
                    else
                        notAttachedItems.Add(cableInfo);
                }
            }
        }

        foreach (var cableInfo in attachedItems)
        {
            var volume = groomingItem.GetVolumeItem(cableInfo.VolumeLabel);

            // A missing volume or a refused cable sends the item to the fallback placement.
            if (volume == null || !volume.AddCable(cableInfo, groomingMethod))
            {
                notAttachedItems.Add(cableInfo);
            }
        }

        AddNotAttachedItems(groomingItem, notAttachedItems, groomingMethod);
    }

    /// <summary>
    /// One group or none gives the enum's zero value, while two or more groups use the item's own
    /// method.
    /// </summary>
    private static GroomingMethodEnum GetGroomingMethod(GroomingItem groomingItem, ICollection<GroomingCableGroup> cableGroups)
    {
        // корректировка метода укладки
        // при создании нескольких групп кабелей с несколькими методами укладки
        var groomingMethod = (GroomingMethodEnum)(cableGroups.Count > 1 ? (int)groomingItem.GroomingMethod : 0);

        // Desk or monolith canals with an automatic canal count and a by-number limit of one cable
        // get NOT_SET instead.
        if (groomingItem.CanalType is ScsCanalTypeEnum.Desk or ScsCanalTypeEnum.Monolit)
        {
            if (groomingItem.AutoCanalCount &&
                groomingItem.RestrictCablesType == ScsRestrictionCablesInCanalEnum.BY_NUMBER &&
                groomingItem.RestrictCablesCount == 1)
            {
                groomingMethod = GroomingMethodEnum.NOT_SET;
            }
        }

        return groomingMethod;
    }

    private void AddNotAttachedItems(GroomingItem groomingItem, List<GroomingCableItem> notAttachedItems, GroomingMethodEnum groomingMethod)
    {
        foreach (var cableInfo in notAttachedItems)
        {
            // Any stops at the first volume that accepts the cable, so each item is added to at
            // most one existing volume.
            var spaces2 = groomingItem.GetSpaces().SelectMany(s => s.Volumes).Any(s => s.AddCable(cableInfo, groomingMethod));
            if (spaces2) continue;
            var newSpace = groomingItem.CreateNewSpace();

            // When no new space can be made, or its free volume refuses the cable, the none space
            // takes it.
            if (newSpace == null || !newSpace.GetFreeVolume().AddCable(cableInfo, groomingMethod))
                groomingItem.GetOrCreateNoneSpace().GetFreeVolume().AddCable(cableInfo, groomingMethod);
        }
    }
}
