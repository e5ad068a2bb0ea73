using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Assistant;

/// <summary>
/// Where a signal stands: the device and the cabinet it is wired to, on
/// which port, and the plate behind it. The port and the plate are
/// missing for a signal the device holds on no port; the plate is also
/// missing where the port has none.
/// </summary>
public sealed record SignalStand(
	string Device,
	DbAsuCabinet? Cabinet,
	string? Port,
	string? Marking);
