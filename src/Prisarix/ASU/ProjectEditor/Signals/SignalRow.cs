using System;
using System.Collections.Immutable;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.Reflection;

namespace Prisarix.ASU.ProjectEditor.Signals;

/// <summary>
/// A row of the table of signals: the signal's tag and text, where it comes from (the node, the device and its
/// connection) and where it goes (the controller, the port and the marking), with its functional features and cable.
/// The text of a signal of a standalone node is edited through <see cref="NameBy"/>.
/// </summary>
public sealed class SignalRow : CableProperties, ISignalActionsPicker
{
    private Action<AsuSignalText>? _setText;
    private SignalActionField _actions = SignalActionField.None;

    /// <summary>The key of the row.</summary>
    public TreeRowKey Key { get; init; }

    /// <summary>The program tag of the signal.</summary>
    [ColumnInfo(Name = nameof(Tag), Text = AsuProjectEditorLocalizationDictionary.ПрограммныйТег, ColumnNumber = 0, ReadOnly = true)]
    public string Tag { get; init; } = string.Empty;

    /// <summary>The text of the signal: its name, range and connection scheme.</summary>
    public AsuSignalText Text { get; set; } = AsuSignalText.Empty;

    /// <summary>The name of the signal.</summary>
    [ColumnInfo(Name = nameof(Name), Text = AsuDbLocalizationDictionary.Name, ColumnNumber = 1, ReadOnly = true)]
    public string Name => Text.Name;

    /// <summary>The lower limit of the measuring range.</summary>
    public string LowerLimit => Text.Range.LowerLimit;

    /// <summary>The upper limit of the measuring range.</summary>
    public string UpperLimit => Text.Range.UpperLimit;

    /// <summary>The unit of measure of the range.</summary>
    public string MeasureUnit => Text.Range.MeasureUnit;

    /// <summary>The connection scheme of the signal.</summary>
    public string ConnectionScheme => Text.ConnectionScheme;

    /// <summary>The node of the signal.</summary>
    [ColumnInfo(Name = nameof(Node), Text = AsuProjectEditorLocalizationDictionary.Комплекс, ColumnNumber = 2, ReadOnly = true)]
    public string Node { get; init; } = string.Empty;

    /// <summary>The position of the device in its node.</summary>
    public string Position { get; init; } = string.Empty;

    /// <summary>The device of the signal.</summary>
    [ColumnInfo(Name = nameof(Device), Text = AsuDbLocalizationDictionary.Device, ColumnNumber = 3, ReadOnly = true)]
    public string Device { get; init; } = string.Empty;

    /// <summary>The connection of the device the signal runs over.</summary>
    public string Connection { get; init; } = string.Empty;

    /// <summary>The type of the connection.</summary>
    public string ConnectionType { get; init; } = string.Empty;

    /// <summary>The controller that holds the signal; empty when none does.</summary>
    [ColumnInfo(Name = nameof(Controller), Text = AsuDbLocalizationDictionary.Controller, ColumnNumber = 4, ReadOnly = true)]
    public string Controller { get; init; } = string.Empty;

    /// <summary>The port of the controller that holds the signal.</summary>
    [ColumnInfo(Name = nameof(Port), Text = AsuDbLocalizationDictionary.Port, ColumnNumber = 5, ReadOnly = true)]
    public string Port { get; init; } = string.Empty;

    /// <summary>The marking of the signal on its port.</summary>
    [ColumnInfo(Name = nameof(Marking), Text = AsuProjectEditorLocalizationDictionary.Маркировка, ColumnNumber = 6, ReadOnly = true)]
    public string Marking { get; init; } = string.Empty;

    /// <summary>The functional features of the signal, read from and written into the project.</summary>
    public SignalActionChain Actions
    {
        get => _actions.Actions;
        set => _actions.Actions = value;
    }

    /// <summary>
    /// The properties of the row for the property grid: editable ones for a signal whose text the row edits, the row
    /// itself for any other.
    /// </summary>
    public object Properties => _setText is { } setText ? new OwnSignalProperties(this, setText) : this;

    /// <summary>Lets the row's text be edited, each change written by <paramref name="setText"/>.</summary>
    internal void NameBy(Action<AsuSignalText> setText)
    {
        Guard.ThrowIf.Argument.IsNull(setText);
        _setText = setText;
    }

    /// <summary>Gives the row its field of functional features.</summary>
    internal void ActionsBy(SignalActionField actions)
    {
        Guard.ThrowIf.Argument.IsNull(actions);
        _actions = actions;
    }

    /// <summary>Gives the row its cable fields; null leaves the row without a cable.</summary>
    internal void CableBy(CableFields? fields)
    {
        Cable = fields;
    }

    /// <inheritdoc />
    public ImmutableArray<SignalAction>? PickActions() => _actions.PickActions();
}
