/*
 * Exposes an on/off bar command whose state lives outside it: reading IsOn calls the supplied
 * getter, and setting it calls the supplied setter. Because nothing is stored here, bindings learn
 * of a change only when Refresh raises PropertyChanged for IsOn.
 */
using System;
using System.ComponentModel;
using Prisarix.Utils;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Команда типа "вкл/выкл".
/// </summary>
public sealed class CommandToggle : INotifyPropertyChanged, IStatefulBarItem
{
    private readonly Func<bool> _isOn;
    private readonly Action<bool> _turn;

    public CommandToggle(BarLabel label, Func<bool> isOn, Action<bool> turn)
    {
        Guard.ThrowIf.Argument.IsNull(label);
        Guard.ThrowIf.Argument.IsNull(isOn);
        Guard.ThrowIf.Argument.IsNull(turn);
        Label = label;
        _isOn = isOn;
        _turn = turn;
    }

    public BarLabel Label { get; }

    public bool IsOn
    {
        get => _isOn();
        // Setting raises no notification. After the state changes, whether through this setter or
        // elsewhere, Refresh must be called for bound controls to re-read _isOn.
        set => _turn(value);
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Raises the event even if the state did not change.
    /// </summary>
    public void Refresh()
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsOn)));
    }
}
