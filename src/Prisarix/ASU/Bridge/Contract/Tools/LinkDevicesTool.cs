namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>Arguments for <c>cae.link_devices</c> — connect two device
/// endpoints of the running project's electrical model through a
/// cable.</summary>
public sealed record LinkDevicesArgs(
    /// <summary>Device element id whose side the link records.</summary>
    string Device,
    /// <summary>Counterpart device element id.</summary>
    string To,
    /// <summary>Optional port/line on our side (e.g. Po, Pe, 1, 2).</summary>
    string? Slot=null,
    /// <summary>Optional port/line on the counterpart's side.</summary>
    string? ToSlot=null,
    /// <summary>Optional existing cable element id to bind the link to.</summary>
    string? Cable=null);

/// <summary>
/// Result of <c>cae.link_devices</c>: both endpoints with their slots, the
/// line the link belongs to and the cable element carrying it.
/// </summary>
public sealed record LinkDevicesResult(
    string Device,string? Slot,string To,string? ToSlot,
    string Line,string Cable);
