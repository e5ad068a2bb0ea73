using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Выпадающий список кнопок панели ленты; доступен, когда доступна хотя бы одна его команда.
/// Хост обновляет доступность через <c>IStatefulBarItem</c>.
/// </summary>
public sealed class CommandDropDown : INotifyPropertyChanged, IStatefulBarItem
{
    public CommandDropDown(BarLabel label, ImmutableArray<CommandButton> items)
    {
        Guard.ThrowIf.Argument.IsNull(label);
        Label = label;
        Items = items;
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// Подпись и подсказка.
    public BarLabel Label { get; }

    /// Кнопки списка.
    public ImmutableArray<CommandButton> Items { get; }

    /// <summary>
    /// The list is enabled when at least one command can run, so an empty list is always disabled.
    /// The value is worked out on each read and is announced only by Refresh.
    /// </summary>
    public bool IsEnabled => Items.Any(item => item.Command.CanExecute(null));

    /// Оповещает об изменении <see cref="IsEnabled"/>.
    public void Refresh()
    {
        // A host calls this after the commands' state may have changed; without it, bindings keep
        // a stale IsEnabled.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsEnabled)));
    }
}
