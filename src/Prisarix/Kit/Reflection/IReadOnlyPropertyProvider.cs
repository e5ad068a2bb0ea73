/*
 * Declares a single ReadOnly flag exposed by the implementer.
 */
namespace Prisarix.Kit.Reflection
{
    public interface IReadOnlyPropertyProvider
    {
        bool ReadOnly { get; }
    }
}
