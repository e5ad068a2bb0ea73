using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract;

/// <summary>
/// The methods the bridge serves, and what they read or change.
/// </summary>
public static class ToolNames
{
	/// <summary>
	/// The project open in the editor: its systems, territorial blocks and functional
	/// subsystems, the complexes and devices under them, the cabinets and the black box.
	/// </summary>
	public const string GetProject = "get_project";

	/// <summary>
	/// The signals of the project, or of an element's nodes: what waits for a controller,
	/// its kind, and the counts of the ports it needs by kind.
	/// </summary>
	public const string GetWaiting = "get_waiting";

	/// <summary>
	/// The records of the catalogs of the project's database and the makers', searched.
	/// </summary>
	public const string FindCatalog = "find_catalog";

	/// <summary>
	/// What a record of a catalog holds.
	/// </summary>
	public const string Describe = "describe";

	/// <summary>
	/// What the editor's checks pane reports about the project.
	/// </summary>
	public const string RunChecks = "run_checks";

	/// <summary>
	/// Creates an element of the project tree.
	/// </summary>
	public const string AddElement = "add_element";

	/// <summary>
	/// Creates instances of an automation complex in an element.
	/// </summary>
	public const string AddComplexes = "add_complexes";

	/// <summary>
	/// Creates an automation complex in the project database, with its node templates.
	/// </summary>
	public const string CreateComplex = "create_complex";

	/// <summary>
	/// Adds a field device to an element by itself, without a complex.
	/// </summary>
	public const string AddDevice = "add_device";

	/// <summary>
	/// Creates a cabinet in an element.
	/// </summary>
	public const string AddCabinet = "add_cabinet";

	/// <summary>
	/// Puts a node's controllers into a cabinet or back into the black box.
	/// </summary>
	public const string PlaceComplex = "place_complex";

	/// <summary>
	/// Puts a device into a cabinet.
	/// </summary>
	public const string AddCabinetDevice = "add_cabinet_device";

	/// <summary>
	/// Connects nodes' signals to a device's ports in a cabinet.
	/// </summary>
	public const string Connect = "connect";

	/// <summary>
	/// Renames an element, a node, a cabinet or a cabinet's device.
	/// </summary>
	public const string Rename = "rename";

	/// <summary>
	/// Deletes an element, a node, a cabinet or a cabinet's device.
	/// </summary>
	public const string Delete = "delete";

	/// <summary>
	/// Every method.
	/// </summary>
	public static ImmutableArray<string> All { get; } = [
		GetProject, GetWaiting, FindCatalog, Describe, RunChecks, AddElement, AddComplexes,
		CreateComplex, AddDevice, AddCabinet, PlaceComplex, AddCabinetDevice, Connect,
		Rename, Delete];
}
