/*
 * Finds the node linked to a note: the graph iterator lists the note's nodes, and the first
 * connector, or else the first element, at those nodes is opened.
 */
using System.Linq;

using Prisarix.Acad;
using Prisarix.Extensions;
using Prisarix.Utils;

namespace Prisarix.CAE.NoteSettings
{
    /// <summary>
    ///   Реализация резольвера линк-объекта выноски.
    /// </summary>
    [Component]
    public sealed class NoteLinkResolver : INoteLinkResolver
    {
        /// <inheritdoc />
        public IAcadNode FindLinkedObject(IAcadNet net, IAcadObject note)
        {
            Guard.ThrowIf.Argument.IsNull(net);
            Guard.ThrowIf.Argument.IsNull(note);

            net.WoHlGraphIterator.GetNodes(out GlobalId[] nodeIds, note.AcId);
            // A null or empty list means the note has no link, so null is returned.
            if (nodeIds is null || nodeIds.IsEmpty())
            {
                return null;
            }

            foreach (var gId in nodeIds)
            {
                net.WoHlGraphIterator.GetNodeObjects(out var connIds, out var elemIds, gId);

                Guard.ThrowIf.Variable.IsNull(connIds);
                Guard.ThrowIf.Variable.IsNull(elemIds);

                // Connectors take priority over elements, and the first node holding either one
                // decides the result.
                if (!connIds.IsEmpty())
                {
                    // With `as`, a non-node object gives null instead of moving on to the next
                    // candidate.
                    return net.OpenObject(connIds.First()) as IAcadNode;
                }

                if (!elemIds.IsEmpty())
                {
                    return net.OpenObject(elemIds.First()) as IAcadNode;
                }
            }

            return null;
        }
    }
}
