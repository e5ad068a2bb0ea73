/*
 * Declares one hook that maps an original value to its formatted form.
 */
namespace Prisarix.Kit.Reflection
{
    public interface IPropertyMaskProvider
    {
        object Format(object originalValue);
    }
}
