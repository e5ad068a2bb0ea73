/*
 * Builds the absolute path of the default graphic database: the installation folder, then
 * NewDataBase, then DefaultGraphic with the active database file extension.
 */
using Prisarix.Data.DbSourceFile;
using Prisarix.Studio.Core;
using Path = System.IO.Path;

namespace Prisarix.Data.DataBaseMager;

public static class DefaultGraphicDbPathHelper
{
    public static string GetPath(IDirectories directories)
    {
        return Path.GetFullPath(OS.PathCombiner.Combine(
            directories.ProgramInstallation,
            "NewDataBase",
            "DefaultGraphic" + DbFileExtension.ActiveDbExtension));
    }
}
