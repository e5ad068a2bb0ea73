/*
 * Adds the fire-proof cable system's share of a cable-canal mount system to a fire-proof
 * specification record. AppendDbObjects returns without adding anything when the mount system has
 * no fire-proof mode, or when it lacks its fire-proof cable system or canal. Otherwise it fetches
 * the record for that system and canal pair from the fire-proof result container. It fills that
 * record first with the mount objects from the base builder's GetDbObjects, then with cord items
 * for the group's cables that pass FireProofCableVolumeFilter. The result container must implement
 * ISpecFireProofCanalCollectorContainer, as OpsFireProofCanalCollectorContainer does.
 */
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Canals.CableCanal;
using Prisarix.ObjectLib.WireCommon.Canals.Specification;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWires.FireProofLines;
using Prisarix.SCS;

namespace Prisarix.OPS.AddIn.Reports.Specification
{
    /// <summary>
    /// Специфицирует элементы крепежа кабельного канала.
    /// </summary>
    public sealed class CcMountSystemBomFpBuilder: CcMountSystemBomBuilder
    {
        /// <inheritdoc />
        public override void AppendDbObjects(IAcadNet net, DbCanalMountSystem mountSystem, ICanalGroupData canalGroup, ISpecCanalCollectorContainer resultContainer)
        {
            Guard.ThrowIf.Argument.IsNull(canalGroup, nameof(canalGroup));
            Guard.ThrowIf.Argument.IsNull(mountSystem, nameof(mountSystem));
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));

            // The cast gives null for any other mount system type and the next guard rejects that,
            // so this builder is meant to be registered only for DbCcMountSystem.
            var ccMountSystem = mountSystem as DbCcMountSystem;
            Guard.ThrowIf.Variable.IsNull(ccMountSystem, nameof(ccMountSystem));

            // A mount system in no fire-proof mode contributes nothing to the fire-proof
            // specification.
            if (ccMountSystem.FireProofCableMode == FireProofCableMode.None)
            {
                return;
            }

            var fireProofSystem = ccMountSystem.FireProofCableSystem;
            var canal = ccMountSystem.CableCanal;

            // Если мы здесь и не нашли кабельную систему или кабельный канал, значит, все плохо.

            if (fireProofSystem == null || canal == null)
            {
                return;
            }

            // A plain ISpecCanalCollectorContainer that cannot hand out fire-proof records fails
            // this check.
            Guard.ThrowIf.Variable.IsNull(resultContainer as ISpecFireProofCanalCollectorContainer, "fpResultContainer");

            // Mounts and cables from each call go into the record obtained for this exact
            // fire-proof system and canal pair.
            var fireProofSpec =
                (resultContainer as ISpecFireProofCanalCollectorContainer).GetOrAddFireProofDataObject(fireProofSystem,
                    canal)
                ;

            fireProofSpec.AddChildObjects(GetDbObjects(net, mountSystem, canalGroup));
            // GetWires takes the filter's predicate and yields a cable id to quantity map, which
            // GetDbWires turns into cord items with the safety margin applied.
            var wires = canalGroup.GetWires(_cableFilter.IsSupportedCable);
            fireProofSpec.AddChildObjects(_cableFilter.GetDbWires(net, wires));
        }

        /// <summary>
        /// Built with a null space label, so cables are matched by volume and group only and are
        /// not limited to one space label; every call shares this one instance.
        /// </summary>
        private readonly FireProofCableVolumeFilter _cableFilter = new FireProofCableVolumeFilter(null);
    }
}
