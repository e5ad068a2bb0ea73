using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Signals;

/// <summary>
/// Stored signal action with its identity: the action row keeps the signal's parameters after a refresh by identity, which position-based matching could lose.
/// </summary>
/// <param name="Row">Action record.</param>
/// <param name="Action">Action of the record.</param>
public readonly record struct HeldAction(
	DbAsuSignalAction Row,
	SignalAction Action);
