using Prisarix.ASU.Bridge.Contract;
using System;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.AiBridge.Channel;

/// <summary>
/// Локальная настройка доступа ИИ к проекту: какие инструменты разрешены.
/// </summary>
public interface IAiAccessStore
{
    /// <summary>
    /// Текущая настройка.
    /// </summary>
    AiAccess Current { get; }

    /// <summary>
    /// Записывает настройку.
    /// </summary>
    /// <param name="access">Записываемая настройка.</param>
    void Save(AiAccess access);

    /// <summary>
    /// Возникает, когда настройка записана.
    /// </summary>
    event EventHandler? Changed;
}
