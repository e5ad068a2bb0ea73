namespace Prisarix.SCS.AddIn;

/// <summary>
/// Установка системы СКС в чертёжную платформу.
/// </summary>
public interface IScAcadSystemInstaller
{
    /// <summary>
    /// Устанавливает идентификаторы данных, настройки базы, маркировку, спецификацию, схемы
    /// отчётов и примечания.
    /// </summary>
    void InstallAcadSystem();
}
