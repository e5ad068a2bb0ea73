using System;

namespace Prisarix.ASU.ProjectEditor.Shell.Checks;

/// <summary>
/// Поиск ошибок, у которого есть переключатель.
/// </summary>
public interface IFaultSearch
{
    /// <summary>
    /// Признак, что поиск включен.
    /// </summary>
    bool IsOn { get; }

    /// <summary>
    /// Переключатель изменился.
    /// </summary>
    event EventHandler Switched;
}
