/*
 * Converter run without arguments that returns nothing to its caller.
 */
namespace Prisarix.ObjectLib.ESN
{
    public interface IShellBanR3Converter
    {
        void Convert();
    }
}
