using System;

namespace Prisarix.Acad;

/// <summary>
/// Сервис для взаимодействия с Cad-системой из окна.
/// </summary>
public interface ICadInteractionFromDialogService
{
    /// <summary>
    /// Выполнить действие с доступом к подложке.
    /// </summary>
    /// <param name="action">Действие.</param>
    void RunWithCadAccess(Action action);

    /// <summary>
    /// Можно ли получить доступ к подложке.
    /// </summary>
    /// <returns>True, если есть доступ.</returns>
    bool CanAccessCadWindow();
}
