using Prisarix.Data;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Layout;

/// <summary>
/// A module hung on a controller: its unit, its catalog device and the id of the host's slot it takes.
/// </summary>
/// <param name="Unit">The module's unit (its row).</param>
/// <param name="Device">The module's catalog device, or null.</param>
/// <param name="HostPortId">The id of the controller's slot the module takes; 0 for none.</param>
public readonly record struct HungUnit<H>(H Unit, IDbObject? Device, int HostPortId);
