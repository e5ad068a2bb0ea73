/*
 * Sends the child items of one gutter in a tray mount system into the specification record of the
 * gutter's fire-proof cable system. The GetGutterChildDbObjects override returns without adding
 * anything when the gutter has no fire-proof system or no gutter canal. Otherwise it fetches the
 * record for that system and canal, adds the gutter's child objects from DbGcSystemGutterBoM, and
 * then adds cord items for cables chosen by a filter bound to the gutter's label.
 */
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM;
using Prisarix.ObjectLib.WireCommon.Canals.Specification;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.SCS;

namespace Prisarix.OPS.AddIn.Reports.Specification
{
    /// <summary>
    /// Специфицирует элементы крепежа лотка.
    /// </summary>
    public sealed class GcMountSystemBomFpBuilder: GcMountSystemBomBuilder
    {
        /// <inheritdoc />
        protected override void GetGutterChildDbObjects(IAcadNet net, ICanalGroupData canalGroup,
            DbGcSystemPlain plain,
            DbGcSystemGutter gutter, string gutterId, ISpecCanalCollectorContainer resultContainer)
        {
            var fireProofSystem = gutter.FireProofCableSystemProp;
            var canal = gutter.Gutter;

            // Если мы здесь и не нашли кабельную систему или кабельный канал, значит, все плохо.

            if (fireProofSystem == null || canal == null)
            {
                return;
            }

            // The result container must be the fire-proof kind that can hand out per-system
            // records.
            Guard.ThrowIf.Variable.IsNull(resultContainer as ISpecFireProofCanalCollectorContainer, "fpResultContainer");

            var fireProofSpec =
                (resultContainer as ISpecFireProofCanalCollectorContainer).GetOrAddFireProofDataObject(fireProofSystem,
                    canal)
                ;

            fireProofSpec.AddChildObjects(DbGcSystemGutterBoM.ChildDbObjects(net, plain, gutter, canalGroup, gutterId));
            // The filter is rebuilt per gutter with gutter.Label, so only cables in canal spaces
            // carrying this gutter's label are counted; a null or empty label lifts that limit.
            var cableFilter = new FireProofCableVolumeFilter(gutter.Label);
            var wires = canalGroup.GetWires(cableFilter.IsSupportedCable);
            fireProofSpec.AddChildObjects(cableFilter.GetDbWires(net, wires));
        }
    }
}
