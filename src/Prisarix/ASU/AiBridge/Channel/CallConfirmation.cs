using System;
using Prisarix.ASU.Bridge.Contract;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.AiBridge.Channel;

/// <summary>
/// Где спросить пользователя о вызове, требующем запись в проект.
/// </summary>
public interface ICallConfirmation
{
    /// <summary>
    /// Спрашивает пользователя, выполнять ли вызов.
    /// </summary>
    /// <param name="request">Вызов.</param>
    /// <returns><c>true</c> — пользователь разрешил, пошли дальше; <c>false</c> — нет.</returns>
    bool Confirm(BridgeRequest request);
}

/// <summary>Готовые подтверждения и расчёт времени на ответ пользователя.</summary>
public static class CallConfirmation
{
    /// <summary>Запас, оставляемый до срока вызова ИИ.</summary>
    private static readonly TimeSpan Margin = TimeSpan.FromSeconds(5);

    /// <summary>
    /// Сколько времени есть на ответ пользователя до срока вызова за вычетом запаса;
    /// не осталось — <see langword="null"/>.
    /// </summary>
    public static TimeSpan? TimeToAnswer(DateTimeOffset deadline, DateTimeOffset now)
    {
        // The margin leaves time for the answer to reach the AI before its deadline. With a
        // deadline 30 s away, 25 s are left; with 5 s or less, none.
        TimeSpan left = deadline - Margin - now;
        // Zero counts as no time left, so a dialog is never shown with an empty wait.
        return left > TimeSpan.Zero ? left : null;
    }

    /// <summary>Подтверждение, разрешающее любой вызов без вопроса.</summary>
    public static ICallConfirmation Granted { get; } = new GrantedConfirmation();

    /// <summary>Разрешает всякий вызов.</summary>
    private sealed class GrantedConfirmation : ICallConfirmation
    {
        /// <inheritdoc/>
        public bool Confirm(BridgeRequest request) => true;
    }
}
