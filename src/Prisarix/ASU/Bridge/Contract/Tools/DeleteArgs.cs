namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Args for asu_delete. At least one address field must be set; specific fields take
/// precedence over the generic <c>Element</c>: Node (synthetic node, deletes that head)
/// &gt; Cabinet &gt; Device &gt; (Level/Building/Room) &gt; Element. The server maps these onto
/// the cabinet/device/element delete verbs.
/// </summary>
/// <param name="Element">Identificador universal (la key del contrato).</param>
/// <param name="Node">Synthetic node id, e.g. N11 (deletes that node head).</param>
/// <param name="Cabinet">Cabinet reference, e.g. A2.</param>
/// <param name="Device">Device path reference, e.g. A2.R3.2.</param>
/// <param name="Level">Floor/level number (with Building and Room).</param>
/// <param name="Building">Building number (with Level and Room).</param>
/// <param name="Room">Room number (with Level and Building).</param>
public sealed record DeleteArgs(string? Element = null, string? Node = null, string? Cabinet = null, string? Device = null, string? Level = null, string? Building = null, string? Room = null)
{
}
