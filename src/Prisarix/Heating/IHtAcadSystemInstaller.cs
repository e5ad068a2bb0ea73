/*
 * Declares one parameterless method, InstallAcadSystem, for implementers to supply.
 */
namespace Prisarix.Heating
{
    public interface IHtAcadSystemInstaller
    {
        void InstallAcadSystem();
    }
}
