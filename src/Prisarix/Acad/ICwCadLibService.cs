namespace Prisarix.Acad;

/// <summary>
/// Интерфейс работы с CAD-библиотекой. Необходимо, что бы объект реализовывал этот интерфейс.
/// </summary>
public interface ICwCadLibService
{
    /// <summary>
    /// Создать БД.
    /// </summary>
    /// <returns>Созданная БД.</returns>
    ICwCadLibDatabase GetDatabase();

    /// <summary>
    /// Создать БД по платформе.
    /// </summary>
    /// <param name="platform">Платформа.</param>
    /// <param name="driver">Драйвер.</param>
    /// <param name="portId">Порт.</param>
    /// <returns>БД.</returns>
    ICwCadLibDatabase GetDatabase(int platform, string driver, int portId);

    /// <summary>
    /// Отчистить БД.
    /// </summary>
    /// <param name="pDb">БД.</param>
    void FreeDatabase(ICwCadLibDatabase pDb);
}
