using System.Collections.Immutable;
using System.ComponentModel;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Панель свойств.
/// </summary>
public interface IEditorPanel : INotifyPropertyChanged
{
    /// <summary>
    /// Подсказка панели.
    /// </summary>
    GuideTip? GuideTip { get; }

    /// <summary>
    /// Свойства выбранной строки.
    /// </summary>
    object? SelectedProperties { get; }

    /// <summary>
    /// Показывает свойства строк <paramref name="rows"/>.
    /// </summary>
    void Show(ImmutableArray<IItem> rows, bool keepPick);

    /// <summary>
    /// Возвращает к показанной строке.
    /// </summary>
    void ReturnToRow();
}
