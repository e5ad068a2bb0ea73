/*
 * Exposes three tools over the extra equipment a specification document lists beyond what the
 * project holds: reading it, adding a record or setting its quantity, and removing a record. Each
 * method checks the forwarder and its required record for null. It then forwards the tool name and
 * an args record to BridgeForwarder.CallAsync and returns that task unawaited.
 */
using Guard;
using ModelContextProtocol.Protocol;
using ModelContextProtocol.Server;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.Mcp.Relay;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Prisarix.ASU.Mcp;

//! Инструменты спецификации: дополнительное оборудование. Tools over the extra equipment of the specification
[McpServerToolType]
public static class SpecificationTools
{
	/// <summary>
	/// This description of the optional element argument is shared by all three tools. Leaving
	/// element null selects the specification of the whole project.
	/// </summary>
	private const string Document = "Element number from get_project whose document of the specification it is; omit for the specification of the whole project";

	[McpServerTool(Name = "get_extra_equipment", ReadOnly = true, OpenWorld = false), Description("Reads the extra equipment of a document of the specification: the records it lists beyond what the project holds, as the user adds them with Add extra equipment.")]
	public static Task<CallToolResult> GetExtraEquipment(BridgeForwarder forwarder, [Description(Document)] string element = null, CancellationToken cancellationToken = default)
	{
		ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));

		return forwarder.CallAsync<GetExtraEquipmentArgs>("get_extra_equipment", new(element), cancellationToken);
	}

	/// <summary>
	/// Marked idempotent because a record that is already listed gets its quantity set, not
	/// increased. Adding the same cable with 50 twice leaves 50 metres, not 100.
	/// </summary>
	[McpServerTool(Name = "add_extra_equipment", Idempotent = true, OpenWorld = false), Description("Lists a catalog record in the extra equipment of a document of the specification, such as a cable bought apart, fasteners or a spare device; for a record listed already, sets its quantity. The specification shows it once the user updates it.")]
	public static Task<CallToolResult> AddExtraEquipment(BridgeForwarder forwarder, [Description("Ref from find_catalog of kind sensor, actuator, switching, controller, module, power supply, cable or material")] string record, [Description("How many, 1 to 100000: whole metres of a cable, a material in the unit find_catalog names")] int quantity, [Description(Document)] string element = null, CancellationToken cancellationToken = default)
	{
		ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));
		// record has no default, so the client must give it and it is checked for null here.
		// element stays optional.
		ThrowIf.Argument.IsNull(record, nameof(record));

		// The 1 to 100000 range and the unit of quantity are stated to the client only. This
		// method forwards quantity as given, so a value such as 0 reaches the bridge unchanged.
		return forwarder.CallAsync<AddExtraEquipmentArgs>("add_extra_equipment", new(record, quantity, element), cancellationToken);
	}

	[McpServerTool(Name = "remove_extra_equipment", Destructive = true, OpenWorld = false), Description("Takes a record off the extra equipment of a document of the specification; the record stays in the project's database.")]
	public static Task<CallToolResult> RemoveExtraEquipment(BridgeForwarder forwarder, [Description("Ref from get_extra_equipment")] string record, [Description(Document)] string element = null, CancellationToken cancellationToken = default)
	{
		ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));
		ThrowIf.Argument.IsNull(record, nameof(record));

		// Destructive only toward the listing: the description says the catalog record stays in
		// the project's database.
		return forwarder.CallAsync<RemoveExtraEquipmentArgs>("remove_extra_equipment", new(record, element), cancellationToken);
	}
}
