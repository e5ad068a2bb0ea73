using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// The device and its rails and modules, as the drag left them.
/// </summary>
/// <param name="Address">The device.</param>
/// <param name="Modules">Its rails and modules.</param>
public sealed record MoveCabinetDeviceResult(string Address, ImmutableArray<string> Modules);
