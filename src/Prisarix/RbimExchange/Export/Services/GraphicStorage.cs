/*
 * Gives each distinct Graphic a small integer id, reusing the id when an equal graphic is added
 * again, and can return the id-to-graphic map.
 */
using JetBrains.Annotations;
using Prisarix.RbimExchange.Export.Data;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.RbimExchange.Export.Services
{
    // The type, not the Prisarix.Graphic namespace that the enclosing namespace would find first.
    using Graphic = Prisarix.RbimExchange.Export.Data.Graphic;

    internal sealed class GraphicStorage
    {
        [NotNull] private readonly Dictionary<Graphic, int> _storage = new Dictionary<Graphic, int>();

        internal int Add([NotNull] Graphic graphic)
        {
            if (_storage.TryGetValue(graphic, out var id))
            {
                return id;
            }

            // Each new id is the count before insertion, so ids run 0, 1, 2 with no gaps; for
            // example, adding A, B, A returns 0, 1, 0.
            id = _storage.Count;
            _storage.Add(graphic, id);
            return id;
        }

        [NotNull]
        internal IReadOnlyDictionary<int, Graphic> GetGraphics()
        {
            // Ids are unique, so inverting the map cannot produce duplicate keys. The result is a
            // new dictionary that does not change with later Add calls.
            return _storage.ToDictionary(x => x.Value, x => x.Key);
        }
    }
}
