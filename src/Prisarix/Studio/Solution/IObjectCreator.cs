/*
 * A factory contract whose Create returns a new instance typed only as object.
 */
namespace Prisarix.Studio.Solution
{
	public interface IObjectCreator
	{
        object Create();
    }
}
