using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>Arguments for <c>cae.get_waiting</c> — a read of coverage gaps
/// and outstanding needs.</summary>
public sealed record GetWaitingArgs(
    /// <summary>Optional device-element id; when set, only signals/needs of
    /// that device are returned.</summary>
    string? Element = null);

/// <summary>A signal that has no controller port yet: its node, position and connection, the kind
/// of port it needs (what the assistant looks for) and its text; naming and range are null when
/// not given.</summary>
public sealed record WaitingSignalView(
    string Node,string Position,string Connection,string PortType,string? Naming,string? Range);

/// <summary>What the waiting signals need of one kind of port: the kind and how many signals ask
/// for it.</summary>
public sealed record PortNeedView(
    string PortType,int Signals);

/// <summary>
/// Result of <c>cae.get_waiting</c>. Two views: <see cref="Signals"/> —
/// declared signal endpoints with no connection yet; <see cref="Needs"/> —
/// the needed ports counted by kind. <see
/// cref="DevicesWithoutConnections"/> counts the devices that have no
/// connection at all; <see cref="More"/> is an optional continuation signal.
/// </summary>
public sealed record GetWaitingResult(
    ImmutableArray<WaitingSignalView> Signals,ImmutableArray<PortNeedView> Needs,
    int DevicesWithoutConnections,string? More = null);
