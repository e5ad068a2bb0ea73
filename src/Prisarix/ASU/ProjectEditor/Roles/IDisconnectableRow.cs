using Prisarix.ASU.ProjectEditor.Shell;

namespace Prisarix.ASU.ProjectEditor.Roles;

/// <summary>
/// Строка дерева, у которой можно разорвать связь с другими строками.
/// </summary>
public interface IDisconnectableRow : IProjectRow
{
    /// <summary>
    /// Признак того, что у строки есть связь, которую можно разорвать.
    /// </summary>
    bool CanDisconnect { get; }

    /// <summary>
    /// Разрывает связь.
    /// Возвращает true, если связь действительно разорвана.
    /// </summary>
    bool Disconnect();
}
