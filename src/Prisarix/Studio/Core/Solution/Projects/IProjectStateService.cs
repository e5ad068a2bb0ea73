/*
 * Exposes one read-only flag telling whether a project is currently open.
 */
namespace Prisarix.Studio.Core.Solution.Projects
{
	public interface IProjectStateService
	{
		bool IsProjectOpened { get; }
	}
}
