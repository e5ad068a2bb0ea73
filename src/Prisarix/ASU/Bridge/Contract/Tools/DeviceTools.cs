/*
 * Argument and result records for editing a device node; only Node is required, and every other
 * field defaults to null.
 */
namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Implements ISignalTextArgs.
/// </summary>
public sealed record EditDeviceArgs(
        string Node,
        string? SignalName = null,
        string? Lower = null,
        string? Upper = null,
        string? MeasureUnit = null,
        string? ConnectionScheme = null,
        string? Connection = null,
        string? Installation = null,
        string? Cabinet = null) : ISignalTextArgs;

public sealed record EditDeviceResult(string Name);
