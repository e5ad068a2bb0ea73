/*
 * Produces a fresh, empty Edge on every Create call.
 */
namespace Prisarix.Common.Nets
{
    public sealed class EdgeCreator : IEdgeCreator
    {
        public IEdge Create()
        {
            return new Edge();
        }
    }
}
