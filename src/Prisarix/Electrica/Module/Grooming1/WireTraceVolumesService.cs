/*
 * Adds the grooming volumes of a structure item to a wire trace segment: each volume of each space
 * becomes a new ScsCanalVolume appended to the segment's CanalVolumes list.
 */
using System.Linq;
using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model;
using Prisarix.Platform;
using Prisarix.SCS;
using Prisarix.Utils;
using Prisarix.Common.Guard;

namespace Prisarix.Electrica.Module.Grooming1
{
    [Component]
    public sealed class WireTraceVolumesService : IWireTraceVolumesService
    {
        public void AddCanalVolumesTraceSegment(GroomingItem structItem, IScsWireTraceSegment scsWireTraceSegment)
        {
            ThrowIf.Argument.IsNull(scsWireTraceSegment, nameof(scsWireTraceSegment));
            ThrowIf.Argument.IsNull(structItem, nameof(structItem));
            // Volumes are appended without clearing the list, so existing canal volumes on the
            // segment are kept.
            foreach (var groomingVolumeItem in structItem.GetSpaces().SelectMany(s => s.Volumes))
            {
                var scsCanalVolume = new ScsCanalVolume();
                groomingVolumeItem.SaveDataTo(scsCanalVolume);
                scsWireTraceSegment.CanalVolumes.Add(scsCanalVolume);
            }
        }

    }
}
