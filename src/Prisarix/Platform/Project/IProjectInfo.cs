/*
 * Reports whether a project is currently open.
 */
namespace Prisarix.Platform.Project;

public interface IProjectInfo
{
	bool IsProjectOpened { get; }

}
