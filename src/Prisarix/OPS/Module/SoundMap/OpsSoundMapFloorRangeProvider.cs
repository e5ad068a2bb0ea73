/*
 * Reports the lowest MinSound and the highest MaxSound over the sound map dot fields found inside
 * a floor contour, leaving out fields whose range is empty.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.OPS.Interfaces.SoundMap;
using Prisarix.Utils;

namespace Prisarix.OPS.Module.SoundMap;

[Component]
public sealed class OpsSoundMapFloorRangeProvider : IOpsSoundMapFloorRangeProvider
{
    public bool GetRange(IBuildingModelFloorContour floor, out double minValue, out double maxValue)
    {
        Guard.ThrowIf.Argument.IsNull(floor, nameof(floor));

        minValue = 0.0;
        maxValue = 0.0;

        IReadOnlyList<ISoundMapDotField> soundDotFields = GetSoundDotFields(floor);

        double? resultMin = null;
        double? resultMax = null;

        foreach (ISoundMapDotField soundDotField in soundDotFields)
        {
            // Fields with MaxSound not above MinSound are skipped, so fields (40, 70), (55, 55)
            // and (50, 90) give min 40 and max 90.
            if (soundDotField.MaxSound <= soundDotField.MinSound)
            {
                continue;
            }

            if (resultMin is null || resultMin.Value > soundDotField.MinSound)
            {
                resultMin = soundDotField.MinSound;
            }

            if (resultMax is null || resultMax.Value < soundDotField.MaxSound)
            {
                resultMax = soundDotField.MaxSound;
            }
        }

        if (resultMin is not null)
        {
            minValue = resultMin.Value;
            // resultMax is set in the same pass as resultMin, so it is non-null here.
            maxValue = resultMax!.Value;
        }

        // False only when no field was counted, leaving both outputs at 0; any counted field makes
        // the max exceed the min.
        return maxValue > minValue;
    }


    private static IReadOnlyList<ISoundMapDotField> GetSoundDotFields(IAreaContour floor)
    {
        return floor.Net.ModelAreaData
            .GetObjectsInsideArea(floor, typeof(ISoundMapDotField), true)
            .OfType<ISoundMapDotField>()
            .ToList();
    }
}
