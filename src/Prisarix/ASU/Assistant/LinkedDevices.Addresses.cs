using Prisarix.ASU.Core.ProjectModel.Links;

namespace Prisarix.ASU.Assistant;

public sealed partial class LinkedDevices
{
	/// <summary>
	/// The address a result names the linked device <paramref name="device"/> by: its position, or for a
	/// cabinet device its cabinet address. A key this read gave no address is named by its device's catalog name.
	/// </summary>
	public string AddressOf(NetworkKey device) =>
		_addresses.TryGetValue(device, out var address)
			? address
			: Network.Find(device)?.Device?.DbName ?? string.Empty;
}
