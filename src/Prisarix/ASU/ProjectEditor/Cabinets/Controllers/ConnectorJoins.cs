using Prisarix.ASU.ProjectEditor.Cabinets.Links;
using Prisarix.ObjectLib.ASU.Db.Wiring.Modules;

namespace Prisarix.ASU.ProjectEditor.Cabinets.Controllers;

/// <summary>
/// The host a connector is served by, together with the links made at the slots
/// of its device.
/// </summary>
public sealed record ConnectorJoins(ConnectorHost Host, SlotLinks Links);
