using System;
using System.Globalization;
using System.IO;
using Prisarix.Platform.Application;
using Prisarix.Utils;
using JetBrains.Annotations;

namespace Prisarix.Acad.Module;

/// <summary>
/// The CAD-side global paths and the product language. The install path is the folder of the
/// loaded add-in assembly; the user data of the running application lives in its own folder
/// (IPartOfApplicationInformation.UserDataDirectoryName) under the user's application-data folder.
/// The values are worked out once, when the object is constructed.
/// </summary>
[Component]
[UsedImplicitly]
public sealed class GlobVarsService : IGlobVarsService
{
	public GlobVarsService(IPartOfApplicationInformation partOfApplicationInformation)
	{
		Guard.ThrowIf.Argument.IsNull(partOfApplicationInformation, nameof(partOfApplicationInformation));

		var assembly = typeof(GlobVarsService).Assembly;
		InstallPath = Path.GetDirectoryName(assembly.Location) ?? AppDomain.CurrentDomain.BaseDirectory;
		UserDataPath = OS.PathCombiner.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
			partOfApplicationInformation.UserDataDirectoryName);
		MenuPath = OS.PathCombiner.Combine(InstallPath, "Menu");
		UgoRootPath = OS.PathCombiner.Combine(UserDataPath, "Ugo");
		TextStylePath = OS.PathCombiner.Combine(UserDataPath, "TextStyle");
		// The version-info loaders take the folder of these files (old type names sit in
		// VersionInfo\OldUgoTypes.xml of the user data too).
		VersionDoiXmlPath = OS.PathCombiner.Combine(UserDataPath, "VersionInfo", "VersionDoi.xml");
		EnablersDataPath = OS.PathCombiner.Combine(UserDataPath, "VersionInfo", "Enablers", partOfApplicationInformation.EnablerFileName);
		Version = assembly.GetName().Version?.ToString() ?? string.Empty;
		Language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? ProductLanguage.Russian : ProductLanguage.English;
	}

	public string UserDataPath { get; }
	public string InstallPath { get; }
	public string UgoRootPath { get; }
	public string MenuPath { get; }
	public string Version { get; }
	public string VersionDoiXmlPath { get; }
	public string EnablersDataPath { get; }
	public string TextStylePath { get; }
	public ProductLanguage Language { get; }
}
