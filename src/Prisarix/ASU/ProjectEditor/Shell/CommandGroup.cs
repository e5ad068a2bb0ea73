namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Группы кнопок по действию.
/// </summary>
public enum CommandGroup
{
    /// <summary>
    /// Values are implicit from 0 in listed order; inserting shifts later values.
    /// </summary>
    Add,
    Connect,
    Move,
    View,
    Location,
    Delete,
}
