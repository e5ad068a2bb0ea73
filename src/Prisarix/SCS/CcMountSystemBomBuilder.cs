/*
 * Builds the bill of materials entries for a cable-channel mount system. AppendDbObjects checks
 * its inputs and hands the list from GetDbObjects to the result container. GetDbObjects produces
 * entries only for a DbCcMountSystem that has a cable canal. It then adds, in order, the canal
 * itself, an optional cover, optional partitions and joints sized from the group's total length,
 * and finally the mount utilities sized from the group's mount count.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Canals.Specification;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbJointUnits;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.AutoFit;

namespace Prisarix.SCS
{
    /// <summary>
    /// Класс построителя спецификации для крепежной системы КЖ.
    /// </summary>
    public class CcMountSystemBomBuilder : IMountSystemBoM
    {
        /// <summary>
        /// Добавить объекты в спецификацию.
        /// </summary>
        /// <param name="net">Ссылка на расширение.</param>
        /// <param name="mountSystem">Крепежная система СКС.</param>
        /// <param name="canalGroup">Объекты системы СКС в спецификации.</param>
        /// <param name="resultContainer">Контейнер со спецификацией.</param>
        public virtual void AppendDbObjects(IAcadNet net, DbCanalMountSystem mountSystem, ICanalGroupData canalGroup, ISpecCanalCollectorContainer resultContainer)
        {
            Guard.ThrowIf.Argument.IsNull(canalGroup, nameof(canalGroup));
            Guard.ThrowIf.Argument.IsNull(mountSystem, nameof(mountSystem));
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));

            // The container receives the whole list in one call, so an unsupported mount system or
            // a missing canal appends an empty list instead of throwing.
            resultContainer.AppendDbObjects(GetDbObjects(net, mountSystem, canalGroup));
        }

        protected List<IDbSpecificationObject> GetDbObjects(IAcadNet net, DbCanalMountSystem mountSystem, ICanalGroupData canalGroup)
        {
            // The group's total length is the quantity for the canal entry and the cover, and it
            // is the multiplier for partitions and joints.
            var canalLen = canalGroup.GetTotalLength(null);
            var mCount = canalGroup.MountCount;

            // Any other mount system type yields an empty list, so this builder adds nothing for
            // it.
            if (!(mountSystem is DbCcMountSystem ccMountSystem))
            {
                return new List<IDbSpecificationObject>();
            }

            var result = new List<IDbSpecificationObject>();
            var canal = ccMountSystem.CableCanal;
            // Without a canal there are no further entries, and the mount utilities are skipped
            // too.
            if (canal == null)
            {
                return result;
            }

            SpecCableCanalRefToDb canalRef = new SpecCableCanalRefToDb(net)
            {
                DbId = canal.DbId,
                SpecCount = canalLen,
                UpHeightInMm = canalGroup.UpHeightInMm,
                DownHeightInMm = canalGroup.DownHeightInMm,
                SpecificationId = canalGroup.GroupId
            };
            result.Add(canalRef);

            var fittings = ccMountSystem.CanalFittings;
            if (fittings != null)
            {
                // The cover is listed separately only when the canal kit does not already include
                // one; its quantity equals the canal length.
                if (fittings.DbCover != null && !canal.CoverInKit)
                {
                    var coverRef = new ScsCableCanalCover(net)
                    {
                        DbId = fittings.DbCover.DbId,
                        SpecCount = canalLen
                    };
                    result.Add(coverRef);
                }

                // Partition quantity is the partition count times the length, e.g. 2 partitions
                // over 12.5 gives 25.
                if (fittings.DbPartition != null && ccMountSystem.PartitionCount > 0)
                {
                    var partRef = new ScsCableCanalPartition(net)
                    {
                        DbId = fittings.DbPartition.DbId,
                        SpecCount = ccMountSystem.PartitionCount * canalLen
                    };

                    result.Add(partRef);
                }

                // A zero or negative segment length skips joints entirely, which also avoids
                // dividing by zero.
                if (canal.SegLength > 0)
                {
                    // Math.Ceiling rounds a fractional quotient up to a whole joint, e.g. a
                    // quotient of 3.2 becomes 4.
                    var jointsCount = (int)System.Math.Ceiling(canalLen / canal.SegLength);
                    // The joint count is computed even when no joint is configured, but a joint
                    // entry is added only when DbJoint is set.
                    if (fittings.DbJoint != null)
                    {
                        var jointRef = new ScsCableFitting(net)
                        {
                            FittingType = ScsCableFittingTypeEnum.Malp,
                            DbId = fittings.DbJoint.DbId,
                            SpecCount = jointsCount
                        };

                        result.Add(jointRef);
                    }
                }
            }

            // Mount utilities are added only while the static
            // DbCcMountSystem.AutomaticallyCalculatePost switch is on, and they are scaled by the
            // group's mount count.
            if (ccMountSystem.Mount != null && DbCcMountSystem.AutomaticallyCalculatePost)
                result.AddRange(CAE.Db.DbMaterialSet.DbUtilityUnit.GetUtilities(ccMountSystem.Mount, mCount));

            return result;
        }
    }
}
