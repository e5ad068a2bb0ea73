/*
 * Declares a parameterless SendEBim command that takes no arguments and returns nothing.
 */
namespace Prisarix.CAE.Project.EBim
{
	public interface ISendEBimToPipeCommand
	{
		void SendEBim();
	}
}
