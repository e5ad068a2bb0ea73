namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Puts a cabinet into a complex or a device.
/// </summary>
/// <param name="Cabinet">The cabinet.</param>
/// <param name="Element">The element, null to put it nowhere.</param>
public sealed record MoveCabinetArgs(string Cabinet, string? Element);
