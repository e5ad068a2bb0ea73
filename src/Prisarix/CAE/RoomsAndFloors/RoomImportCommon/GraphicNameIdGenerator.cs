/*
 * Hands out graphic name ids and reuses one id for every parts-index list holding the same
 * sequence. A new sequence is numbered one above the count already cached: [1,2] gives Part1, [3]
 * gives Part2, and [1,2] again gives Part1. The level id enters a name only when its sequence is
 * first seen.
 */
using System.Collections.Generic;

namespace Prisarix.CAE.RoomsAndFloors.RoomImportCommon
{
    public sealed class GraphicNameIdGenerator
    {
        private readonly Dictionary<GraphicParts, string> _namesCache = new Dictionary<GraphicParts, string>();

        public string GetGraphicNameId(string levelId, IReadOnlyList<int> partsIndices)
        {
            var graphicParts = new GraphicParts(partsIndices);
            if (_namesCache.TryGetValue(graphicParts, out var result))
            {
                return result;
            }
            
            result = $"ObjectGraphic_Level_{levelId}_Part{_namesCache.Count + 1}";
            _namesCache.Add(graphicParts, result);
            return result;
        }
    }
}
