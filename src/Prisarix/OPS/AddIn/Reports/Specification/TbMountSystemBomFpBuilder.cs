/*
 * Adds the contents of a tube mount system to its fire-proof specification entry when the system
 * is in a fire-proof mode. The mount system must be a DbTbMountSystem, or a guard throws. A mode
 * of None, or a missing fire-proof system or canal, returns early; only after that must the
 * container support fire-proof canals. The entry is fetched or created, then receives the base
 * builder's canal objects, followed by the wires the cable filter accepts.
 */
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Canals.Specification;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.SCS;

namespace Prisarix.OPS.AddIn.Reports.Specification;

public sealed class TbMountSystemBomFpBuilder : TbMountSystemBomBuilder
{
    /// <summary>
    /// One filter instance serves every call, both to select supported wires and to turn them into
    /// specification objects.
    /// </summary>
    private readonly FireProofCableVolumeFilter _cableFilter = new FireProofCableVolumeFilter();

    /// <inheritdoc />
    public override void AppendDbObjects(IAcadNet net, ObjectLib.WireCommon.Db.DbWireCanals.DbCanalMountSystem mountSystem,
         ICanalGroupData canalGroup, ISpecCanalCollectorContainer resultContainer)
    {
        Guard.ThrowIf.Argument.IsNull(canalGroup);
        Guard.ThrowIf.Argument.IsNull(mountSystem);
        Guard.ThrowIf.Argument.IsNull(net);

        var tbMountSystem = mountSystem as ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem.DbTbMountSystem;

        Guard.ThrowIf.Variable.IsNull(tbMountSystem);

        if (tbMountSystem.FireProofCableMode == ObjectLib.WireCommon.Db.DbWires.FireProofLines.FireProofCableMode.None)
        {
            return;
        }

        var fireProofSystem = tbMountSystem.FireProofCableSystem;
        var dbCanal = tbMountSystem.TubeCanal;

        if (fireProofSystem is null || dbCanal is null)
        {
            return;
        }

        Guard.ThrowIf.Variable.IsNull(resultContainer as ISpecFireProofCanalCollectorContainer, "fpResultContainer");

        var fireProofDataObject = (resultContainer as ISpecFireProofCanalCollectorContainer)!
            .GetOrAddFireProofDataObject(fireProofSystem, dbCanal);

        fireProofDataObject.AddChildObjects(GetDbObjects(net, mountSystem, canalGroup));
        var wires = canalGroup.GetWires(_cableFilter.IsSupportedCable);
        fireProofDataObject.AddChildObjects(_cableFilter.GetDbWires(net, wires));
    }
}
