using System;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Исполнитель команд меню.
/// </summary>
public interface IMenuCommandRunner
{
    /// <summary>
    /// Выполняет команду.
    /// </summary>
    void Run(Action command);
}
