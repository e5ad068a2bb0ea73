using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract;

/// <summary>
/// The kinds of record a catalog holds, as the kind arguments of the catalog methods write them.
/// </summary>
public static class CatalogKinds
{
	/// <summary>
	/// An automation complex.
	/// </summary>
	public const string Complex = "complex";

	/// <summary>
	/// A sensor or a probe.
	/// </summary>
	public const string Sensor = "sensor";

	/// <summary>
	/// An actuator, a valve or a drive.
	/// </summary>
	public const string Actuator = "actuator";

	/// <summary>
	/// A switching device.
	/// </summary>
	public const string Switching = "switching";

	/// <summary>
	/// A controller.
	/// </summary>
	public const string Controller = "controller";

	/// <summary>
	/// A module of a controller.
	/// </summary>
	public const string Module = "module";

	/// <summary>
	/// All the kinds.
	/// </summary>
	public static ImmutableArray<string> All { get; } = ImmutableArray.Create(
		Complex, Sensor, Actuator, Switching, Controller, Module);
}
