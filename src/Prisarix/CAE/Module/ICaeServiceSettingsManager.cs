using Prisarix.Platform.Project;

namespace Prisarix.CAE.Module;

public interface ICaeServiceSettingsManager : IProjectInfo
{
	/// <summary>
	/// With onlyGlobalSettings set, the service keeps no settings per project; by default it keeps them.
	/// </summary>
	void AddService(IAppProjectService srv, string globalPath, string fileName, bool onlyGlobalSettings = false);

	/// <summary>
	/// Loads the application-wide settings before any project is opened.
	/// </summary>
	void LoadAppSettings();

	/// <summary>
	/// Creates the project settings at the given path.
	/// </summary>
	void CreateProject(string projectSettingsPath);

	void OpenProject(string projectSettingsPath);

	void CloseProject();

	/// <summary>
	/// Saves both the global and the project settings.
	/// </summary>
	void SaveSettings();
}
