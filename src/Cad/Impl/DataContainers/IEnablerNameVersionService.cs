namespace Cad.Impl.DataContainers;

/// <summary>
/// Сервис управления данными для Cad.
/// </summary>
public interface IEnablerNameVersionService
{
    /// <summary>
    /// Загрузка включённых элементов.
    /// </summary>
    /// <param name="enablerPath">Путь.</param>
    void LoadEnablers(string enablerPath);

    /// <summary>
    /// Это включающий элемент.
    /// </summary>
    /// <param name="dataName">Имя данных.</param>
    /// <param name="versionId">Версия данных.</param>
    bool IsEnabler(string dataName, int versionId);

    /// <summary>
    /// Получить данные.
    /// </summary>
    /// <param name="dataName">Имя данных.</param>
    /// <param name="versionId">Версия данных.</param>
    /// <returns></returns>
    DsFields GetDsFields(string dataName, int versionId);
}
