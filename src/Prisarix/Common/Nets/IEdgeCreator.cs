namespace Prisarix.Common.Nets
{
    /// <summary>
    /// Creates the edges a net is built from.
    /// </summary>
    public interface IEdgeCreator
    {
        /// <summary>
        /// A new, empty edge.
        /// </summary>
        IEdge Create();
    }
}
