/*
 * Unlink arguments: a required device, with an optional target and slot.
 */
namespace Prisarix.ASU.Bridge.Contract.Tools;

public sealed record UnlinkDevicesArgs(string Device, string? To = null, string? Slot = null);
