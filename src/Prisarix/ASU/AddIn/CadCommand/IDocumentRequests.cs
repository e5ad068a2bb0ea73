using System.Collections.Immutable;

namespace Prisarix.ASU.AddIn.CadCommand;

/// <summary>
/// Интерфейс запросов к документу
/// </summary>
public interface IDocumentRequests
{
    /// <summary>
    /// Запрос на отображение начал документа
    /// </summary>
    void AutomationScheme(ImmutableArray<int> nodeIds);

    /// <summary>
    /// Возвращает начала документа на отображение
    /// </summary>
    ImmutableArray<int>? TakeAutomationScheme();
}
