using System;
using System.Collections.Immutable;

using Prisarix.Data;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Окна, которые редактор показывает пользователю.
/// </summary>
public interface IEditorDialogs
{
    /// <summary>
    /// Задает вопрос; true, если пользователь согласился.
    /// </summary>
    bool Confirm(string question);

    /// <summary>
    /// Показывает предупреждение.
    /// </summary>
    void ShowWarning(string message);

    /// <summary>
    /// Показывает запись в базе.
    /// </summary>
    void ShowInDatabase(IDbObject record);

    /// <summary>
    /// Выбор записи из таблиц; null, если выбор отменен.
    /// </summary>
    IDbObject? PickRecord(ImmutableArray<Type> tables, IDbObject? current = null);

    /// <summary>
    /// Спрашивает число экземпляров; null, если окно отменено.
    /// </summary>
    int? AskInstanceCount(InstanceCountQuestion question);
}
