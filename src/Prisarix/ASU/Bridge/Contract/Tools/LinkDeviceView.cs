using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// One device with its slots, for the linkDevice design tool.
/// </summary>
/// <param name="Address">The device's instance name.</param>
/// <param name="Device">The device type.</param>
/// <param name="Slots">The slots.</param>
public sealed record LinkDeviceView(string Address, string Device, ImmutableArray<LinkSlotView> Slots);
