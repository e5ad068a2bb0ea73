namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Drags a device into a cabinet, pulling its rails and modules over.
/// </summary>
/// <param name="Device">The device.</param>
/// <param name="Cabinet">The cabinet, null to put it nowhere.</param>
public sealed record MoveCabinetDeviceArgs(string? Device, string? Cabinet);
