using Prisarix.ModuleBase;

namespace Prisarix.OPS;

/// <summary>
/// Интерфейс установки системы ОПС в Autocad решение.
/// </summary>
public interface IOpsAcadSystemInstaller : ICwComponent
{
    /// <summary>
    /// Установка.
    /// </summary>
    void InstallAcadSystem();
}
