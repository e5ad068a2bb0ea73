namespace Cad.Impl.DataContainers;

/// <summary>
/// Сервис для проверки корректности данных для Cad.
/// </summary>
public interface IDataFieldsVersionValidator
{
    /// <summary>
    /// Проверить зарегистрированные данные.
    /// </summary>
    /// <param name="fileName"></param>
    void ValidateRegisterDataReport(string fileName);

    /// <summary>
    /// Проверить зарегистрированные данные.
    /// </summary>
    /// <returns>Проверка.</returns>
    string ValidateRegisteredData();
}
