/*
 * Declares a read-only description string supplied by the implementer.
 */
namespace Prisarix.Kit.Reflection
{
    public interface IDescriptionPropertyBuilder
    {
        string Description { get; }
    }
}
