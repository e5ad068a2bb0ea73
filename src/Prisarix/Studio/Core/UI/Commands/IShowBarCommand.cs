using Prisarix.Studio.UI;

namespace Prisarix.Studio.Core.UI.Commands;

/// <summary>
/// Команда, которая показывает или скрывает панель, названную текстом своего элемента меню.
/// </summary>
public interface IShowBarCommand : ICommand
{
    /// <summary>
    /// Элемент меню, вызвавший команду; задаётся до выполнения.
    /// </summary>
    ICommandControl? Control { set; }
}
