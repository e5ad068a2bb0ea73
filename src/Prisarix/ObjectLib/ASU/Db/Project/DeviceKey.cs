namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// The identity of a device within the project: the unit <paramref name="UnitId"/> of the node <paramref name="NodeId"/>.
/// </summary>
public readonly record struct DeviceKey(int NodeId, int UnitId);
