/*
 * Declares power-cable marking for a whole net or for one ElFider, filtered by cable support
 * flags, and marking of schema wires and their nodes.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.ObjectLib.ESN;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;

namespace Prisarix.Electrica;

public interface IElCableMarkerService
{
    void MarkPowerCables(IAcadNet net, ScsCanalTypeFlaggedEnum showCableSupports);

    void MarkPowerCables(ElFider fider, ScsCanalTypeFlaggedEnum showCableSupports);

    void MarkSchemaWire(SchemaWire wire, BoardDistributionType distributionType);

    void MarkWireNodes(SchemaWire wire);
}
