using Prisarix.Acad.Interop.NativeComponent;

namespace Prisarix.Acad
{
    /// <summary>
    /// The forms of the graph iterator's reads that callers give with a <c>ref</c> id, or without a connection point.
    /// </summary>
    public static class WoHLGraphIteratorExtensions
    {
        /// <summary>
        /// The main node of the object <paramref name="woId"/> into <paramref name="nodeId"/> (a null id when it has none).
        /// </summary>
        public static ErrCode GetMainObjectNode(this IWoHLGraphIterator iterator, ref GlobalId nodeId, GlobalId woId)
        {
            return iterator.GetMainObjectNode(out nodeId, woId);
        }

        /// <summary>
        /// The node at the first connection point (index 0) of the object <paramref name="woId"/> into <paramref name="nodeId"/>.
        /// </summary>
        public static ErrCode GetNode(this IWoHLGraphIterator iterator, ref GlobalId nodeId, GlobalId woId)
        {
            return iterator.GetNode(out nodeId, woId, 0);
        }
    }
}
