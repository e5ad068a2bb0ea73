using Prisarix.ASU.Core.ProjectModel.Signals;

namespace Prisarix.ASU.ProjectEditor.Signals;

/// <summary>
/// Makes the action fields of the signals' rows over the actions of the project and the dialog that edits them.
/// </summary>
public sealed class SignalActionFields
{
    private readonly ProjectSignalActions? _actions;
    private readonly ISignalActionDialogs? _dialogs;

    /// <summary>The fields over the project's actions <paramref name="actions"/>, edited in <paramref name="dialogs"/>.</summary>
    public SignalActionFields(ProjectSignalActions actions, ISignalActionDialogs dialogs)
    {
        Guard.ThrowIf.Argument.IsNull(actions);
        Guard.ThrowIf.Argument.IsNull(dialogs);
        _actions = actions;
        _dialogs = dialogs;
    }

    private SignalActionFields()
    {
    }

    /// <summary>No project: every field is <see cref="SignalActionField.None"/>.</summary>
    public static SignalActionFields None { get; } = new();

    /// <summary>The action field of the signal <paramref name="signal"/>, whose dialog is titled by its tag <paramref name="tag"/>.</summary>
    public SignalActionField Of(DeviceConnection signal, string tag)
    {
        Guard.ThrowIf.Argument.IsNull(tag);
        if (_actions is not { } actions || _dialogs is not { } dialogs)
            return SignalActionField.None;
        return new SignalActionField(
            () => actions.ActionsOf(signal),
            chosen => actions.SetActions(signal, chosen),
            current => dialogs.EditActions(tag, current));
    }
}
