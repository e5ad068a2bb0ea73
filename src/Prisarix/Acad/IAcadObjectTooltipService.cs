namespace Prisarix.Acad;

/// <summary>
/// Сервис получения всплывающих подсказок для объектов.
/// </summary>
public interface IAcadObjectTooltipService
{
    /// <summary>
    /// Получить подсказку для объекта.
    /// </summary>
    /// <param name="id">Id объекта.</param>
    /// <param name="selectionMarkIndex">Индекс метки выбора.</param>
    /// <returns>Текст подсказки.</returns>
    string GetTooltip(GlobalId id, int selectionMarkIndex);
}
