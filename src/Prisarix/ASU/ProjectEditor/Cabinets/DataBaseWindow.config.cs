using System;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Windows.Input;
using Prisarix.ASU.ProjectEditor.Shell;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

/// <summary>
/// A toolbar drop-down listing the targets a connection can be made to.
/// </summary>
public sealed class ConnectDropDown : INotifyPropertyChanged, IStatefulBarItem {
    private readonly Func<ImmutableArray<ConnectTarget>> _targets;

    /// <summary>
    /// The targets listed at the last refresh.
    /// </summary>
    public ImmutableArray<ConnectTarget> Targets { get; private set; } = ImmutableArray<ConnectTarget>.Empty;

    internal ConnectDropDown(BarLabel label, Func<ImmutableArray<ConnectTarget>> targets, ICommand connectCommand) {
        Guard.ThrowIf.Argument.IsNull(label, nameof(label));
        Guard.ThrowIf.Argument.IsNull(targets, nameof(targets));
        Guard.ThrowIf.Argument.IsNull(connectCommand, nameof(connectCommand));
        Label = label;
        _targets = targets;
        ConnectCommand = connectCommand;
    }

    /// <inheritdoc />
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <inheritdoc />
    public BarLabel Label { get; }

    /// <inheritdoc />
    public bool IsEnabled => !Targets.IsEmpty;

    /// <inheritdoc />
    public ICommand ConnectCommand { get; }

    /// <summary>
    /// Lists the targets again, raising <see cref="INotifyPropertyChanged.PropertyChanged"/> for
    /// <see cref="Targets"/> and <see cref="IsEnabled"/>.
    /// </summary>
    public void Refresh() {
        // The delegate is called only here; targets changing in between are not seen until the
        // next refresh.
        Targets = _targets();
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Targets)));
        // IsEnabled has no setter of its own, so its change is raised by hand after Targets
        // changes.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsEnabled)));
    }
}
