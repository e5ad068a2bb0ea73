using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Prisarix.ASU.Assistant;

/// <summary>
/// Where every signal of a built layout stands: the controller or module
/// of a cabinet device it is wired to.
/// </summary>
public static class SignalPlaces
{
	/// <summary>
	/// The place of every signal of <paramref name="layout"/>: the address
	/// of the controller or module of a cabinet it is wired to. A signal
	/// keeps the first place found for it.
	/// </summary>
	public static ConstantDictionary<SignalKey, string> Of(CabinetLayout layout)
	{
		Guard.ThrowIf.Argument.IsNull(layout);

		// Starts with zero capacity and grows as signals are added.
		var places = ConstantDictionary.CreateBuilder<SignalKey, string>(0);

		foreach (var wrapper in layout.Cabinets)
		{
			foreach (var controller in wrapper.ProjectControllers)
			{
				// Modules come first and the controller is appended last. Because TryAdd keeps the
				// first address, a signal listed on both a module and its controller gets the
				// module's address.
				foreach (var (device, signals) in controller.Modules.Select(module => (module.Row, module.Signals))
					.Append((controller.Row, controller.Signals)))
				{
					var address = CabinetDeviceAddresses.Of(wrapper.Cabinet, device);

					foreach (var key in signals)
						places.TryAdd(key.Key, address);
				}
			}
		}

		// After this the builder is handed over, and the dictionary it returns can no longer
		// change.
		return places.MoveToConstant();
	}
}
