using System;

namespace Prisarix.ObjectLib.Spatial.Cad.Sessions;

/// <summary>
/// Runs plan work when the CAD program is idle.
/// </summary>
public interface IPlanScheduler
{
    /// <summary>
    /// Raised after the work queued for an idle moment has run.
    /// </summary>
    event Action Settled;

    /// <summary>
    /// Raised when the drawing changed while a prompt was waiting for input.
    /// </summary>
    event Action ChangedAtPrompt;

    /// <summary>
    /// Runs the action at the next idle moment (at once when the program is idle).
    /// </summary>
    void WhenQuiet(Action action);
}
