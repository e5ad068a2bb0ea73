/*
 * Supplies a path string through its one method, GetPath.
 */
namespace Prisarix.Acad;

public interface IHelpPathProvider
{
    string GetPath();
}
