namespace Prisarix.CAE.Db;

/// <summary>
/// Клиенты интерфейса определяют метод для получения текстового значения для использования в качестве текста контроллера подсказки для визуального элемента.
/// </summary>
public interface ITooltipProvider
{
    /// <summary>
    /// Возвращает контент для контроллера подсказки
    /// </summary>
    /// <returns>Контент для контроллера подсказки</returns>
    string GetTooltip();
}
