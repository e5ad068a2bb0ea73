/*
 * Contract for converting one IShell; nothing is returned to the caller.
 */
namespace Prisarix.Electrica
{
    public interface IShellConverter
    {
        void Convert(IShell shell);
    }
}
