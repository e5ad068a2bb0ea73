/*
 * Declares EnsureCurrent, a single parameterless call that returns no value.
 */
namespace Prisarix.CAE.Project.Ifc.Interfaces
{
	public interface IIfcVersionSynchronizer
	{
		void EnsureCurrent();
	}
}
