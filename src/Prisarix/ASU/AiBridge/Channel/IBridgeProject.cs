namespace Prisarix.ASU.AiBridge.Channel;

/// <summary>
/// Доступ к открытому проекту для операций моста.
/// </summary>
/// <typeparam name="TContext">Тип контекста проекта.</typeparam>
public interface IBridgeProject<TContext> where TContext : class
{
    /// <summary>
    /// Открывает сессию к проекту.
    /// </summary>
    BridgeSession<TContext> Open();
}
