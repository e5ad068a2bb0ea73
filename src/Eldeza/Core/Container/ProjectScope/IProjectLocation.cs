namespace Eldeza.Core.Container.ProjectScope;

/// <summary>
/// Where a project's repository lives.
/// </summary>
public interface IProjectLocation
{
}
