using System;

namespace Prisarix.ASU.ProjectEditor.Shell.Checks;

/// <summary>
/// A found error in the checks pane - the <see cref="Fault"/>'s message with the name of the check or of the saved search that found it.
/// </summary>
public sealed class FaultRow
{
    /// <summary>
    /// Both arguments are required; the message is always read from the fault.
    /// </summary>
    public FaultRow (String check, ProjectFault fault)
    {
        Guard.ThrowIf.Argument.IsNull(check);
        Guard.ThrowIf.Argument.IsNull(fault);

        Check   = check;
        Fault   = fault;
    }

    /// <summary>The title of the check, or the saved search's name.</summary>
    public String Check { get; }

    /// <summary>The error's message.</summary>
    public String Message => Fault.Message;

    /// <summary>The found error.</summary>
    public ProjectFault Fault { get; }
}
