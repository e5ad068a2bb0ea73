using System.Collections.Generic;

namespace Prisarix.Common.Nets
{
    /// <summary>
    /// Узел сети: смежные узлы и рёбра, построенные обходом.
    /// </summary>
    public interface INode
    {
        /// <summary>
        /// Смежные узлы; связь хранится с обеих сторон.
        /// </summary>
        NodeListWithOwner Nodes { get; }

        /// <summary>
        /// Рёбра, исходящие из узла при последнем обходе.
        /// </summary>
        List<IEdge> Edges { get; }

        /// <summary>
        /// Ребро, по которому обход пришёл в этот узел.
        /// </summary>
        IEdge PrevStep { get; set; }
    }
}
