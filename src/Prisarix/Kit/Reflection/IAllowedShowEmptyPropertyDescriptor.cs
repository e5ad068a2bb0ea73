/*
 * Declares a settable ShowEmpty flag for a property descriptor.
 */
namespace Prisarix.Kit.Reflection
{
    public interface IAllowedShowEmptyPropertyDescriptor
    {
        bool ShowEmpty { get; set; }
    }
}
