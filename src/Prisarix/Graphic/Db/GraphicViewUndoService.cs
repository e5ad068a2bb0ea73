/*
 * Undo history of graphic views kept on a stack. Append pushes a state only when it differs in
 * shape from the top one, meaning a different entity count or a different vertex count in any
 * entity. The Simplified part of GraphicViewerViewModel pushes before each simplification and pops
 * on undo.
 */
using System.Collections.Generic;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.Utils;

namespace Prisarix.Graphic.Db
{
    [Component(AutoActivate = true, Singletone = false)]
    public class GraphicViewUndoService : IUndoService<IGraphicView>
    {
        private readonly Stack<IGraphicView> _stack = new Stack<IGraphicView>();

        public void Append(IGraphicView newState)
        {
            // On an empty stack TryPeek leaves oldState null, so the first non-null state is
            // always pushed.
            _stack.TryPeek(out var oldState);

            if (IsNeedAddToHistory(oldState, newState))
            {
                _stack.Push(newState);
            }
        }

        public bool TryPop(out IGraphicView oldState) => _stack.TryPop(out oldState);

        public void Purge() => _stack.Clear();

        public bool IsEmpty() => _stack.Count == 0;        

        /// <summary>
        /// Compares shape only. Example: top has 2 entities with 8 and 4 vertices and the new state
        /// has 2 entities with 8 and 6, so it is pushed. Views with equal counts but moved vertices
        /// are treated as the same and not pushed.
        /// </summary>
        private bool IsNeedAddToHistory(IGraphicView oldGraphic, IGraphicView newGraphic)
        {
            if (oldGraphic == null && newGraphic == null)
            {
                return false;
            }

            if (oldGraphic == null || newGraphic == null)
            {
                return true;
            }

            if (oldGraphic.Entities.Count != newGraphic.Entities.Count)
            {
                return true;
            }

            var entitiesCount = oldGraphic.Entities.Count;
            for (var i = 0; i < entitiesCount; i++)
            {
                var oldMesh = oldGraphic.Entities[i].Mesh;
                var newMesh = newGraphic.Entities[i].Mesh;

                if (oldMesh.Verticies.Count != newMesh.Verticies.Count)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
