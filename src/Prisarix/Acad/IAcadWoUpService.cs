namespace Prisarix.Acad;

/// <summary>
/// Импорт данных для создания объекта Cad.
/// </summary>
public interface IAcadWoUpService
{
    /// <summary>
    /// Выбрать имя View.
    /// </summary>
    /// <returns>View из добавленных в проект имен.</returns>
    string SelectUgoView();
}
