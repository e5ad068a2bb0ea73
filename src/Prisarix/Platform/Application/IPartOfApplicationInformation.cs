/*
 * Extends the basic product details with the application type and the names of the enabler, menu
 * and customization files, the menu group, the main toolbar and the user data directory.
 */
using Prisarix.Studio;


namespace Prisarix.Platform.Application;

public interface IPartOfApplicationInformation : IAppInfo
{
	/// <summary>
	/// Тип приложения
	/// </summary>
	ApplicationTypeEnum ApplicationType { get; }

	string EnablerFileName { get; }

	string MenuFileName { get; }

	string CuiFileName { get; }

	string CuixFileName { get; }

	string MenuGroupName { get; }

	string MenuMainToolbarName { get; }

	string UserDataDirectoryName { get; }

}
