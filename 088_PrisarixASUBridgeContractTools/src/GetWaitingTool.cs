using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>Arguments for <c>cae.get_waiting</c> — a read of coverage gaps
/// and outstanding needs.</summary>
public sealed record GetWaitingArgs(
    /// <summary>Optional device-element id; when set, only signals/needs of
    /// that device are returned.</summary>
    string? Element = null);

/// <summary>The declared-but-unconnected signal endpoint of a placed, typed
/// device (line x model).</summary>
public sealed record WaitingSignalView(
    string Element,string Device,string? DeviceId,string Line,string Role,
    string Model,int Points,string Evidence);

/// <summary>The outstanding supply need of one (device x port).</summary>
public sealed record PortNeedView(
    string Element,string Device,string? DeviceId,string Port,int Points,string Evidence);

/// <summary>
/// Result of <c>cae.get_waiting</c>. Two views: <see cref="Signals"/> —
/// declared signal endpoints with no connection yet; <see cref="Needs"/> —
/// outstanding supply needs per (device × port). <see
/// cref="DevicesWithoutConnections"/> counts the devices that have no
/// connection at all; <see cref="More"/> is an optional continuation signal.
/// </summary>
public sealed record GetWaitingResult(
    ImmutableArray<WaitingSignalView> Signals,ImmutableArray<PortNeedView> Needs,
    int DevicesWithoutConnections,string? More = null);
