using System;
using System.Collections.Immutable;
using Prisarix.ASU.Core.ProjectModel.Signals;

namespace Prisarix.ASU.ProjectEditor.Signals;

/// <summary>
/// The functional features (actions) of one signal as a field of its row: read from the project, written back, and
/// edited in a dialog.
/// </summary>
public sealed class SignalActionField
{
    private readonly Func<ImmutableArray<SignalAction>> _read;
    private readonly Action<ImmutableArray<SignalAction>> _write;
    private readonly Func<ImmutableArray<SignalAction>, ImmutableArray<SignalAction>?> _edit;

    /// <summary>The field that reads by <paramref name="read"/>, writes by <paramref name="write"/> and edits by <paramref name="edit"/>.</summary>
    public SignalActionField(
        Func<ImmutableArray<SignalAction>> read,
        Action<ImmutableArray<SignalAction>> write,
        Func<ImmutableArray<SignalAction>, ImmutableArray<SignalAction>?> edit)
    {
        Guard.ThrowIf.Argument.IsNull(read);
        Guard.ThrowIf.Argument.IsNull(write);
        Guard.ThrowIf.Argument.IsNull(edit);
        _read = read;
        _write = write;
        _edit = edit;
    }

    /// <summary>A field of no signal: no actions, writes nothing, and offers no dialog.</summary>
    public static SignalActionField None { get; } =
        new(() => ImmutableArray<SignalAction>.Empty, _ => { }, _ => null);

    /// <summary>The signal's actions, read from the project each time; setting writes them into the project.</summary>
    public SignalActionChain Actions
    {
        get => new(_read());
        set => _write(value.Actions.IsDefault ? ImmutableArray<SignalAction>.Empty : value.Actions);
    }

    /// <summary>The actions chosen in the dialog, starting from the signal's actions; null when the dialog is cancelled.</summary>
    public ImmutableArray<SignalAction>? PickActions() => _edit(_read());
}
