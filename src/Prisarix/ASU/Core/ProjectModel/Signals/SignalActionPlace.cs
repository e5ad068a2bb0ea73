namespace Prisarix.ASU.Core.ProjectModel.Signals;

/// <summary>
/// Where the action of a signal is carried out.
/// </summary>
public enum SignalActionPlace
{
    /// <summary>By the controller itself: the action has no device.</summary>
    Controller = 0,
    /// <summary>By a device in the cabinet.</summary>
    Cabinet = 1,
    /// <summary>By a device in the field.</summary>
    Field = 2,
    /// <summary>Elsewhere: the action has a place of none of the kinds above, and lists of elements leave it out.</summary>
    Другое = 3,
}
