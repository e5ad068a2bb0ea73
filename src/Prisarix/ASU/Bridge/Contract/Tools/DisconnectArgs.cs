using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Args for asu_disconnect. Pass a device path (linear: deletes its internal nodes) or
/// Nodes to re-branch those cables when nothing else hangs off them. Shared
/// elements (<c>&lt;Module&gt;</c>) can't be removed.
/// </summary>
/// <param name="Device">Device path (linear): deletes its internal nodes.</param>
/// <param name="Nodes">Optional node filter; Re-branch those cables when nothing else hangs off them.</param>
/// <param name="Element">Optional element ref: remove just the signal-slot membership for this element from each node.</param>
/// <param name="Preview">Preview without applying (optional).</param>
public sealed record DisconnectArgs(string? Device = null, ImmutableArray<string>? Nodes = null, string? Element = null, bool Preview = false)
{
}
