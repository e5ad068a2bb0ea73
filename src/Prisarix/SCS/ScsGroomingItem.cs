/*
 * Places cables into the volumes of a grooming item. Each cable entry with a positive count adds
 * its count to CordN. The entry then fills the item's existing volumes in order, creating new
 * spaces when those run out, until every cable is placed.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model;

namespace Prisarix.SCS
{
    /// <summary>
    /// Класс предназначен для инициализации ГК управлением кабелями СК
    /// </summary>
    public sealed class ScsGroomingItem: IGroomingItemFiller
    {
        #region IGroomingItemFiller Members

        /// <inheritdoc />
        public void AddCablesToVolumes(GroomingItem groomingItem,
            ICollection<GroomingCableGroup> cableGroups,
            ScsCableVolumeAttachment cableVolumeAttachment)
        {
            Guard.ThrowIf.Argument.IsNull(cableVolumeAttachment, "cableVolumeAttachment");
            Guard.ThrowIf.Argument.IsNull(cableGroups, "cableGroups");
            Guard.ThrowIf.Argument.IsNull(groomingItem, "groomingItem");
            
            foreach (var cableGroup in cableGroups)
            {
                // Entries with zero or negative counts are skipped, so they neither change CordN
                // nor create spaces.
                foreach (var cables in cableGroup.Cables.Where(c => c.CableCount > 0))
                {
                    groomingItem.CordN += cables.CableCount;
                    var freeCables = cables.CableCount;
                    // The queue is rebuilt for each cable entry from the current spaces, so every
                    // entry starts again from the first volume and also sees spaces created for
                    // earlier entries.
                    var spaceStack = new Queue<GroomingVolumeItem>(groomingItem.GetSpaces().SelectMany(s => s.Volumes));
                    while (freeCables > 0)
                    {
                        if (spaceStack.IsEmpty())
                        {
                            // When CreateNewSpace returns null, the cables go to the none-space,
                            // so the loop never runs out of volumes.
                            var space = groomingItem.CreateNewSpace() ?? groomingItem.GetOrCreateNoneSpace();
                            spaceStack.Enqueue(space.GetFreeVolume());
                        }

                        // AddCable returns the number it could not place, and a dequeued volume is
                        // not revisited for this entry. Example: 10 cables, first volume takes 6 →
                        // 4 left, and those go to the next volume.
                        freeCables = spaceStack.Dequeue().AddCable(cables, freeCables);
                    }
                }
            }
        }

        #endregion
    }
}
