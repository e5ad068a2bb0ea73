using System;

namespace Prisarix.Acad;

/// <summary>
/// Сервис обработки событий cad-приложения.
/// </summary>
public interface IAcadAppEventService
{
    /// <summary>
    /// Возникает до начала завершения работы cad-приложения.
    /// </summary>
    event Action BeginQuit;

    /// <summary>
    /// Возникает до того, как появляется запрос на завершение приложения.
    /// </summary>
    event Func<bool> BeforeBeginQuit;

    /// <summary>
    /// Возникает перед закрытием последнего открытого документа.
    /// </summary>
    event Action LastDocToBeClosed;

    /// <summary>
    /// Возникает перед загрузкой первого документа.
    /// </summary>
    event Action FirstDocToBeOpened;

    /// <summary>
    /// Возникает перед закрытием текущего активного документа.
    /// </summary>
    event Action<IntPtr, IntPtr> DocToBeDestroyed;

    /// <summary>
    /// Вызывает событие <see cref="BeginQuit"/>.
    /// </summary>
    void OnBeginQuit();

    /// <summary>
    /// Выполняет события <see cref="BeforeBeginQuit"/>.
    /// </summary>
    bool OnBeforeBeginQuit();

    /// <summary>
    /// Вызывает событие <see cref="LastDocToBeClosed"/>.
    /// </summary>
    void OnLastDocToBeClosed();

    /// <summary>
    /// Вызывает событие <see cref="FirstDocToBeOpened"/>.
    /// </summary>
    void OnFirstDocToBeOpened();

    /// <summary>
    /// Вызывает событие <see cref="DocToBeDestroyed"/>.
    /// </summary>
    void OnDocToBeDestroyed(IntPtr document, IntPtr database);
}
