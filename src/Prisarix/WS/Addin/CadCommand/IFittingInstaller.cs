/*
 * Declares a parameterless command that installs a fitting.
 */
namespace Prisarix.WS.Addin.CadCommand
{
    public interface IFittingInstaller
    {
        void InstallFitting();
    }
}
