namespace Prisarix.ASU.AiBridge.Access;

/// <summary>
/// Заголовки инструментов моста для окна подтверждения.
/// </summary>
public interface IToolTitles
{
    /// <summary>
    /// Выдаёт заголовок инструмента по его имени.
    /// </summary>
    /// <param name="tool">Код инструмента.</param>
    string Of(string tool);
}
