namespace Prisarix.ASU.Core.ProjectModel.Cabinets;

using Prisarix.ASU.Core.ProjectModel.Signals;

/// <summary>
/// A signal placed under a controller port, with its assigned address and marking.
/// </summary>
/// <param name="Signal">The placed signal.</param>
/// <param name="Address">The assigned port address.</param>
/// <param name="LacksAddress">A value indicating whether the address was not assigned.</param>
/// <param name="Marking">The port-scoped marking of the signal.</param>
public readonly record struct ControllerPortSignal(
    DeviceConnection Signal,
    string Address,
    bool LacksAddress,
    string Marking);
