using Cad.Impl.DataContainers;

namespace Prisarix.Acad;

/// <summary>
/// Сервис данных и версий полей.
/// </summary>
public interface IDataFieldVersionService
{
    /// <summary>
    /// Сохранение имени xml для версий.
    /// </summary>
    /// <param name="doiFileName">Имя файла.</param>
    void SaveVersionNamesXml(string doiFileName);

    /// <summary>
    /// Загрузка версий имён из файла xml.
    /// </summary>
    /// <param name="doiFileName">Имя файла.</param>
    void LoadVersionNamesXml(string doiFileName);

    /// <summary>
    /// Поля данных.
    /// </summary>
    /// <param name="dataName">Имя данных.</param>
    /// <param name="versionId">Id версии данных.</param>
    /// <returns>DsField.</returns>
    DsFields GetDsFields(string dataName, int versionId);
}
