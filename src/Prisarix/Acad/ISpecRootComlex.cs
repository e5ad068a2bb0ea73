/*
 * Tells whether sub-nodes of a root complex are used in the spec.
 */
namespace Prisarix.Acad
{
    public interface ISpecRootComlex
    {
        bool IsUseSubNodesInSpec { get; }
    }
}
