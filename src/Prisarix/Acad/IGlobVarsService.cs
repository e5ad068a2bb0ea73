/*
 * Gives the install, resource, menu, text style and data paths, the version string and the product
 * language, on top of the user data path interface.
 */
using Prisarix.Platform.Application;
using Prisarix.Studio.Utils;

namespace Prisarix.Acad;

public interface IGlobVarsService: IApplicationUserDataPath
{
    string InstallPath { get; }
    string UgoRootPath { get; }
    string MenuPath { get; }
    string Version { get; }
    string VersionDoiXmlPath { get; }
    string EnablersDataPath { get; }
    string TextStylePath { get; }
    ProductLanguage Language { get; }
}
