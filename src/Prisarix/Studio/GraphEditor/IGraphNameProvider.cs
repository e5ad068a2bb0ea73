/*
 * Maps an edited object, typed only as object, to a graph-name string.
 */
namespace Prisarix.Studio.GraphEditor
{
    public interface IGraphNameProvider
    {
        string GetGraphName(object editedObject);
    }
}
