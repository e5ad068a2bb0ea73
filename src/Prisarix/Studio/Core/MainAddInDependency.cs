/*
 * Declares an empty sealed class with no members or behaviour.
 */
namespace Prisarix.Studio.Core
{
    public sealed class MainAddInDependency
    {
    }
}
