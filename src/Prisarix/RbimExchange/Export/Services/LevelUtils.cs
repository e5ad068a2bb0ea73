/*
 * Finds the levels a bounding box spans vertically. Each level is treated as the band from its own
 * elevation up to the next level's elevation, and the last level is open upward. The list must be
 * sorted by ascending elevation. A single level is returned as it is, and an empty list makes
 * Last() throw.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Extensions;
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.Types.Mechanical;

namespace Prisarix.RbimExchange.Export.Services
{
    internal static class LevelUtils
    {
        internal static IEnumerable<IRevitLevel> GetIntersectedLevels(BoundingBox3D boundingBox, IReadOnlyList<IRevitLevel> orderedLevels)
        {
            var result = new HashSet<IRevitLevel>();

            if (orderedLevels.Count == 1)
            {
                return orderedLevels;
            }

            bool isLowerPointExist = false;
            bool isUpperPointExist = false;

            for (int i = 1; i < orderedLevels.Count; i++)
            {
                if (isUpperPointExist && isLowerPointExist)
                {
                    break;
                }

                // Example with levels at 0, 3000 and 6000 and a box from 1000 to 4000. At i=1 the
                // min is below 3000, so L0 is added. At i=2 the max is at or below 6000, so L1 is
                // added and the loop ends with {L0, L1}. A box from 7000 to 8000 adds nothing here
                // and gets the last level below.
                if (boundingBox.Min.Z.GetValueInMm().Value.CompareWithEpsilon(orderedLevels[i].Elevation.GetValueInMm().Value) == -1)
                {
                    result.Add(orderedLevels[i - 1]);
                    isLowerPointExist = true;
                }

                if (boundingBox.Max.Z.GetValueInMm().Value.CompareWithEpsilon(orderedLevels[i].Elevation.GetValueInMm().Value) < 1)
                {
                    result.Add(orderedLevels[i - 1]);
                    isUpperPointExist = true;
                }
            }

            if (result.IsEmpty() || !isUpperPointExist)
            {
                result.Add(orderedLevels.Last());
            }

            return result;
        }
    }
}
