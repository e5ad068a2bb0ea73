/*
 * Pairs two schema objects with the slot socket that joins them.
 */
using Prisarix.OPS.Interfaces.OpsDeviceShells;

namespace Prisarix.OPS.AddIn.Reports.SchemaReport.SchemaCreator;

internal sealed class SchemaObjectConnection
{
    /// <summary>
    /// All three arguments are required. Guard throws if any of them is null.
    /// </summary>
    internal SchemaObjectConnection(SchemaObject firstObject, SchemaObject secondObject, IOpsSlotSocket socket)
    {
        Guard.ThrowIf.Argument.IsNull(socket);
        Guard.ThrowIf.Argument.IsNull(secondObject);
        Guard.ThrowIf.Argument.IsNull(firstObject);
        FirstObject = firstObject;
        SecondObject = secondObject;
        Socket = socket;
    }

    public SchemaObject FirstObject { get; }
    public SchemaObject SecondObject { get; }
    public IOpsSlotSocket Socket { get; }
}
