using System.Reflection;

namespace Prisarix.Acad;

/// <summary>
/// Installs a plugin assembly into the CAD host.
/// </summary>
public interface IAcadAssemblyInstallerManager
{
    /// <summary>
    /// Установка сборки плагина в AutoCAD
    /// </summary>
    /// <param name="assembly">Сборка</param>
    void InstallAssembly(Assembly assembly);
}
