/*
 * Keeps one spatial field primitive per room id. When an earlier primitive was recorded for the
 * room, each call removes it from the given manager, then adds a new primitive for the face and
 * records its index. The map belongs to this instance, so only calls on the same instance see a
 * room's earlier primitive.
 */
using System.Collections.Generic;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Geometry;

namespace Prisarix.RBim.RPlatform.Analysis {
    public sealed class SpatialFieldPrimitiveManager : ISpatialFieldPrimitiveManager {
        /// <summary>
        /// Maps room id to primitive index. RevitElementId compares by its integer Id, so distinct
        /// objects with the same Id share one entry.
        /// </summary>
        private readonly Dictionary<RevitElementId, int> _primitives;

        public SpatialFieldPrimitiveManager() {
            _primitives = new Dictionary<RevitElementId, int>();
        }

        public int AddPrimitiveIfNotExist(IFace face, ISpatialFieldManager manager, RevitElementId roomId) {
            Guard.ThrowIf.Argument.IsNull(face, nameof(face));
            Guard.ThrowIf.Argument.IsNull(manager, nameof(manager));
            Guard.ThrowIf.Argument.IsNull(roomId, nameof(roomId));

            // Example: room 42 first gets index 0; a second call removes primitive 0, adds a new
            // one such as 1 and stores 42 → 1.
            if (_primitives.ContainsKey(roomId)) {
                // Any exception from removal is swallowed, so the old entry is still dropped and a
                // new primitive is still added.
                try {
                    manager.RemoveSpatialFieldPrimitive(_primitives[roomId]);
                } catch { }
                _primitives.Remove(roomId);
            }

            int primitive = manager.AddSpatialFieldPrimitive(face);
            _primitives.Add(roomId, primitive);
            return primitive;
        }
    }
}
