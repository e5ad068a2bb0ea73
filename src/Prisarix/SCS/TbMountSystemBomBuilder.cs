/*
 * Turns a tube mount system and a canal group into specification entries: one canal entry counted
 * by the group's total length, of a naked or regular kind depending on tube type, plus mount
 * utilities when the post is calculated automatically. AppendDbObjects checks its arguments and
 * hands the list to the container, while GetDbObjects does the building and is open to subclasses.
 */
using JetBrains.Annotations;
using Prisarix.ObjectLib.WireCommon.Canals.Specification;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem;
using System.Collections.Generic;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Db;
using Prisarix.Guard;
using Prisarix.SCS;
using Prisarix.Acad;
using DbUtilityUnit = Prisarix.CAE.Db.DbMaterialSet.DbUtilityUnit;

namespace Prisarix.SCS;

/// <inheritdoc />
public class TbMountSystemBomBuilder : IMountSystemBoM
{
    /// <inheritdoc />
    public virtual void AppendDbObjects(IAcadNet net, [NotNull] DbCanalMountSystem mountSystem, [NotNull] ICanalGroupData canalGroup, [NotNull] ISpecCanalCollectorContainer resultContainer)
    {
        // All four arguments are checked, including net, which only the regular canal entry takes.
        Guard.ThrowIf.Argument.IsNull(resultContainer, nameof(resultContainer));
        Guard.ThrowIf.Argument.IsNull(canalGroup, nameof(canalGroup));
        Guard.ThrowIf.Argument.IsNull(mountSystem, nameof(mountSystem));
        Guard.ThrowIf.Argument.IsNull(net, nameof(net));

        resultContainer.AppendDbObjects(GetDbObjects(net, mountSystem, canalGroup));
    }

    /// <summary>
    /// Получает объекты спецификации для крепежной системы и группы каналов.
    /// </summary>
    protected List<IDbSpecificationObject> GetDbObjects(IAcadNet net, [NotNull] DbCanalMountSystem mountSystem, [NotNull] ICanalGroupData canalGroup)
    {
        // Length and mount count are read before the type check, so the group is queried even when
        // nothing is produced.
        double totalLen = canalGroup.GetTotalLength();
        double mountCount = canalGroup.MountCount;

        // Any mount system that is not a DbTbMountSystem contributes nothing.
        if (!(mountSystem is DbTbMountSystem tbMountSys))
        {
            return new List<IDbSpecificationObject>();
        }

        List<IDbSpecificationObject> result = new List<IDbSpecificationObject>();

        if (tbMountSys.TubeCanal == null)
        {
            return result;
        }

        // Only the NAKED tube type gives a naked entry, built without net; every other type gives
        // a SpecTubeCanalRefToDb. Both carry the tube's id, the group heights, the group id and
        // the total length as count.
        if (tbMountSys.TubeCanal.TubeType != TbTypeEnum.NAKED)
        {
            // Заготовка не является опуском.

            SpecTubeCanalRefToDb specRef = new SpecTubeCanalRefToDb(net)
            {
                DbId = tbMountSys.TubeCanal.DbId,
                UpHeightInMm = canalGroup.UpHeightInMm,
                DownHeightInMm = canalGroup.DownHeightInMm,
                SpecificationId = canalGroup.GroupId,
                SpecCount = totalLen
            };
            result.Add(specRef);
        }
        else
        {
            // Заготовка является опуском.
            SpecNakedCanalRefToDb specRef = new SpecNakedCanalRefToDb()
            {
                DbId = tbMountSys.TubeCanal.DbId,
                UpHeightInMm = canalGroup.UpHeightInMm,
                DownHeightInMm = canalGroup.DownHeightInMm,
                SpecificationId = canalGroup.GroupId,
                SpecCount = totalLen
            };
            result.Add(specRef);
        }

        // Mount utilities are added only when the system has a mount and the static
        // AutomaticallyCalculatePost flag is on; the group's mountCount scales them.
        if (tbMountSys.Mount != null && DbTbMountSystem.AutomaticallyCalculatePost)
        {
            result.AddRange(DbUtilityUnit.GetUtilities(tbMountSys.Mount, mountCount));
        }
        return result;
    }
}
