namespace Prisarix.ASU.AddIn.Hosting;

/// <summary>
/// Загрузчик системного уровня Автокад
/// </summary>
public interface IAsuAcadSystemInstaller
{
    /// <summary>
    /// Установить команды системного уровня
    /// </summary>
    void InstallAcadSystem();
}
