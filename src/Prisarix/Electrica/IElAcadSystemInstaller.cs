/*
 * Contract with a single parameterless, void method, InstallAcadSystem.
 */
namespace Prisarix.Electrica
{
	public interface IElAcadSystemInstaller
	{
		void InstallAcadSystem();
	}
}
