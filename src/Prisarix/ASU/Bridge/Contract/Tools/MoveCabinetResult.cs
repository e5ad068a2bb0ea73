namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// The cabinet and where it is now.
/// </summary>
/// <param name="Cabinet">The cabinet.</param>
/// <param name="Element">Its complex or device, null when it is in the diagram.</param>
public sealed record MoveCabinetResult(string Cabinet, string? Element);
